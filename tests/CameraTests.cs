/*
 * Boots the scene at 1920x1080, whose set size is 5.4, and drives 0.1 s frames to check, through
 * ServiceLocator.Camera, that cameras are found and toggled by type, moved and zoomed over time,
 * shaken and restored, and that the overlay flashes and fades. Home is the (0, 0, -10) that
 * Program gives every camera.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
	private static readonly Vector3 home = new Vector3(0f, 0f, -10f);

	private Camera Cam(CameraType type) => ServiceLocator.Camera.GetCameraByType(type);

	[Fact]
	public void CamerasAreFoundAndSwitchedByType()
	{
		Boot();

		// scene[2] is the UI camera, because Program adds Services first and then the cameras in
		// CameraType order.
		Assert.Same(scene[2].GetComponent<Camera>(), Cam(CameraType.UI));
		Assert.Equal(CameraType.Main, ServiceLocator.Camera.GetCameraControllerByType(CameraType.Main).type);
		ServiceLocator.Camera.SetCameraActiveByType(CameraType.UI, false);
		Assert.False(ServiceLocator.Camera.GetCameraActiveByType(CameraType.UI));
		Assert.True(ServiceLocator.Camera.GetCameraActiveByType(CameraType.Main));
		ServiceLocator.Camera.SetCameraActiveByType(CameraType.UI);
		Assert.True(ServiceLocator.Camera.GetCameraActiveByType(CameraType.UI));
	}

	[Fact]
	public void MoveZoomGoesOverItsDurationAndBackHome()
	{
		Boot();

		// Target size is 5.4 / 2 = 2.7, reached over 1 s.
		ServiceLocator.Camera.MoveZoomCamera(CameraType.Main, new Vector3(4f, 2f, -10f), 2f, 1f);
		Frames(5);
		// Five frames are 0.5 of the second, so the camera is halfway: (2, 1, -10), with size
		// halfway from 5.4 to 2.7, at 4.05.
		Assert.Equal(new Vector3(2f, 1f, -10f), Cam(CameraType.Main).transform.position);
		// Compared to three decimals, since the lerp works in floats.
		Assert.Equal(4.05f, Cam(CameraType.Main).orthographicSize, 3);
		Frames(5);
		// After ten frames, elapsed reaches the duration and the target is set exactly.
		Assert.Equal(new Vector3(4f, 2f, -10f), Cam(CameraType.Main).transform.position);
		Assert.Equal(2.7f, Cam(CameraType.Main).orthographicSize);
		Assert.Equal(home, Cam(CameraType.UI).transform.position);

		// A 0.5 s trip ends within the five 0.1 s frames, and zoom factor 1 gives back the set's
		// 5.4.
		ServiceLocator.Camera.MoveZoomCameraToHome(CameraType.Main, 0.5f);
		Frames(5);
		Assert.Equal(home, Cam(CameraType.Main).transform.position);
		Assert.Equal(5.4f, Cam(CameraType.Main).orthographicSize);
	}

	[Fact]
	public void MoveAndZoomEachChangeOnlyTheirOwnPartAndAZeroDurationLandsAtOnce()
	{
		Boot();

		// Zero durations land inside the call, so these checks need no frames.
		ServiceLocator.Camera.MoveCameraToPosition(CameraType.Main, new Vector3(1f, 1f, -10f), 0f);
		Assert.Equal(new Vector3(1f, 1f, -10f), Cam(CameraType.Main).transform.position);
		Assert.Equal(5.4f, Cam(CameraType.Main).orthographicSize);

		ServiceLocator.Camera.SetCameraZoom(CameraType.Main, 4f, 0f);
		// 5.4 / 4 = 1.35, and the position from the move is kept.
		Assert.Equal(1.35f, Cam(CameraType.Main).orthographicSize);
		Assert.Equal(new Vector3(1f, 1f, -10f), Cam(CameraType.Main).transform.position);

		// Moving home keeps the zoom; only SetCameraZoomToHome restores 5.4.
		ServiceLocator.Camera.MoveCameraToHome(CameraType.Main, 0f);
		Assert.Equal(home, Cam(CameraType.Main).transform.position);
		Assert.Equal(1.35f, Cam(CameraType.Main).orthographicSize);
		ServiceLocator.Camera.SetCameraZoomToHome(CameraType.Main, 0f);
		Assert.Equal(5.4f, Cam(CameraType.Main).orthographicSize);
	}

	[Fact]
	public void ShakeMovesTheListedCamerasThenPutsThemBack()
	{
		Boot();

		ServiceLocator.Camera.ShakeCamerasForTimeWithPower(new List<CameraType> { CameraType.Main }, 0.5f, 1f);
		Frames(1);
		Vector3 shaken = Cam(CameraType.Main).transform.position;
		// Home x and y are 0, so a shake of power 0.5 must land within plus or minus 0.5 on each.
		Assert.NotEqual(home, shaken);
		Assert.InRange(shaken.x, -0.5f, 0.5f);
		Assert.InRange(shaken.y, -0.5f, 0.5f);
		Assert.Equal(home, Cam(CameraType.UI).transform.position);

		// Eleven frames total 1.1 s, past the 1 s shake, so Main is back home.
		Frames(10);
		Assert.Equal(home, Cam(CameraType.Main).transform.position);
	}

	[Fact]
	public void ShakeIsReplacedOnlyWithOverrideAndStopsAtOnce()
	{
		Boot();

		ServiceLocator.Camera.ShakeCamerasForTimeWithPower(new List<CameraType> { CameraType.Main }, 0.5f, 1f);
		// Without override, this second shake is expected to be ignored while the first runs, so
		// UI stays home.
		ServiceLocator.Camera.ShakeCamerasForTimeWithPower(new List<CameraType> { CameraType.UI }, 0.5f, 1f, false);
		Frames(1);
		Assert.Equal(home, Cam(CameraType.UI).transform.position);

		// With override, the running shake is replaced and every camera, UI included, now shakes.
		ServiceLocator.Camera.ShakeAllCamerasForTimeWithPower(0.5f, 1f, true);
		Frames(1);
		Assert.NotEqual(home, Cam(CameraType.UI).transform.position);

		// Stopping returns the cameras home at once, with no frame in between.
		ServiceLocator.Camera.StopCameraShake();
		Assert.Equal(home, Cam(CameraType.Main).transform.position);
		Assert.Equal(home, Cam(CameraType.UI).transform.position);
	}

	[Fact]
	public void FlashShowsTheColourThenFadesOut()
	{
		Boot();
		// scene[3] is the flash overlay, the last object Program adds.
		SpriteRenderer overlay = scene[3].GetComponent<SpriteRenderer>();

		ServiceLocator.Camera.FlashCameraToColorWithTime(new Color(1f, 0f, 0f, 0.8f), 1f);
		Assert.Equal(new Color(1f, 0f, 0f, 0.8f), overlay.color);
		Frames(5);
		// 0.8 * (0.5 s left / 1 s) = 0.4.
		Assert.Equal(0.4f, overlay.color.a, 3);
		Assert.Equal(1f, overlay.color.r);
		Frames(5);
		// After the full second, the fade has reached zero.
		Assert.Equal(0f, overlay.color.a);

		ServiceLocator.Camera.FlashCameraToColorWithTime(new Color(1f, 1f, 1f, 1f), 1f);
		// Stopping clears the alpha within the call, before any frame.
		ServiceLocator.Camera.StopCameraFlash();
		Assert.Equal(0f, overlay.color.a);
	}
}
