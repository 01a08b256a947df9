// Stand-in for the Unity player loop: the host's side of the engine. It keeps the scene's objects,
// runs one frame per call (Start, triggers, Update, coroutines and invokes, OnGUI, end of frame,
// destroys, time), loads scenes through builders the host registers, and instantiates prefabs.
// The example and the tests drive it; the game's scripts reach it only through the Unity API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	public static class Engine {
		public const float FrameTime = 1f / 64f;

		// What the game printed (logs, audio, toasts, ads, URLs), and the last frame's GUI: the screen.
		public static readonly List<string> Log = new List<string> ();
		public static List<GUI.Record> Drawn = new List<GUI.Record> ();
		public static bool QuitRequested;
		public static string SceneName { get; private set; }

		class Routine {
			public MonoBehaviour owner;
			public IEnumerator body;
			public bool atEndOfFrame;
			public int frame;
			public float until;
		}

		class Repeat {
			public MonoBehaviour owner;
			public MethodInfo method;
			public float next;
			public float rate;
		}

		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action> ();
		static readonly List<GameObject> objects = new List<GameObject> ();
		static readonly List<Component> components = new List<Component> ();
		static readonly List<Routine> routines = new List<Routine> ();
		static readonly List<Repeat> repeats = new List<Repeat> ();
		static readonly List<KeyValuePair<GameObject, float>> doomed = new List<KeyValuePair<GameObject, float>> ();
		static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo> ();
		static string pendingScene;
		static int frameCount;
		static bool atEndOfFrame;

		public static void RegisterScene (string name, Action builder) {
			builders [name] = builder;
		}

		internal static void LoadScene (string name) {
			pendingScene = name;
		}

		// PlayerPrefs kept in this file (null: in memory only).
		public static void UsePrefs (string file) {
			PlayerPrefs.Open (file);
		}

		// Moves a built object, with its children, out of the scene: a prefab.
		public static GameObject MakePrefab (GameObject go) {
			go.inScene = false;
			objects.Remove (go);
			components.RemoveAll (c => ReferenceEquals (c.gameObject, go));
			foreach (Transform child in go.transform.children) {
				MakePrefab (child.gameObject);
			}
			return go;
		}

		// Destroys everything and sets the time to 0 (for tests).
		public static void Reset () {
			foreach (GameObject go in objects.ToArray ()) {
				DestroyNow (go);
			}
			routines.Clear ();
			repeats.Clear ();
			doomed.Clear ();
			Physics.Clear ();
			Advertisement.Clear ();
			Input.Clear ();
			Drawn = new List<GUI.Record> ();
			Log.Clear ();
			pendingScene = null;
			SceneName = null;
			QuitRequested = false;
			frameCount = 0;
			Time.time = 0;
		}

		public static void Print (string line) {
			Log.Add (line);
		}

		public static List<GameObject> SceneObjects () {
			return new List<GameObject> (objects);
		}

		public static void Frame () {
			frameCount++;
			if (pendingScene != null) {
				LoadPending ();
			}
			for (int i = 0; i < components.Count; i++) {
				MonoBehaviour mb = components [i] as MonoBehaviour;
				if (mb != null && !mb.started) {
					mb.started = true;
					Send (mb, "Start");
				}
			}
			Physics.Step ();
			SendToStarted ("Update");
			RunRoutines (false);
			foreach (Repeat r in repeats.ToArray ()) {
				if (!r.owner.destroyed && Time.time >= r.next) {
					r.next += r.rate;
					Call (r.owner, r.method, null);
				}
			}
			repeats.RemoveAll (r => r.owner.destroyed);
			List<GUI.Record> drawn = new List<GUI.Record> ();
			GUI.records = drawn;
			SendToStarted ("OnGUI");
			Drawn = drawn;
			atEndOfFrame = true;
			RunRoutines (true);
			atEndOfFrame = false;
			foreach (KeyValuePair<GameObject, float> d in doomed.ToArray ()) {
				if (Time.time >= d.Value) {
					doomed.Remove (d);
					DestroyNow (d.Key);
				}
			}
			Input.EndFrame ();
			Time.time += FrameTime;
		}

		// Components created during this step wait for the next frame. Each script starts with the default GUI skin and matrix.
		static void SendToStarted (string message) {
			int count = components.Count;
			for (int i = 0; i < count; i++) {
				MonoBehaviour mb = components [i] as MonoBehaviour;
				if (mb != null && mb.started) {
					GUI.skin = null;
					GUI.matrix = new Matrix4x4 ();
					Send (mb, message);
				}
			}
		}

		static void LoadPending () {
			string name = pendingScene;
			pendingScene = null;
			foreach (GameObject go in objects.ToArray ()) {
				if (!go.keepOnLoad && ReferenceEquals (go.transform.parent, null)) {
					DestroyNow (go);
				}
			}
			int first = components.Count;
			SceneName = name;
			builders [name] ();
			WakeUp (first, components.Count);
			SceneManager.OnSceneLoaded (new Scene (name));
		}

		static void WakeUp (int first, int last) {
			for (int i = first; i < last; i++) {
				Send (components [i], "Awake");
				Send (components [i], "OnEnable");
			}
		}

		internal static void AddToScene (GameObject go) {
			go.inScene = true;
			objects.Add (go);
		}

		// Adds a component; null public lists and arrays get an empty one, as Unity's serializer gives.
		internal static Component Attach (GameObject go, Type type) {
			Component c = (Component)Activator.CreateInstance (type, true);
			c.gameObject = go;
			foreach (FieldInfo f in type.GetFields (BindingFlags.Public | BindingFlags.Instance)) {
				if (f.GetValue (c) == null && f.FieldType.IsArray) {
					f.SetValue (c, Array.CreateInstance (f.FieldType.GetElementType (), 0));
				} else if (f.GetValue (c) == null && typeof (IList).IsAssignableFrom (f.FieldType)) {
					f.SetValue (c, Activator.CreateInstance (f.FieldType));
				}
			}
			go.components.Add (c);
			if (go.inScene) {
				components.Add (c);
			}
			return c;
		}

		internal static GameObject Find (string name) {
			foreach (GameObject go in objects) {
				if (go.name == name) {
					return go;
				}
			}
			return null;
		}

		internal static List<T> Live<T> () where T : Component {
			List<T> live = new List<T> ();
			foreach (Component c in components) {
				if (c is T && !c.destroyed) {
					live.Add ((T)c);
				}
			}
			return live;
		}

		// Copies the hierarchy; references inside it point at the copies. Awake and OnEnable run at once.
		internal static T Instantiate<T> (T original) where T : Object {
			GameObject source = (original as GameObject) ?? ((Component)(Object)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object> ();
			int first = components.Count;
			GameObject copy = CopyTree (source, null, map);
			copy.name = source.name + "(Clone)";
			foreach (KeyValuePair<object, object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					foreach (FieldInfo f in pair.Key.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
						f.SetValue (pair.Value, Remap (f.GetValue (pair.Key), map));
					}
				}
			}
			WakeUp (first, components.Count);
			return (T)map [original];
		}

		static GameObject CopyTree (GameObject source, Transform parent, Dictionary<object, object> map) {
			GameObject go = new GameObject (source.name);
			go.tag = source.tag;
			go.transform.position = source.transform.position;
			go.transform.localScale = source.transform.localScale;
			go.transform.rotation = source.transform.rotation;
			go.transform.parent = parent;
			map [source] = go;
			map [source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (!(c is Transform)) {
					map [c] = Attach (go, c.GetType ());
				}
			}
			foreach (Transform child in source.transform.children) {
				CopyTree (child.gameObject, go.transform, map);
			}
			return go;
		}

		static object Remap (object value, Dictionary<object, object> map) {
			object copy;
			if (value == null) {
				return null;
			} else if (map.TryGetValue (value, out copy)) {
				return copy;
			} else if (value is Array) {
				Array array = (Array)((Array)value).Clone ();
				for (int i = 0; i < array.Length; i++) {
					array.SetValue (Remap (array.GetValue (i), map), i);
				}
				return array;
			} else if (value is IList) {
				IList list = (IList)Activator.CreateInstance (value.GetType ());
				foreach (object item in (IList)value) {
					list.Add (Remap (item, map));
				}
				return list;
			}
			return value;
		}

		internal static void Destroy (GameObject go, float delay) {
			doomed.Add (new KeyValuePair<GameObject, float> (go, Time.time + delay));
		}

		static void DestroyNow (GameObject go) {
			if (go.destroyed) {
				return;
			}
			foreach (Transform child in go.transform.children.ToArray ()) {
				DestroyNow (child.gameObject);
			}
			foreach (Component c in go.components) {
				if (c is MonoBehaviour && go.inScene) {
					Send (c, "OnDisable");
				}
				c.destroyed = true;
				components.Remove (c);
			}
			go.destroyed = true;
			go.transform.parent = null;
			go.inScene = false;
			objects.Remove (go);
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator body) {
			Advance (new Routine { owner = owner, body = body });
		}

		static void Advance (Routine r) {
			if (r.owner.destroyed || !r.body.MoveNext ()) {
				return;
			}
			object wait = r.body.Current;
			r.atEndOfFrame = wait is WaitForEndOfFrame;
			r.frame = r.atEndOfFrame && !atEndOfFrame ? frameCount : frameCount + 1;
			r.until = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
			routines.Add (r);
		}

		static void RunRoutines (bool endOfFrame) {
			List<Routine> due = routines.FindAll (r => r.atEndOfFrame == endOfFrame && r.frame <= frameCount && Time.time >= r.until);
			foreach (Routine r in due) {
				routines.Remove (r);
				Advance (r);
			}
		}

		internal static void InvokeRepeating (MonoBehaviour owner, string methodName, float time, float repeatRate) {
			MethodInfo m = owner.GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			repeats.Add (new Repeat { owner = owner, method = m, next = Time.time + time, rate = repeatRate });
		}

		// Calls a message (Awake, Start, Update, OnTriggerEnter...) if the script has it.
		internal static void Send (Component c, string message, object argument = null) {
			string key = c.GetType ().FullName + "." + message;
			MethodInfo m;
			if (!messages.TryGetValue (key, out m)) {
				m = c.GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				messages [key] = m;
			}
			if (m != null) {
				Call (c, m, m.GetParameters ().Length == 1 ? new object[] { argument } : null);
			}
		}

		// An exception in a script is logged and the frame goes on, as in Unity.
		static void Call (Component c, MethodInfo m, object[] arguments) {
			try {
				m.Invoke (c, arguments);
			} catch (TargetInvocationException e) {
				Print ("[exception] " + c + "." + m.Name + ": " + e.InnerException);
			}
		}
	}

	public class WaitForSeconds {
		internal readonly float seconds;

		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}

	public class WaitForEndOfFrame {
	}
}
