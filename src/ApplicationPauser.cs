/*
 * Reference-counted global pause. The first Pause snapshots time scale, target frame rate, the
 * active camera and audio state, then freezes them; nested Pause calls only count, and the
 * matching last Unpause restores the snapshot. An Unpause with nothing paused logs an error and is
 * ignored.
 */
using UnityEngine;

public static class ApplicationPauser {
	private static int _savedTargetFPS = Application.targetFrameRate;
	private static float _savedTimeScale = Time.timeScale;
	private static bool _savedAudioDisabled;
	private static AudioObject[] _pausedAudios;
	private static Camera _disabledCamera = null;
	private static bool _savedUnityAudioPause;

	/// <summary>
	/// Nesting depth. For example, Pause, Pause, Unpause leaves it at 1, so isPaused stays true and
	/// nothing is restored yet.
	/// </summary>
	private static int _pauseCounter = 0;

	public static bool isPaused {
		get { return _pauseCounter > 0; }
	}

	public static void Pause()
	{
		if (_pauseCounter == 0) {
			Debug.Log("ApplicationPauser: Pause");

			_savedTimeScale = Time.timeScale;
			Time.timeScale = 0;

			_savedTargetFPS = Application.targetFrameRate;
			Application.targetFrameRate = 1;

			_disabledCamera = _GetCurrentCamera();
			if (_disabledCamera) _disabledCamera.enabled = false;

			_PauseAudio();
		}

		++_pauseCounter;
	}

	public static void Unpause()
	{
		if (_pauseCounter == 0) {
			Debug.LogError("Unpause called before Pause");
			return;
		}

		--_pauseCounter;

		if (_pauseCounter == 0) {
			Debug.Log("ApplicationPauser: Unpause");

			Time.timeScale = _savedTimeScale;
			Application.targetFrameRate = _savedTargetFPS;

			if (_disabledCamera) _disabledCamera.enabled = true;
			_disabledCamera = null;

			_UnpauseAudio();
		}
	}

	#region audio
	private static void _PauseAudio()
	{
		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
			// The controller's own DisableAudio flag is saved before being forced true, so audio
			// that was disabled before pausing stays disabled afterwards.
			_savedAudioDisabled = SingletonMonoBehaviour<AudioController>.Instance.DisableAudio;
			
			_pausedAudios = AudioController.GetPlayingAudioObjects(false);
			foreach (AudioObject obj in _pausedAudios) {
				obj.Pause();
			}
			
			SingletonMonoBehaviour<AudioController>.Instance.DisableAudio = true;
		}

		_savedUnityAudioPause = AudioListener.pause;
		AudioListener.pause = true;
	}

	private static void _UnpauseAudio()
	{
		AudioListener.pause = _savedUnityAudioPause;

		if (SingletonMonoBehaviour<AudioController>.DoesInstanceExist()) {
			SingletonMonoBehaviour<AudioController>.Instance.DisableAudio = _savedAudioDisabled;
			
			if (_pausedAudios != null) {
				foreach (AudioObject obj in _pausedAudios) {
					obj.Play();
				}
			}
		}
		
		_pausedAudios = null;
	}
	#endregion audio
	
	
	
	
	
	
	#region camera helpers
	/// <summary>
	/// Prefers an enabled main camera, else the first entry of Camera.allCameras; returns null when
	/// there is none, which Pause and Unpause tolerate.
	/// </summary>
	private static Camera _GetCurrentCamera()
	{
		if (Camera.main && Camera.main.enabled) {
			return Camera.main;
		} else if (Camera.allCameras != null && Camera.allCameras.Length > 0) {
			return Camera.allCameras[0];
		}
		
		return null;
	}
	#endregion camera helpers
}
