/*
 * Serializable record of an effect type, a time factor and a duration.
 */
using UnityEngine;

[System.Serializable]
public class SlowmoEffectInfo
{
	public SlowmoEffectType type;
	public float timeFactor;
	public float duration;
}
