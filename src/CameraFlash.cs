/*
 * Covers the screen with a colour at once, then fades its alpha linearly to zero over the given
 * time as Update runs.
 */
using UnityEngine;

public class CameraFlash : MonoBehaviour
{
	public SpriteRenderer overlay; // covers the screen in front of the cameras

	private Color flashColor;
	private float fadeTime;
	private float timeLeft;

	private void Update()
	{
		// An alpha of 0 means there is nothing to fade, including after StopFlash.
		if (overlay.color.a <= 0f) return;

		timeLeft -= Time.deltaTime;
		Color faded = flashColor;
		// Example: alpha 0.8 over 1 s is 0.4 after 0.5 s.
		faded.a = timeLeft > 0f ? flashColor.a * timeLeft / fadeTime : 0f;
		overlay.color = faded;
	}

	public void StartFlash(Color color, float time)
	{
		flashColor = color;
		fadeTime = time;
		timeLeft = time;
		overlay.color = color;
	}

	public void StopFlash()
	{
		timeLeft = 0f;
		Color cleared = overlay.color;
		cleared.a = 0f;
		overlay.color = cleared;
	}
}
