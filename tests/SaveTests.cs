/*
 * Tests the save service reached through ServiceLocator.Save. The tests cover values kept in
 * memory per data type, slot files written to and loaded from saveFolder, refusal of bad files and
 * bad slot numbers, and deletion. Every test calls Boot, and some prepare files before it. One
 * test boots twice so the second start has to read a value from disk. Logged messages are checked
 * through CaptureLog.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Xunit;

public class SaveTests : GameTest
{
	/// <summary>
	/// Builds a slot file's path, so "progress2" gives progress2.rook inside saveFolder.
	/// </summary>
	private string SaveFile(string name) => Path.Combine(saveFolder, name + ".rook");

	[Fact]
	public void ValuesAreKeptPerDataType()
	{
		Boot();

		ServiceLocator.Save.SetBool(Savekey.TutorialComplete, true, DataFileType.Progress);
		ServiceLocator.Save.SetInt(Savekey.MissionsCompleted, 7, DataFileType.Progress);
		ServiceLocator.Save.SetFloat(Savekey.MusicVolume, 0.25f, DataFileType.Settings);

		Assert.True(ServiceLocator.Save.GetBool(Savekey.TutorialComplete, DataFileType.Progress));
		Assert.Equal(7, ServiceLocator.Save.GetInt(Savekey.MissionsCompleted, DataFileType.Progress));
		Assert.Equal(0.25f, ServiceLocator.Save.GetFloat(Savekey.MusicVolume, DataFileType.Settings));
		// MusicVolume was set only under Settings, so reading it under Progress gives the default
		// 0, which shows each data type keeps its own values.
		Assert.Equal(0f, ServiceLocator.Save.GetFloat(Savekey.MusicVolume, DataFileType.Progress));
		Assert.False(ServiceLocator.Save.GetBool(Savekey.TutorialComplete, DataFileType.Settings));
		// DoesSavekeyExist takes no data type, so it looks across both stores; Language was never
		// set.
		Assert.True(ServiceLocator.Save.DoesSavekeyExist(Savekey.MusicVolume));
		Assert.False(ServiceLocator.Save.DoesSavekeyExist(Savekey.Language));
	}

	[Fact]
	public void ASlotWrittenToDiskLoadsBackAfterClearing()
	{
		Boot();
		ServiceLocator.Save.SetInt(Savekey.MissionsCompleted, 3, DataFileType.Progress);
		ServiceLocator.Save.SetInt(Savekey.Language, 1, DataFileType.Settings);
		ServiceLocator.Save.WriteSessionToDisk(2, DataFileType.Progress);
		ServiceLocator.Save.WriteSessionToDisk(2, DataFileType.Settings);

		// Clearing Settings drops Language but leaves MissionsCompleted in Progress, and
		// ClearAllSessionData then empties both stores.
		ServiceLocator.Save.ClearSessionData(DataFileType.Settings);
		Assert.False(ServiceLocator.Save.DoesSavekeyExist(Savekey.Language));
		Assert.True(ServiceLocator.Save.DoesSavekeyExist(Savekey.MissionsCompleted));
		ServiceLocator.Save.ClearAllSessionData();
		Assert.False(ServiceLocator.Save.DoesSavekeyExist(Savekey.MissionsCompleted));

		// Both stores were cleared above, so these values can only come back from the slot 2
		// files.
		ServiceLocator.Save.LoadSessionDataFromDisk(2, DataFileType.Progress);
		ServiceLocator.Save.LoadSessionDataFromDisk(2, DataFileType.Settings);
		Assert.Equal(3, ServiceLocator.Save.GetInt(Savekey.MissionsCompleted, DataFileType.Progress));
		Assert.Equal(1, ServiceLocator.Save.GetInt(Savekey.Language, DataFileType.Settings));
	}

	[Fact]
	public void AValueWrittenImmediatelyIsLoadedByTheNextStart()
	{
		Boot();
		// The extra true argument writes the file at once, and with no slot given it lands in slot
		// 1.
		ServiceLocator.Save.SetBool(Savekey.TutorialComplete, true, DataFileType.Progress, true);
		Assert.True(File.Exists(SaveFile("progress1")));

		// The value reads true only if this second start loads progress1 from disk.
		Boot();

		Assert.True(ServiceLocator.Save.GetBool(Savekey.TutorialComplete, DataFileType.Progress));
	}

	[Fact]
	public void AnUnreadableOrForeignFileIsRefusedAndTheStartGoesOn()
	{
		Directory.CreateDirectory(saveFolder);
		// These bytes are not a serialized save, and the settings file holds a serialized
		// List<string> instead of save data.
		File.WriteAllBytes(SaveFile("progress1"), new byte[] { 0, 1, 0, 0 });
#pragma warning disable SYSLIB0011
		using (FileStream file = File.Create(SaveFile("settings1")))
			new BinaryFormatter().Serialize(file, new List<string> { "not a save" });
#pragma warning restore SYSLIB0011

		// Boot must not throw; its log is captured to check that both files were refused.
		string log = CaptureLog(() => Boot());

		Assert.Contains("Could not load file: '" + SaveFile("progress1"), log);
		Assert.Contains("may not hold the type: System.Collections.Generic.List", log);
		// Nothing from the refused settings file reached the session.
		Assert.False(ServiceLocator.Save.DoesSavekeyExist(Savekey.Language));
	}

	/// <summary>
	/// Slots 0 and 4 lie just outside slots 1 to 3, which the deletion test writes.
	/// </summary>
	[Theory]
	[InlineData(0)]
	[InlineData(4)]
	public void AnInvalidSlotIsRefused(int slot)
	{
		Boot();

		string log = CaptureLog(() => ServiceLocator.Save.WriteSessionToDisk(slot, DataFileType.Progress));

		Assert.Contains("invalid slot number: " + slot, log);
		Assert.Empty(Directory.GetFiles(saveFolder));
	}

	[Fact]
	public void FilesAreDeletedPerSlotOrAll()
	{
		Boot();
		foreach (int slot in new[] { 1, 2, 3 })
		{
			ServiceLocator.Save.WriteSessionToDisk(slot, DataFileType.Progress);
			ServiceLocator.Save.WriteSessionToDisk(slot, DataFileType.Settings);
		}

		// Only progress2 is removed, and settings2 stays until DeleteAllDataFromDisk empties the
		// folder.
		ServiceLocator.Save.DeleteDataFromDisk(2, DataFileType.Progress);
		Assert.False(File.Exists(SaveFile("progress2")));
		Assert.True(File.Exists(SaveFile("settings2")));
		ServiceLocator.Save.DeleteAllDataFromDisk();
		Assert.Empty(Directory.GetFiles(saveFolder));
	}
}
