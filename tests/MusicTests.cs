/*
 * Boots the scene and watches the Services object's AudioSource to check ServiceLocator.Music:
 * which clip is on, fades over 0.1 s frames, pause, unpause and stop, the mute keys and the base
 * volume.
 */
using UnityEngine;
using Xunit;

public class MusicTests : GameTest
{
	private AudioSource speaker;

	private void BootMusic()
	{
		Boot();
		// The speaker is the AudioSource that Program put on the Services object, scene[0].
		speaker = scene[0].GetComponent<AudioSource>();
	}

	[Fact]
	public void PlayStartsTheNamedTrackAtOnceAndLeavesTheSameTrackAlone()
	{
		BootMusic();

		ServiceLocator.Music.Play("Battle");
		Assert.Equal("Battle", speaker.clip.name);
		Assert.True(speaker.isPlaying);
		Assert.Equal("Battle", ServiceLocator.Music.GetCurrentTrack());

		ServiceLocator.Music.Pause();
		// Playing the same track while paused is expected to leave it paused.
		ServiceLocator.Music.Play("Battle");
		Assert.False(speaker.isPlaying);
		// With restartIfAlreadyPlaying, the same track is expected to start again.
		ServiceLocator.Music.Play("Battle", 0f, true);
		Assert.True(speaker.isPlaying);
	}

	[Fact]
	public void PlayWithAFadeFadesTheCurrentTrackOutAndTheNewOneIn()
	{
		BootMusic();
		ServiceLocator.Music.Play("Title");

		ServiceLocator.Music.Play("Battle", 1f);
		Frames(5);
		// At 0.5 s into a 1 s fade, the old track is expected to be at half volume and still on.
		Assert.Equal(0.5f, speaker.volume, 3);
		Assert.Equal("Title", speaker.clip.name);
		Frames(6);
		Assert.Equal("Battle", speaker.clip.name);
		Assert.True(speaker.isPlaying);
		// At 1.1 s, the new track is expected to be on and fading in from near zero.
		Assert.InRange(speaker.volume, 0f, 0.2f);
		Frames(11);
		// 2.2 s in, the fade-in has finished at full volume.
		Assert.Equal(1f, speaker.volume);
	}

	[Fact]
	public void AnUnknownTrackIsLoggedAndTheFirstTrackPlays()
	{
		BootMusic();

		string log = CaptureLog(() => ServiceLocator.Music.Play("Nowhere"));

		Assert.Contains("FAILED to find track with name: Nowhere", log);
		// An unknown name is expected to fall back to Title, the first entry in Program's track
		// list.
		Assert.Equal("Title", speaker.clip.name);
	}

	[Fact]
	public void SwapKeepsTheSamplePosition()
	{
		BootMusic();
		ServiceLocator.Music.Play("Title");
		// The stub plays no sound, so the sample position is set by hand to see that the swap
		// keeps it.
		speaker.timeSamples = 44100;

		ServiceLocator.Music.SwapTrackAtSameTimestamp("Victory");

		Assert.Equal("Victory", speaker.clip.name);
		Assert.Equal(44100, speaker.timeSamples);
		Assert.True(speaker.isPlaying);
	}

	[Fact]
	public void PauseUnpauseAndStopAtOnceAndWithAFade()
	{
		BootMusic();
		ServiceLocator.Music.Play("Title");
		speaker.timeSamples = 100;

		ServiceLocator.Music.Pause();
		Assert.False(speaker.isPlaying);
		ServiceLocator.Music.Unpause();
		Assert.True(speaker.isPlaying);

		ServiceLocator.Music.Pause(0.5f);
		// 0.2 s into a 0.5 s fade, the pause has not happened yet.
		Frames(2);
		Assert.True(speaker.isPlaying);
		Frames(4);
		Assert.False(speaker.isPlaying);
		// A finished pause keeps the sample position.
		Assert.Equal(100, speaker.timeSamples);

		ServiceLocator.Music.Unpause(0.5f);
		Assert.True(speaker.isPlaying);
		Frames(6);
		Assert.Equal(1f, speaker.volume);

		ServiceLocator.Music.Stop(0.5f);
		Frames(6);
		Assert.False(speaker.isPlaying);
		// A finished stop resets the sample position to 0.
		Assert.Equal(0, speaker.timeSamples);

		ServiceLocator.Music.Play("Battle");
		ServiceLocator.Music.Stop();
		Assert.False(speaker.isPlaying);
	}

	[Fact]
	public void MOrJoystickButton8TogglesMute()
	{
		BootMusic();

		Input.keysDown.Add(KeyCode.M);
		// M stays pressed for only one of the two frames, because Program.Frame clears keysDown,
		// so mute toggles once.
		Frames(2);
		Assert.True(speaker.mute);
		Input.keysDown.Add(KeyCode.JoystickButton8);
		Frames(1);
		Assert.False(speaker.mute);
	}

	[Fact]
	public void BaseVolumeSetsThePlayingVolume()
	{
		BootMusic();
		ServiceLocator.Music.Play("Title");

		ServiceLocator.Music.SetBaseVolume(0.3f);
		Assert.Equal(0.3f, speaker.volume);
		ServiceLocator.Music.Stop();
		ServiceLocator.Music.SetBaseVolume(0.6f);
		// Setting the base volume while stopped is expected to leave the speaker's volume alone,
		// though GetBaseVolume reports the new value.
		Assert.Equal(0.3f, speaker.volume);
		Assert.Equal(0.6f, ServiceLocator.Music.GetBaseVolume());
	}
}
