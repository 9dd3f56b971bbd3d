/*
 * Holds one session's saved values keyed by Savekey, in maps that are private to the class and
 * marked Serializable so the whole object can be written out.
 */
using System.Collections.Generic;

[System.Serializable]
public class SaveData
{
	/// <summary>
	/// One map per type, so a key can hold a bool, an int and a float at once, and setting it again
	/// replaces only that type's value.
	/// </summary>
	private Dictionary<Savekey, bool>  bools  = new Dictionary<Savekey, bool>();
	private Dictionary<Savekey, int>   ints   = new Dictionary<Savekey, int>();
	private Dictionary<Savekey, float> floats = new Dictionary<Savekey, float>();

	public void SetBool(Savekey key, bool value)
	{
		bools[key] = value;
	}

	public void SetInt(Savekey key, int value)
	{
		ints[key] = value;
	}

	public void SetFloat(Savekey key, float value)
	{
		floats[key] = value;
	}

	// a key that was never set gives false or 0
	public bool GetBool(Savekey key)
	{
		bools.TryGetValue(key, out bool value);
		return value;
	}

	public int GetInt(Savekey key)
	{
		ints.TryGetValue(key, out int value);
		return value;
	}

	public float GetFloat(Savekey key)
	{
		floats.TryGetValue(key, out float value);
		return value;
	}

	public bool DoesSavekeyExist(Savekey key)
	{
		// True if the key is in any map: a key set only with SetInt exists, yet GetBool on it
		// still gives false.
		return bools.ContainsKey(key) || ints.ContainsKey(key) || floats.ContainsKey(key);
	}
}
