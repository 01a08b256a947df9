// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only what the game's scripts and the example's scenes call.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	public class Object {
		string objectName;
		internal bool destroyed;

		public virtual string name {
			get { return objectName; }
			set { objectName = value; }
		}

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator == (Object a, Object b) {
			bool aNull = ReferenceEquals (a, null) || a.destroyed;
			bool bNull = ReferenceEquals (b, null) || b.destroyed;
			if (aNull || bNull) {
				return aNull == bNull;
			}
			return ReferenceEquals (a, b);
		}

		public static bool operator != (Object a, Object b) {
			return !(a == b);
		}

		public override string ToString () {
			return name + " (" + GetType ().Name + ")";
		}

		public static T Instantiate<T> (T original) where T : Object {
			return Engine.Instantiate (original);
		}

		public static T Instantiate<T> (T original, Vector3 position, Quaternion rotation) where T : Object {
			T copy = Engine.Instantiate (original);
			Transform t = copy is GameObject ? ((GameObject)(Object)copy).transform : ((Component)(Object)copy).transform;
			t.position = position;
			t.rotation = rotation;
			return copy;
		}

		public static void Destroy (Object obj, float t = 0f) {
			Engine.Destroy ((obj as GameObject) ?? ((Component)obj).gameObject, t);
		}

		public static void DontDestroyOnLoad (Object target) {
			((target as GameObject) ?? ((Component)target).gameObject).keepOnLoad = true;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		public readonly Transform transform;
		internal readonly List<Component> components = new List<Component> ();
		internal bool inScene;
		internal bool keepOnLoad;

		public GameObject (string name) {
			this.name = name;
			Engine.AddToScene (this);
			transform = (Transform)Engine.Attach (this, typeof (Transform));
		}

		public T AddComponent<T> () where T : Component {
			return (T)Engine.Attach (this, typeof (T));
		}

		public T GetComponent<T> () {
			foreach (Component c in components) {
				if (c is T) {
					return (T)(object)c;
				}
			}
			return default (T);
		}

		public static GameObject Find (string name) {
			return Engine.Find (name);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }

		public Transform transform {
			get { return gameObject.transform; }
		}

		public string tag {
			get { return gameObject.tag; }
		}

		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T> () {
			return gameObject.GetComponent<T> ();
		}
	}

	public class Behaviour : Component {
	}

	public class Coroutine {
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public Coroutine StartCoroutine (IEnumerator routine) {
			Engine.StartCoroutine (this, routine);
			return new Coroutine ();
		}

		public void InvokeRepeating (string methodName, float time, float repeatRate) {
			Engine.InvokeRepeating (this, methodName, time, repeatRate);
		}
	}

	// World position only: children do not follow their parent.
	public class Transform : Component, IEnumerable {
		public Vector3 position;
		public Vector3 localScale = new Vector3 (1, 1, 1);
		public Quaternion rotation = Quaternion.identity;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent {
			get { return parentTransform; }
			set {
				if (!ReferenceEquals (parentTransform, null)) {
					parentTransform.children.Remove (this);
				}
				parentTransform = value;
				if (!ReferenceEquals (value, null)) {
					value.children.Add (this);
				}
			}
		}

		public int childCount {
			get { return children.Count; }
		}

		public Vector3 forward {
			get { return rotation.forward; }
		}

		public Transform GetChild (int index) {
			return children [index];
		}

		public void LookAt (Vector3 worldPosition) {
			rotation = Quaternion.LookRotation (worldPosition - position);
		}

		public IEnumerator GetEnumerator () {
			return new List<Transform> (children).GetEnumerator ();
		}
	}
}
