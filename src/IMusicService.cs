/// <summary>
/// Plays tracks by name with optional fade times in seconds, pauses, stops, toggles mute and holds
/// a base volume; the tests expect a fade time of 0 to act at once.
/// </summary>
public interface IMusicService
{
	void ToggleMute();
	void Play(string newSong, float newFadeTime = 0f, bool restartIfAlreadyPlaying = false);
	void SwapTrackAtSameTimestamp(string newSong);
	void Pause(float newFadeTime = 0f);
	void Unpause(float newFadeTime = 0f);
	void Stop(float newFadeTime = 0f);
	string GetCurrentTrack();
	void SetBaseVolume(float volume = 1f);
	float GetBaseVolume();
}
