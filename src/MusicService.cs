/*
 * Drives one AudioSource as a music player, registering itself in ServiceLocator.Music. Play,
 * Pause, Unpause and Stop either act at once or set a fade state, and Update steps the volume each
 * frame. A fade out ends by running the stored post-fade action. For Play, that action swaps in
 * the queued clip and turns the fade into a fade in, so a faded song change is a fade down
 * followed by a fade back up to trueVolume.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MusicService : MonoBehaviour, IMusicService
{
	public enum MusicManagerPostFadeState
	{
		Nothing = 0,
		Stop    = 1,
		Pause   = 2,
		Play    = 3,
	}

	public enum MusicManagerState
	{
		Stopped = 0,
		Playing = 1,
		Paused  = 2,
		FadeOut = 3,
		FadeIn  = 4,
	}

	[System.Serializable]
	public struct TracklistItem
	{
		public string     trackName;
		public AudioClip  song;
	}

	/// <summary>
	/// Looked up by name; entry 0 doubles as the fallback when a name is not found, so the list
	/// needs at least one entry.
	/// </summary>
	public List<TracklistItem> trackList;
	private AudioSource        speaker;

	public bool  editorMuteOnStart = true;
	private string currentTrackName = "";

	/// <summary>
	/// Target level for fade-ins and instant plays, taken from the AudioSource's own volume in
	/// Awake, while speaker.volume is what moves during fades.
	/// </summary>
	private float trueVolume = 1f; //used for Fade In/Out
	private MusicManagerState    state = MusicManagerState.Stopped;
	private MusicManagerPostFadeState postFadeState = MusicManagerPostFadeState.Nothing;
	private AudioClip           queuedSong;
	private float               fadeRate;

	public void Awake()
	{
		ConnectToServiceLocator();
		speaker = gameObject.GetComponent<AudioSource>();
		SetBaseVolume(speaker.volume);
	}

	public void Start()
	{

	}

	public void Update()
	{
		// Mute is separate from volume, so fades keep running while muted.
		if (Input.GetKeyDown(KeyCode.M) || Input.GetKeyDown(KeyCode.JoystickButton8)) ToggleMute();
		
		switch (state)
		{
			case MusicManagerState.FadeOut:
				// fadeRate is volume per second: with trueVolume 0.8 and a 2 s fade it is 0.4, so
				// a full fade down takes 2 s and a faded Play then spends about 2 s more fading
				// back in.
				speaker.volume -= Time.deltaTime * fadeRate;
				if (speaker.volume <= 0f)
				{
					speaker.volume = 0f;
					switch (postFadeState)
					{
						// case is when, after fade out, something needs to happen. for example a song swap.
						case MusicManagerPostFadeState.Pause:
							state = MusicManagerState.Paused;
							speaker.Pause();
							break;

						case MusicManagerPostFadeState.Stop:
							state = MusicManagerState.Stopped;
							speaker.Stop();
							break;

						case MusicManagerPostFadeState.Play:
							state = MusicManagerState.FadeIn;
							if (queuedSong != null)
								speaker.clip = queuedSong;
							speaker.Play();
							break;
					}
					// Reset so a later fade out does not repeat the same action.
					postFadeState = MusicManagerPostFadeState.Nothing;
				}
				break;
			case MusicManagerState.FadeIn:
				speaker.volume += Time.deltaTime * fadeRate;
				if (speaker.volume >= trueVolume)
				{
					speaker.volume = trueVolume;
					state = MusicManagerState.Playing;
				}
				break;
		}
	}

	public void ToggleMute(){
		speaker.mute = !speaker.mute;
	}

	public void Play(string newSong, float newFadeTime = 0f, bool restartIfAlreadyPlaying = false)
	{
		// currentTrackName is set as soon as a faded Play starts, so asking for the same song
		// again during the fade returns here.
		if (newSong == GetCurrentTrack() && !restartIfAlreadyPlaying){
			return; // do nothing
		}
		else if (newFadeTime == 0f)
		{
			speaker.volume = trueVolume;
			state = MusicManagerState.Playing;

			speaker.clip = GetTrackByName(newSong);
			currentTrackName = newSong;
			speaker.Play();
		}
		else // fade play after fading current song
		{
			state = MusicManagerState.FadeOut;
			postFadeState = MusicManagerPostFadeState.Play;
			queuedSong = GetTrackByName(newSong);
			currentTrackName = newSong;

			// The rate is based on trueVolume, not the current volume, so a fade that starts below
			// trueVolume finishes sooner than newFadeTime.
			fadeRate = trueVolume / newFadeTime;
		}
	}

	public void SwapTrackAtSameTimestamp(string newSong)
	{
		// timeSamples counts samples, so the position carries over in time only when both clips
		// share a sample rate; state and volume are left as they are.
		int time = speaker.timeSamples;
		speaker.Stop();
		speaker.clip = GetTrackByName(newSong);
		currentTrackName = newSong;
		speaker.timeSamples = time;
		speaker.Play();
	}

	public void Pause(float newFadeTime = 0f)
	{
		if (newFadeTime == 0f)
		{
			state = MusicManagerState.Paused;
			speaker.Pause();
		}
		else
		{
			state = MusicManagerState.FadeOut;
			postFadeState = MusicManagerPostFadeState.Pause;
			fadeRate = trueVolume / newFadeTime;
		}
	}

	public void Unpause(float newFadeTime = 0f)
	{
		if (newFadeTime == 0f)
		{
			state = MusicManagerState.Playing;
			speaker.UnPause();
		}
		else // fade back in from current track volume
		{
			queuedSong = null;
			// Volume climbs from wherever the paused speaker was left, 0 after a faded pause, up
			// to trueVolume.
			state = MusicManagerState.FadeIn;
			speaker.UnPause();
			fadeRate = trueVolume / newFadeTime;
		}
	}

	public void Stop(float newFadeTime = 0f)
	{
		if (newFadeTime == 0f)
		{
			state = MusicManagerState.Stopped;
			speaker.Stop();
		}
		else
		{
			state = MusicManagerState.FadeOut;
			postFadeState = MusicManagerPostFadeState.Stop;
			fadeRate = trueVolume / newFadeTime;
		}
	}

	public string GetCurrentTrack(){
		return currentTrackName;
	}

	private AudioClip GetTrackByName(string newTrackName)
	{
		foreach (TracklistItem trackListItem in trackList)
		{
			if (trackListItem.trackName == newTrackName)
			{
				return trackListItem.song;
			}
		}
		Debug.Log("FAILED to find track with name: " + newTrackName + ". Returning default track.");
		return trackList[0].song;
	}

	public void SetBaseVolume(float volume = 1f)
	{
		trueVolume = volume;
		
		// During a fade in, Update picks up the new value as its target; in other states the
		// speaker volume is left alone.
		if (state == MusicManagerState.Playing)
			speaker.volume = trueVolume;
	}

	public float GetBaseVolume()
	{
		return trueVolume;
	}

	private void ConnectToServiceLocator()
	{
		ServiceLocator.Music = this;
	}
}
