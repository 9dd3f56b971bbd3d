/*
 * Acts as the camera hub, registering itself in ServiceLocator.Camera during Awake. It finds
 * cameras in the cameras list by their CameraType and forwards move, zoom, shake and flash
 * requests to the matching CameraController, to shake or to flash. In Start it sets each listed
 * camera's orthographic size from ServiceLocator.Coordinate. That depends on the coordinate
 * service having picked its set in its own Awake, which for objects in the loaded scene runs
 * before any Start.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(CameraShake))]
public class CameraService : MonoBehaviour, ICameraService
{
	public List<CameraController> cameras;
	public CameraFlash flash;
	public CameraShake shake;

	public void Awake()
	{
		ConnectToServiceLocator();
	}

	public void Start()
	{
		SetCameraSizeToAspectRatio();
	}

	/// <summary>
	/// Linear search that returns the first match, so with duplicate types the earlier list entry
	/// wins; null when no entry matches.
	/// </summary>
	public Camera GetCameraByType(CameraType type){
		foreach (CameraController camCon in cameras)
		{
			if (camCon.type == type)
			{
				return camCon.cam;
			}
		}
		return null;
	}

	public CameraController GetCameraControllerByType(CameraType type){
		foreach (CameraController camCon in cameras)
		{
			if (camCon.type == type)
			{
				return camCon;
			}
		}
		return null;
	}

	/// <summary>
	/// A type not in the list gives null from GetCameraByType, which SetCameraActive passes through
	/// without touching, so the caller gets null back.
	/// </summary>
	public Camera SetCameraActiveByType(CameraType type, bool active = true){
		return SetCameraActive( GetCameraByType(type), active );
	}

	/// <summary>
	/// Unlike the setter, this reads the lookup result directly, so the type must be present in
	/// cameras.
	/// </summary>
	public bool GetCameraActiveByType(CameraType type)
	{
		return GetCameraByType(type).isActiveAndEnabled;
	}

	private Camera SetCameraActive(Camera camera, bool active = true){
		if (camera != null) camera.enabled = active;
		return camera;
	}

	private void SetCameraSizeToAspectRatio()
	{
		float baseCameraSize = ServiceLocator.Coordinate.GetCameraSize();
		foreach (CameraController camCon in cameras)
		{
			// Every camera gets the same base size, the value the coordinate service holds for the
			// detected aspect ratio.
			camCon.cam.orthographicSize = baseCameraSize;
		}
	}

	// Moves camera to the specified position and zooms in by the specified zoom factor. 
	// Example: 1 would be no zoom, 2 would be twice as zoomed in / small
	public void MoveZoomCamera(CameraType cam, Vector3 position, float zoomFactor, float duration)
	{
		GetCameraControllerByType(cam).StartMoveZoom(position, zoomFactor, duration);
	}

	public void MoveZoomCameraToHome(CameraType cam, float duration)
	{
		GetCameraControllerByType(cam).StartMoveZoomToHome(duration);
	}

	public void MoveCameraToPosition(CameraType cam, Vector3 position, float duration)
	{
		GetCameraControllerByType(cam).StartMove(position, duration);
	}

	public void MoveCameraToHome(CameraType cam, float duration){
		GetCameraControllerByType(cam).StartMoveToHome(duration);
	}


	public void SetCameraZoom( CameraType cam, float zoomFactor, float duration ){
		GetCameraControllerByType(cam).StartZoom(zoomFactor, duration);
	}

	public void SetCameraZoomToHome(CameraType cam, float duration){
		GetCameraControllerByType(cam).StartZoomToHome(duration);
	}


	public void ShakeAllCamerasForTimeWithPower( float power, float time, bool overrideShake = false){
		shake.StartShake( cameras, power, time, overrideShake );
	}

	/// <summary>
	/// Builds one controller per requested type, in request order; a type with no controller adds a
	/// null entry to the list handed to StartShake.
	/// </summary>
	public void ShakeCamerasForTimeWithPower( List<CameraType> camTypes, float power, float time, bool overrideShake = false){
		List<CameraController> camConList = new List<CameraController>();
		foreach( CameraType camType in camTypes )
		{
			camConList.Add( GetCameraControllerByType(camType) );
		}
		shake.StartShake( camConList, power, time, overrideShake );
	}

	public void StopCameraShake(){
		shake.StopShake();
	}

	public void FlashCameraToColorWithTime(Color color, float time){
		flash.StartFlash(color, time);
	}

	public void StopCameraFlash(){
		flash.StopFlash();
	}

	private void ConnectToServiceLocator(){
		ServiceLocator.Camera = this;
	}
}
