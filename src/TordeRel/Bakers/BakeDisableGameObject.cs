using UnityEngine;

namespace TordeRel.Bakers
{
	// disables a GameObject in its Awake method. Useful for disabling templates that are included in bundles
	public class BakeDisableGameObject : MonoBehaviour, IBakeable
	{
		void IBakeable.Bake ()
		{
			// The bake path removes the component at once; Awake uses deferred Destroy.
			Bake ();
			DestroyImmediate (this);
		}
		
		void Awake ()
		{
			Bake ();
			Destroy (this);
		}
		
		void Bake ()
		{
			gameObject.SetActive (false);
		}
	}
}
