using UnityEngine;

/// <summary>
/// Base of the scene-wide behaviours: Instance is the scene's T, found once and kept until it is
/// destroyed.
/// </summary>
public abstract class SingletonMonoBehaviour<T> : MonoBehaviour, TordeRel.ISingletonMonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// Null, with an error logged, when the scene holds no T.
	/// </summary>
	public static T Instance
	{
		get
		{
			if (!DoesInstanceExist())
			{
				Debug.LogError("No " + typeof(T).Name + " in the scene");
				return null;
			}
			return _instance;
		}
	}

	public static bool DoesInstanceExist()
	{
		if (_instance == null)
		{
			_instance = FindObjectOfType<T>();
		}
		return _instance != null;
	}

	public bool isSingletonObject
	{
		get { return DoesInstanceExist() && this == _instance; }
	}
}
