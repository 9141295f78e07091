// Stand-in for the audio toolkit's AudioObject (a plug-in that can't be had here): one playing
// audio item, as state only.
using UnityEngine;

public class AudioObject : MonoBehaviour
{
	public string audioID;

	private bool _playing;
	private bool _paused;

	public void Play()
	{
		Play(0f);
	}

	/// <summary>
	/// Starts or resumes playing; there is no sound device, so the delay is not waited for.
	/// </summary>
	public void Play(float delay)
	{
		_playing = true;
		_paused = false;
	}

	public void Pause()
	{
		_paused = _playing;
	}

	internal bool IsPlaying()
	{
		return _playing;
	}

	/// <summary>
	/// Nothing fades here, so returnTrueIfStillFadingOut changes nothing.
	/// </summary>
	public bool IsPaused(bool returnTrueIfStillFadingOut = true)
	{
		return _paused;
	}
}
