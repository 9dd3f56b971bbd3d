/*
 * Base for the scene tests: each test gets a random temporary folder as persistentDataPath,
 * deleted on Dispose. Boot builds and starts the scene as Program.Main does, but at a chosen
 * resolution, and Frames steps it by 0.1 s.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the host does, with saves in a folder of the test's own.
public abstract class GameTest : IDisposable
{
	protected readonly string saveFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
	protected List<GameObject> scene;

	protected GameTest()
	{
		// Set per test instance, because persistentDataPath is static, as are ServiceLocator,
		// Screen and Input; this is why the assembly turns parallel tests off.
		Application.persistentDataPath = saveFolder;
	}

	public void Dispose()
	{
		Directory.Delete(saveFolder, true);
	}

	protected void Boot(int width = 1920, int height = 1080)
	{
		Screen.SetResolution(width, height, false);
		scene = Program.LoadScene();
		Program.Send(scene, "Awake");
		Program.Send(scene, "Start");
	}

	protected void Frames(int count)
	{
		// At 0.1 s each, ten frames make one second, which makes durations in the tests easy to
		// count.
		for (int i = 0; i < count; i++) Program.Frame(scene, 0.1f);
	}

	protected static string CaptureLog(Action action)
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			// Console is restored even if the action throws, so later output isn't lost.
			Console.SetOut(console);
		}
		return log.ToString();
	}
}
