/*
 * Gives the world position of a named screen point, and the camera size and aspect ratio of the
 * coordinate set picked for the screen.
 */
using UnityEngine;

public interface ICoordinateService
{
	Vector3 GetCoordinate(ScreenCoordinate newPos);
	float GetCameraSize();
	AspectRatio GetCurrentAspectRatio();
}
