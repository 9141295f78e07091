// Stand-in for the audio toolkit's AudioController (a plug-in that can't be had here). There is
// no sound device: it keeps only which audio objects play and which are paused.
using System.Linq;
using UnityEngine;

public class AudioController : SingletonMonoBehaviour<AudioController>
{
	/// <summary>
	/// While true, Play plays nothing and returns null.
	/// </summary>
	public bool DisableAudio;

	public static AudioObject Play(string audioID)
	{
		AudioController controller = Instance;
		if (controller == null || controller.DisableAudio)
		{
			return null;
		}
		var audioObject = new GameObject("AudioObject " + audioID).AddComponent<AudioObject>();
		audioObject.transform.parent = controller.transform;
		audioObject.audioID = audioID;
		audioObject.Play();
		return audioObject;
	}

	public static AudioObject[] GetPlayingAudioObjects(bool includePausedAudio = false)
	{
		return FindObjectsOfType<AudioObject>().Where(x => x.IsPlaying() && (includePausedAudio || !x.IsPaused())).ToArray();
	}
}
