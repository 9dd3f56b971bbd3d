/*
 * Reaches the cameras by CameraType: finds them, turns them on and off, moves and zooms them over
 * a duration, shakes them and flashes the screen.
 */
using System.Collections.Generic;
using UnityEngine;

public interface ICameraService
{
	Camera GetCameraByType(CameraType type);
	CameraController GetCameraControllerByType(CameraType type);
	/// <summary>
	/// Leaving active out turns the camera on.
	/// </summary>
	Camera SetCameraActiveByType(CameraType type, bool active = true);
	bool GetCameraActiveByType(CameraType type);

	/// <summary>
	/// A zoomFactor of 1 is the set's own size and 2 halves it; the tests expect 5.4 with factor 2
	/// to give 2.7.
	/// </summary>
	void MoveZoomCamera(CameraType cam, Vector3 position, float zoomFactor, float duration);
	void MoveZoomCameraToHome(CameraType cam, float duration);
	void MoveCameraToPosition(CameraType cam, Vector3 position, float duration);
	void MoveCameraToHome(CameraType cam, float duration);
	void SetCameraZoom(CameraType cam, float zoomFactor, float duration);
	void SetCameraZoomToHome(CameraType cam, float duration);

	/// <summary>
	/// With overrideShake false, a shake already running stays, and this call is ignored, as the
	/// tests expect.
	/// </summary>
	void ShakeAllCamerasForTimeWithPower(float power, float time, bool overrideShake = false);
	void ShakeCamerasForTimeWithPower(List<CameraType> camTypes, float power, float time, bool overrideShake = false);
	void StopCameraShake();

	void FlashCameraToColorWithTime(Color color, float time);
	void StopCameraFlash();
}
