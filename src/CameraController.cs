/*
 * Eases one camera's position and orthographic size from where they are toward a target over a
 * given time, one step per Update. Moves, zooms and the home variants all feed the single
 * StartTransition, so starting any of them replaces the one in progress. Awake must run before any
 * home call, because it records the home position.
 */
using UnityEngine;

public class CameraController : MonoBehaviour
{
	public CameraType type;
	public Camera     cam;

	private Vector3 homePosition;

	private bool    moving;
	private Vector3 startPosition;
	private Vector3 targetPosition;
	private float   startSize;
	private float   targetSize;
	private float   duration;
	private float   elapsed;

	private void Awake()
	{
		// Home is read from the transform at Awake; the scene places every camera at (0, 0, -10).
		homePosition = cam.transform.position;
	}

	private void Update()
	{
		if (moving) Advance(Time.deltaTime);
	}

	public void StartMove(Vector3 position, float newDuration)
	{
		StartTransition(position, cam.orthographicSize, newDuration);
	}

	public void StartZoom(float zoomFactor, float newDuration)
	{
		StartTransition(cam.transform.position, GetSizeByZoom(zoomFactor), newDuration);
	}

	public void StartMoveZoom(Vector3 position, float zoomFactor, float newDuration)
	{
		StartTransition(position, GetSizeByZoom(zoomFactor), newDuration);
	}

	public void StartMoveToHome(float newDuration)
	{
		StartMove(homePosition, newDuration);
	}

	public void StartZoomToHome(float newDuration)
	{
		StartZoom(1f, newDuration);
	}

	public void StartMoveZoomToHome(float newDuration)
	{
		StartMoveZoom(homePosition, 1f, newDuration);
	}

	// 1 is no zoom, 2 is twice as zoomed in
	private float GetSizeByZoom(float zoomFactor)
	{
		// The size comes from the coordinate set, not the current size, so zooms don't compound:
		// set size 5.4 with factor 2 gives 2.7, and factor 4 gives 1.35.
		return ServiceLocator.Coordinate.GetCameraSize() / zoomFactor;
	}

	// replaces a running move or zoom; a duration of 0 lands at once
	private void StartTransition(Vector3 position, float size, float newDuration)
	{
		startPosition  = cam.transform.position;
		startSize      = cam.orthographicSize;
		targetPosition = position;
		targetSize     = size;
		duration       = newDuration;
		elapsed        = 0f;
		moving         = true;
		// Applies the first step inside the call; with a duration of 0 the camera lands before
		// StartTransition returns.
		Advance(0f);
	}

	private void Advance(float deltaTime)
	{
		elapsed += deltaTime;
		// Using >= catches both overshoot and a zero duration, and keeps the Lerp below from
		// dividing by zero.
		if (elapsed >= duration)
		{
			cam.transform.position = targetPosition;
			cam.orthographicSize   = targetSize;
			moving = false;
			return;
		}
		// Example: duration 1 and five 0.1 s frames give elapsed 0.5, so (0,0,-10) to (4,2,-10) is
		// at (2,1,-10) and size 5.4 to 2.7 is at 4.05.
		cam.transform.position = Vector3.Lerp(startPosition, targetPosition, elapsed / duration);
		cam.orthographicSize   = Mathf.Lerp(startSize, targetSize, elapsed / duration);
	}
}
