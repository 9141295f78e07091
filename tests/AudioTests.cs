/*
 * Tests that ApplicationPauser and DisableAudioDuringPausedAndroid pause and then restore audio,
 * time and rendering. The constructor builds an AudioController with one clip playing and one the
 * game paused itself. Every test can then check that restoring leaves the self-paused clip paused.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class AudioTests : EngineTest
{
	private readonly AudioObject _music;
	private readonly AudioObject _alreadyPaused;

	public AudioTests()
	{
		new GameObject("AudioController").AddComponent<AudioController>();
		_music = AudioController.Play("Music");
		_alreadyPaused = AudioController.Play("Wind");
		_alreadyPaused.Pause();
	}

	[Fact]
	public void NestedPausesSaveAndRestoreTheApplicationState()
	{
		var cameraObject = new GameObject("Main Camera") { tag = "MainCamera" };
		Camera camera = cameraObject.AddComponent<Camera>();
		Time.timeScale = 0.5f;
		Application.targetFrameRate = 30;

		// Two Pauses need two Unpauses. The values saved by the first Pause (time scale 0.5, frame
		// rate 30, camera on) come back only at the last Unpause.
		ApplicationPauser.Pause();
		ApplicationPauser.Pause();
		ApplicationPauser.Unpause();
		Assert.True(ApplicationPauser.isPaused);
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(1, Application.targetFrameRate);
		Assert.False(camera.enabled);
		Assert.True(_music.IsPaused(true));
		Assert.True(AudioController.Instance.DisableAudio);
		Assert.True(AudioListener.pause);

		ApplicationPauser.Unpause();
		Assert.False(ApplicationPauser.isPaused);
		Assert.Equal(0.5f, Time.timeScale);
		Assert.Equal(30, Application.targetFrameRate);
		Assert.True(camera.enabled);
		Assert.False(_music.IsPaused(true));
		Assert.True(_alreadyPaused.IsPaused(true));
		Assert.False(AudioController.Instance.DisableAudio);
		Assert.False(AudioListener.pause);
	}

	[Fact]
	public void AnUnmatchedUnpauseIsRefused()
	{
		Time.timeScale = 0.5f;
		ApplicationPauser.Unpause();

		// With no Pause open, Unpause logs an error and leaves the time scale at 0.5.
		Assert.Contains("Error: Unpause called before Pause", logs);
		Assert.False(ApplicationPauser.isPaused);
		Assert.Equal(0.5f, Time.timeScale);
	}

	[Fact]
	public void PausingWorksWithoutAnAudioController()
	{
		// Removes the controller at once, so Pause and Unpause must cope with no
		// AudioController.Instance.
		Object.DestroyImmediate(AudioController.Instance.gameObject);
		ApplicationPauser.Pause();
		bool listenerPaused = AudioListener.pause;
		float timeScale = Time.timeScale;
		ApplicationPauser.Unpause();

		Assert.True(listenerPaused);
		Assert.Equal(0f, timeScale);
		Assert.Equal(1f, Time.timeScale);
	}

	/// <summary>
	/// Losing focus (false) and beginning a pause (true) both mean the app is away; the opposite
	/// value brings it back.
	/// </summary>
	[Theory]
	[InlineData("OnApplicationFocus", false)]
	[InlineData("OnApplicationPause", true)]
	public void AudioIsOffWhileTheAppIsAway(string message, bool away)
	{
		new GameObject("audio guard").AddComponent<DisableAudioDuringPausedAndroid>();
		EngineHost.SendApplicationMessage(message, away);
		Assert.True(AudioController.Instance.DisableAudio);
		Assert.True(_music.IsPaused(true));

		EngineHost.SendApplicationMessage(message, !away);
		Assert.False(AudioController.Instance.DisableAudio);
		Assert.False(_music.IsPaused(true));
		Assert.True(_alreadyPaused.IsPaused(true));
	}

	[Fact]
	public void AudioDisabledByTheGameStaysDisabled()
	{
		new GameObject("audio guard").AddComponent<DisableAudioDuringPausedAndroid>();
		AudioController.Instance.DisableAudio = true;
		EngineHost.SendApplicationMessage("OnApplicationFocus", false);
		// The game's own DisableAudio stays set after focus returns, yet the music is not left
		// paused.
		EngineHost.SendApplicationMessage("OnApplicationFocus", true);

		Assert.True(AudioController.Instance.DisableAudio);
		Assert.False(_music.IsPaused(true));
	}

	[Fact]
	public void TheTestButtonsPlayTheirAudio()
	{
		new GameObject("audio test").AddComponent<AudioTest>();
		EngineHost.Frame();
		Assert.Equal(new[] { "play1", "play2" }, Drawn(true));

		EngineHost.PressButton("play1");
		EngineHost.Frame();
		EngineHost.PressButton("play2");
		EngineHost.Frame();
		// Wind, paused in the constructor, is not listed. The buttons' clips follow Music in the
		// order they were pressed.
		Assert.Equal(new[] { "Music", "BuildLink", "BuildError" }, AudioController.GetPlayingAudioObjects(false).Select(a => a.audioID));
	}
}
