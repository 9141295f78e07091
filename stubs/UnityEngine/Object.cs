// Stand-in for the Unity engine (not Unity itself): scene objects, components and the messages
// the engine sends them, with just the behaviour the scripts rely on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object x, Object y)
		{
			bool xNull = ReferenceEquals(x, null) || x.destroyed;
			bool yNull = ReferenceEquals(y, null) || y.destroyed;
			if (xNull || yNull) return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y) { return !(x == y); }

		public static implicit operator bool(Object exists) { return exists != null; }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		public static void Destroy(Object obj)
		{
			if (obj != null && !EngineHost.pendingDestroys.Contains(obj)) EngineHost.pendingDestroys.Add(obj);
		}

		public static void DestroyImmediate(Object obj) { EngineHost.DestroyNow(obj); }

		/// <summary>
		/// Does nothing in this stub. Unity marks the target so that loading a new scene does not
		/// destroy it.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object { return FindObjectsOfType<T>().FirstOrDefault(); }

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return EngineHost.scene.Where(go => go.activeInHierarchy)
				.SelectMany(go => go.components).OfType<T>().Where(c => c != null).ToArray();
		}
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		private bool _activeSelf = true;

		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			EngineHost.scene.Add(this);
			transform = (Transform)AddComponent(typeof(Transform));
		}

		public Transform transform { get; private set; }

		public bool activeSelf { get { return _activeSelf; } }

		public bool activeInHierarchy
		{
			get { return _activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			bool wasActive = activeInHierarchy;
			_activeSelf = value;
			if (wasActive != activeInHierarchy) ActivityChanged(value);
		}

		private void ActivityChanged(bool active)
		{
			foreach (Behaviour b in components.OfType<Behaviour>().ToArray())
				if (b.enabled && !b.destroyed) EngineHost.SendMessage(b, active ? "OnEnable" : "OnDisable");
			foreach (Transform child in transform.children.ToArray())
				if (child.gameObject.activeSelf) child.gameObject.ActivityChanged(active);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		private Component AddComponent(Type type)
		{
			foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (components.All(c => !required.m_Type0.IsInstanceOfType(c))) AddComponent(required.m_Type0);

			var component = (Component)Activator.CreateInstance(type, true);
			component.gameObject = this;
			components.Add(component);
			EngineHost.InitSerializedFields(component);
			EngineHost.SendMessage(component, "Awake");
			var behaviour = component as Behaviour;
			if (behaviour != null && !behaviour.destroyed && behaviour.enabled && activeInHierarchy)
				EngineHost.SendMessage(behaviour, "OnEnable");
			return component;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public Animation animation { get { return GetComponent<Animation>(); } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
	}

	public class Transform : Component
	{
		private Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get { return _parent; }
			set
			{
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
			}
		}
	}

	public class Behaviour : Component
	{
		private bool _enabled = true;

		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (gameObject.activeInHierarchy) EngineHost.SendMessage(this, value ? "OnEnable" : "OnDisable");
			}
		}

		public bool isActiveAndEnabled { get { return !destroyed && _enabled && gameObject.activeInHierarchy; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		// The first step runs at once; each later step runs on a later frame.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine.MoveNext()) EngineHost.coroutines.Add(new EngineHost.RunningCoroutine(this, routine));
			return new Coroutine();
		}
	}

	public class Camera : Behaviour
	{
		public static Camera main
		{
			get { return allCameras.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); }
		}

		public static Camera[] allCameras
		{
			get { return FindObjectsOfType<Camera>().Where(c => c.enabled).ToArray(); }
		}
	}

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; }
	}

	public class Animation : Behaviour, IEnumerable
	{
		internal readonly List<AnimationState> states = new List<AnimationState>();

		public IEnumerator GetEnumerator() { return states.GetEnumerator(); }
	}

	public class AnimationState
	{
		public string name;
		public float normalizedTime;
		public float speed = 1f;
	}

	public class GUISkin : Object { }
}
