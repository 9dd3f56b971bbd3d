// Does the host's part that Unity plays for the game: builds the scene, sends Awake, Start and Update frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class Program
{
	public static void Main(string[] args)
	{
		int width = 1920, height = 1080;
		// Stopping one short of the end skips a flag given last with no value after it; a value
		// that isn't a whole number makes int.Parse throw.
		for (int i = 0; i + 1 < args.Length; i++)
		{
			if (args[i] == "-screen-width") width = int.Parse(args[i + 1]);
			if (args[i] == "-screen-height") height = int.Parse(args[i + 1]);
		}
		// Set before the scene is built and sent Awake and Start, so the services see the
		// requested size from the start.
		Screen.SetResolution(width, height, false);

		// Awake goes to every object before any Start, so each Start can rely on every object's
		// Awake having run.
		List<GameObject> scene = LoadScene();
		Send(scene, "Awake");
		Send(scene, "Start");
		// 120 frames of 1/60 s is two seconds of game time.
		for (int frame = 0; frame < 120; frame++) Frame(scene, 1f / 60f);
	}

	// The scene's objects, with the values its inspector sets.
	public static List<GameObject> LoadScene()
	{
		GameObject services = new GameObject("Services");

		CoordinateService coordinates = services.AddComponent<CoordinateService>();
		coordinates.testGizmoPrefab = new GameObject("TestGizmo");
		// The sets differ only in size and width per height: for SixteenTen, 4 * 1.6 gives a half
		// width of 6.4.
		coordinates.coordinateSets = new List<CoordinateService.CoordinateSet>
		{
			GetCoordinateSet(AspectRatio.FourThree, 3.84f, 4f / 3f),
			GetCoordinateSet(AspectRatio.SixteenTen, 4f, 1.6f),
			GetCoordinateSet(AspectRatio.SixteenNine, 5.4f, 16f / 9f),
			GetCoordinateSet(AspectRatio.TwoOne, 5.12f, 2f),
		};

		CameraShake shake = services.AddComponent<CameraShake>();
		CameraFlash flash = services.AddComponent<CameraFlash>();
		CameraService cameraService = services.AddComponent<CameraService>();
		cameraService.shake = shake;
		cameraService.flash = flash;
		cameraService.cameras = new List<CameraController>();

		services.AddComponent<AudioSource>();
		MusicService music = services.AddComponent<MusicService>();
		music.trackList = new List<MusicService.TracklistItem>();
		foreach (string trackName in new[] { "Title", "Battle", "Victory" })
		{
			music.trackList.Add(new MusicService.TracklistItem { trackName = trackName, song = new AudioClip { name = trackName } });
		}

		SaveService save = services.AddComponent<SaveService>();
		save.progressFilename = "progress";
		save.settingsFilename = "settings";

		// Tests index this list, so the order is part of its contract: services at 0, one camera
		// per CameraType in enum order (Main 1, UI 2), overlay last.
		List<GameObject> scene = new List<GameObject> { services };
		foreach (CameraType type in Enum.GetValues<CameraType>())
		{
			GameObject camObject = new GameObject(type + " Camera");
			// This position is the home that CameraController records in Awake.
			camObject.transform.position = new Vector3(0f, 0f, -10f);
			CameraController camCon = camObject.AddComponent<CameraController>();
			camCon.type = type;
			camCon.cam = camObject.AddComponent<Camera>();
			cameraService.cameras.Add(camCon);
			scene.Add(camObject);
		}

		GameObject overlay = new GameObject("Flash Overlay");
		flash.overlay = overlay.AddComponent<SpriteRenderer>();
		scene.Add(overlay);
		return scene;
	}

	// Screen edges of a set whose camera shows 2 * cameraSize units of height.
	private static CoordinateService.CoordinateSet GetCoordinateSet(AspectRatio ratio, float cameraSize, float widthPerHeight)
	{
		// For SixteenNine, 5.4 * 16/9 = 9.6 units from centre to either side.
		float halfWidth = cameraSize * widthPerHeight;
		return new CoordinateService.CoordinateSet
		{
			ratio = ratio,
			ppCameraSize = cameraSize,
			worldSpaceZero = Vector3.zero,
			worldSpaceTop = new Vector3(0f, cameraSize, 0f),
			worldSpaceRight = new Vector3(halfWidth, 0f, 0f),
			worldSpaceBottom = new Vector3(0f, -cameraSize, 0f),
			worldSpaceLeft = new Vector3(-halfWidth, 0f, 0f),
			worldSpaceTopRight = new Vector3(halfWidth, cameraSize, 0f),
			worldSpaceBottomRight = new Vector3(halfWidth, -cameraSize, 0f),
			worldSpaceBottomLeft = new Vector3(-halfWidth, -cameraSize, 0f),
			worldSpaceTopLeft = new Vector3(-halfWidth, cameraSize, 0f),
		};
	}

	// Fills a collection's text assets from Text/<language>/ beside the build, as the inspector would.
	public static LanguageTextCollection LoadLanguage(Language language)
	{
		// File.ReadAllText throws if any of the six files is missing.
		string folder = Path.Combine(AppContext.BaseDirectory, "Text", language.ToString());
		TextAsset Read(TextFileName file) => new TextAsset(File.ReadAllText(Path.Combine(folder, file + ".json")));
		return new LanguageTextCollection
		{
			name = language.ToString(),
			language = language,
			ramblerFile = Read(TextFileName.Rambler),
			missionBlurbFile = Read(TextFileName.MissionBlurbs),
			optionsMenuFile = Read(TextFileName.OptionsMenu),
			tutorialScriptFile = Read(TextFileName.TutorialScript),
			battleQuipsFile = Read(TextFileName.BattleQuips),
			battleWarningsFile = Read(TextFileName.BattleWarnings),
		};
	}

	public static void Send(List<GameObject> scene, string message)
	{
		// Objects receive the message in list order, so the services object runs first.
		foreach (GameObject gameObject in scene) gameObject.SendMessage(message);
	}

	// One frame: the time it took, Update, then the keys that went down in it are let go.
	public static void Frame(List<GameObject> scene, float deltaTime)
	{
		Time.deltaTime = deltaTime;
		Send(scene, "Update");
		// Keys are cleared after Update, so a key added once is down for exactly one frame.
		Input.keysDown.Clear();
	}
}
