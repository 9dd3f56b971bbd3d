/*
 * Checks that the screen resolution picks a coordinate set, that GetCoordinate and GetCameraSize
 * answer from that set, that test gizmos are spawned at every screen coordinate, and that every
 * camera takes the set's size.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class CoordinateTests : GameTest
{
	/// <summary>
	/// With no args, Main keeps its 1920x1080 default, which is expected to pick SixteenNine.
	/// </summary>
	[Theory]
	[InlineData(new[] { "-screen-width", "1024", "-screen-height", "768" }, 1024, "FourThree")]
	[InlineData(new string[0], 1920, "SixteenNine")]
	public void StartBootsAtTheResolutionAndLogsItsSet(string[] args, int width, string ratio)
	{
		// Runs the whole of Main, including its 120 frames, and collects what is written to
		// Console, where the stub's Debug.Log prints.
		string log = CaptureLog(() => Program.Main(args));

		Assert.Equal(width, Screen.width);
		Assert.Contains("Using coordinate set with Aspect Ratio: " + ratio, log);
	}

	[Fact]
	public void EachAspectRatioPicksItsOwnSet()
	{
		// Each resolution with the ratio it is expected to pick and the size Program gives that
		// set; 2560x1080 is wider than 2:1 yet is expected to pick TwoOne.
		var screens = new (int width, int height, AspectRatio ratio, float size)[]
		{
			(1024, 768, AspectRatio.FourThree, 3.84f),
			(1280, 800, AspectRatio.SixteenTen, 4f),
			(1920, 1080, AspectRatio.SixteenNine, 5.4f),
			(2560, 1080, AspectRatio.TwoOne, 5.12f),
		};
		foreach (var screen in screens)
		{
			Boot(screen.width, screen.height);
			Assert.Equal(screen.ratio, ServiceLocator.Coordinate.GetCurrentAspectRatio());
			Assert.Equal(screen.size, ServiceLocator.Coordinate.GetCameraSize());
		}
	}

	[Fact]
	public void GetCoordinateAnswersFromThePickedSetAndZeroForAnUnlistedValue()
	{
		Boot(1280, 800);

		// The SixteenTen set has half width 4 * 1.6 = 6.4 and half height 4.
		Assert.Equal(new Vector3(6.4f, 4f, 0f), ServiceLocator.Coordinate.GetCoordinate(ScreenCoordinate.WorldSpaceTopRight));
		Assert.Equal(new Vector3(0f, -4f, 0f), ServiceLocator.Coordinate.GetCoordinate(ScreenCoordinate.WorldSpaceBottom));
		Vector3 unlisted = new Vector3(1f, 1f, 1f);
		// 99 is not a defined ScreenCoordinate; the expected answer is zero, together with a log
		// line.
		string log = CaptureLog(() => unlisted = ServiceLocator.Coordinate.GetCoordinate((ScreenCoordinate)99));
		Assert.Equal(Vector3.zero, unlisted);
		Assert.Contains("Couldn't find Vector3 coords for ScreenPosition: 99", log);
	}

	[Fact]
	public void TestGizmosAreSpawnedAtEveryListedCoordinate()
	{
		// The scene is built by hand so that enableTestGizmos can be set after LoadScene but
		// before Awake and Start.
		Screen.SetResolution(1920, 1080, false);
		scene = Program.LoadScene();
		scene[0].GetComponent<CoordinateService>().enableTestGizmos = true;
		Program.Send(scene, "Awake");
		// Counts objects after Awake, so only the ones made during Start are compared; this relies
		// on the stub registry keeping every object in creation order.
		int before = UnityEngine.Object.FindObjectsOfType<GameObject>().Length;

		Program.Send(scene, "Start");

		var gizmos = UnityEngine.Object.FindObjectsOfType<GameObject>().Skip(before).ToList();
		Assert.All(gizmos, gizmo => Assert.Equal("TestGizmo(Clone)", gizmo.name));
		// Expects one gizmo per ScreenCoordinate value, in enum order, at the position
		// GetCoordinate gives for it.
		Assert.Equal(Enum.GetValues<ScreenCoordinate>().Select(ServiceLocator.Coordinate.GetCoordinate), gizmos.Select(gizmo => gizmo.transform.position));
	}

	[Fact]
	public void CameraStartSetsEveryCameraToTheSetsSize()
	{
		Boot(1024, 768);

		// 1024x768 picks FourThree, so both cameras should have size 3.84.
		Assert.All(Enum.GetValues<CameraType>(), type => Assert.Equal(3.84f, ServiceLocator.Camera.GetCameraByType(type).orthographicSize));
	}
}
