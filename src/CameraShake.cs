/*
 * Jitters a chosen set of cameras around the positions they held when the shake began, for a set
 * time, then puts them back. Only one shake runs at a time. The camera and rest-position lists are
 * parallel, matched by index.
 */
using System.Collections.Generic;
using UnityEngine;

public class CameraShake : MonoBehaviour
{
	private List<CameraController> shakingCameras = new List<CameraController>();
	private List<Vector3>          restPositions  = new List<Vector3>();
	private float power;
	private float timeLeft;

	private void Update()
	{
		if (timeLeft <= 0f) return;

		timeLeft -= Time.deltaTime;
		// When time runs out during a frame, the cameras go back to rest instead of taking one
		// more offset.
		if (timeLeft <= 0f)
		{
			StopShake();
			return;
		}

		for (int i = 0; i < shakingCameras.Count; i++)
		{
			// Each of x and y moves within plus or minus power of the rest position; z is kept.
			Vector3 offset = new Vector3(Random.Range(-power, power), Random.Range(-power, power), 0f);
			shakingCameras[i].cam.transform.position = restPositions[i] + offset;
		}
	}

	// a running shake is only replaced when overrideShake is true
	public void StartShake(List<CameraController> cameras, float newPower, float time, bool overrideShake)
	{
		if (timeLeft > 0f && !overrideShake) return;

		// Puts any running shake's cameras back first, so the new rest positions are not read from
		// a shaken position.
		StopShake();
		// Copies the caller's list, so later changes to that list don't touch the running shake.
		shakingCameras = new List<CameraController>(cameras);
		restPositions  = shakingCameras.ConvertAll(camCon => camCon.cam.transform.position);
		power    = newPower;
		timeLeft = time;
	}

	public void StopShake()
	{
		for (int i = 0; i < shakingCameras.Count; i++)
		{
			shakingCameras[i].cam.transform.position = restPositions[i];
		}
		shakingCameras.Clear();
		timeLeft = 0f;
	}
}
