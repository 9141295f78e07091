/*
 * Silences audio while the app is paused or unfocused, and restores it only when the app is both
 * unpaused and focused again. Both callbacks snapshot the currently playing audio objects before
 * pausing. _Pause sets the global DisableAudio flag and pauses the snapshot. _Unpause clears the
 * flag and resumes the snapshot, but only if this component set the flag itself.
 */
using UnityEngine;
using TordeRel;


[AddComponentMenu("TordeRel/Audio/DisableAudioDuringPausedAndroid")]
public class DisableAudioDuringPausedAndroid : MonoBehaviour {
	
	private bool _appPaused = false;
	private bool _appFocus = true;
	/// <summary>
	/// Keeps this component from clearing an audio disable that something else turned on.
	/// </summary>
	private bool _wasPausedByThisComponent = false;
	
	private AudioObject[] _objectsToUnpause = null;
	
	private void OnApplicationFocus(bool focus) {
		Debug.Log("OnApplicationFocus: "+focus);
		if(focus) {
			if(!_appPaused) {			
				if(!_appFocus) _Unpause();
			}
		}
		else {
			if(!_appPaused) {
				if(_appFocus) {
					this._objectsToUnpause = AudioController.GetPlayingAudioObjects(false);
					_Pause();
				}
			}
		}
		_appFocus = focus;
	}
	
	
	private void OnApplicationPause(bool pause) {
		SetApplicationPaused(pause);
	}
	
	private void SetApplicationPaused(bool pause) {
		Debug.Log("OnApplicationPause: "+pause);
		// Resumes only if focus is also held. When focus returns later, the focus callback resumes
		// instead.
		if(!pause) {			
			if(_appPaused) {
				if(_appFocus)_Unpause();
			}
		}
		else {
			if(!_appPaused) {
				if(_appFocus) {
					this._objectsToUnpause = AudioController.GetPlayingAudioObjects(false);
					_Pause();
				}
			}
		}
		this._appPaused = pause;
	}
	
	private void _Pause() {
		if(AudioController.Instance.DisableAudio) {
			return; //already disabled in game (not because of this check)
		}
		_wasPausedByThisComponent = true;
		AudioController.Instance.DisableAudio = true;
		
		if(this._objectsToUnpause!=null) {
			foreach(AudioObject audioObject in this._objectsToUnpause) {
				if(audioObject) {
					audioObject.Pause();
				}
			}
		}
	}
	
	private void _Unpause() {
		if(_wasPausedByThisComponent) {
			_wasPausedByThisComponent = false;
			AudioController.Instance.DisableAudio = false;
			
			if(this._objectsToUnpause!=null) {
				foreach(AudioObject audioObject in this._objectsToUnpause) {
					// Only snapshot objects that still exist and are still paused are restarted.
					if(audioObject && audioObject.IsPaused(true)) {
						audioObject.Play(0.0f);
					}
				}
			}
		}
	}
}
