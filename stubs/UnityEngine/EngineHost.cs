// The host's part of the engine stand-in (not Unity API): it runs frames, sends application
// messages, plays the platform, screen and input, records what OnGUI drew, and resets the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class DrawnControl
	{
		public bool isButton;
		public string text;
		public Color color;
		public bool enabled;
	}

	public class DrawnLine
	{
		public Vector3 start;
		public Vector3 end;
		public Color color;
		public float duration;
	}

	public static class EngineHost
	{
		internal class RunningCoroutine
		{
			public readonly MonoBehaviour owner;
			public readonly IEnumerator routine;
			public readonly int startFrame = frameCount;

			public RunningCoroutine(MonoBehaviour owner, IEnumerator routine)
			{
				this.owner = owner;
				this.routine = routine;
			}
		}

		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> pendingDestroys = new List<Object>();
		internal static readonly List<RunningCoroutine> coroutines = new List<RunningCoroutine>();
		internal static readonly HashSet<KeyCode> heldKeys = new HashSet<KeyCode>();
		internal static TouchScreenKeyboard lastKeyboard;
		private static string _pressedLabel;
		private static int frameCount;

		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int screenWidth = 800;
		public static int screenHeight = 600;
		public static bool isQuitting { get; internal set; }
		public static List<DrawnControl> drawn = new List<DrawnControl>();
		public static readonly List<DrawnLine> lines = new List<DrawnLine>();

		/// <summary>
		/// One frame: Start for new behaviours, Update, coroutine steps, one OnGUI pass, then the
		/// pending destroys.
		/// </summary>
		public static void Frame(float seconds = 0.02f)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => !b.started))
			{
				b.started = true;
				SendMessage(b, "Start");
			}
			foreach (MonoBehaviour b in LiveBehaviours().Where(b => b.started)) SendMessage(b, "Update");
			foreach (RunningCoroutine c in coroutines.ToArray())
			{
				if (c.startFrame == frameCount) continue;
				if (!c.owner.isActiveAndEnabled || !c.routine.MoveNext()) coroutines.Remove(c);
			}
			drawn = new List<DrawnControl>();
			foreach (MonoBehaviour b in LiveBehaviours())
			{
				GUI.enabled = true;
				GUI.color = Color.white;
				SendMessage(b, "OnGUI");
			}
			_pressedLabel = null;
			foreach (Object o in pendingDestroys.ToArray()) DestroyNow(o);
			pendingDestroys.Clear();
		}

		/// <summary>Sends OnApplicationFocus, OnApplicationPause or OnApplicationQuit to every active, enabled behaviour.</summary>
		public static void SendApplicationMessage(string message, params object[] args)
		{
			foreach (MonoBehaviour b in LiveBehaviours()) SendMessage(b, message, args);
		}

		/// <summary>Empties the scene and resets all static engine state.</summary>
		public static void Reset()
		{
			foreach (GameObject go in scene.ToArray()) DestroyNow(go);
			scene.Clear();
			pendingDestroys.Clear();
			coroutines.Clear();
			heldKeys.Clear();
			lastKeyboard = null;
			_pressedLabel = null;
			platform = RuntimePlatform.LinuxPlayer;
			screenWidth = 800;
			screenHeight = 600;
			isQuitting = false;
			drawn = new List<DrawnControl>();
			lines.Clear();
			PlayerPrefs.prefs.Clear();
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			GUI.skin = null;
			GUI.color = Color.white;
			GUI.enabled = true;
			QualitySettings.level = 0;
			Application.targetFrameRate = -1;
			Application.ClearLogHandlers();
			AudioListener.pause = false;
		}

		/// <summary>The first enabled button whose text contains label returns true in the next OnGUI pass.</summary>
		public static void PressButton(string label) { _pressedLabel = label; }

		public static void HoldKey(KeyCode key, bool held = true)
		{
			if (held) heldKeys.Add(key); else heldKeys.Remove(key);
		}

		/// <summary>Types text into the last opened TouchScreenKeyboard and finishes it; false when none was opened.</summary>
		public static bool TypeOnKeyboard(string text)
		{
			if (lastKeyboard == null) return false;
			lastKeyboard.text = text;
			lastKeyboard.done = true;
			return true;
		}

		public static AnimationState AddAnimationState(Animation animation, string name)
		{
			var state = new AnimationState { name = name };
			animation.states.Add(state);
			return state;
		}

		internal static bool Button(string text)
		{
			drawn.Add(new DrawnControl { isButton = true, text = text, color = GUI.color, enabled = GUI.enabled });
			if (_pressedLabel == null || !GUI.enabled) return false;
			if (!text.Contains(_pressedLabel)) return false;
			_pressedLabel = null;
			return true;
		}

		internal static void Box(string text)
		{
			drawn.Add(new DrawnControl { text = text, color = GUI.color, enabled = GUI.enabled });
		}

		private static MonoBehaviour[] LiveBehaviours()
		{
			return scene.ToArray().SelectMany(go => go.components.ToArray()).OfType<MonoBehaviour>()
				.Where(b => b.isActiveAndEnabled).ToArray();
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj == null) return;
			var go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray()) DestroyNow(c);
				go.transform.parent = null;
				go.destroyed = true;
				scene.Remove(go);
				return;
			}
			var behaviour = obj as Behaviour;
			if (behaviour != null && behaviour.isActiveAndEnabled) SendMessage(behaviour, "OnDisable");
			if (obj is MonoBehaviour) SendMessage((Component)obj, "OnDestroy");
			var component = obj as Component;
			if (component != null) component.gameObject.components.Remove(component);
			obj.destroyed = true;
		}

		private static readonly Dictionary<string, MethodInfo> _messages = new Dictionary<string, MethodInfo>();

		/// <summary>
		/// Calls a message as Unity does: found by name on the class or its base classes, private
		/// ones included. An exception it throws is logged.
		/// </summary>
		internal static void SendMessage(Component target, string message, params object[] args)
		{
			Type type = target.GetType();
			string key = type.FullName + "." + message + "/" + args.Length;
			MethodInfo method;
			if (!_messages.TryGetValue(key, out method))
			{
				for (Type t = type; method == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length == args.Length);
				_messages[key] = method;
			}
			if (method == null) return;
			try
			{
				method.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}

		/// <summary>
		/// A new component's serialized fields (public or [SerializeField]) of a [Serializable]
		/// class, List or array type get a new empty value, as the engine gives them.
		/// </summary>
		internal static void InitSerializedFields(Component component)
		{
			for (Type t = component.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || f.GetValue(component) != null) continue;
					Type ft = f.FieldType;
					if (ft.IsArray)
						f.SetValue(component, Array.CreateInstance(ft.GetElementType(), 0));
					else if ((ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
						|| (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !typeof(Object).IsAssignableFrom(ft) && ft != typeof(string) && ft.GetConstructor(Type.EmptyTypes) != null))
						f.SetValue(component, Activator.CreateInstance(ft));
				}
			}
		}
	}
}
