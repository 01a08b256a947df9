// Stand-in for Unity's physics: sphere colliders, Rigidbody as a marker, OverlapSphere, and
// OnTriggerEnter/OnTriggerExit between a trigger and a collider, one of them with a Rigidbody.
using System.Collections.Generic;

namespace UnityEngine {

	// A sphere at its transform's position.
	public class Collider : Component {
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Rigidbody : Component {
	}

	public static class Physics {
		const float touchTolerance = 0.001f;
		static List<KeyValuePair<Collider, Collider>> touching = new List<KeyValuePair<Collider, Collider>> ();

		public static Collider[] OverlapSphere (Vector3 position, float radius) {
			List<Collider> hits = new List<Collider> ();
			foreach (Collider c in Engine.Live<Collider> ()) {
				if ((c.transform.position - position).magnitude <= radius + c.radius) {
					hits.Add (c);
				}
			}
			return hits.ToArray ();
		}

		internal static void Clear () {
			touching.Clear ();
		}

		// Once a frame: enter on the first frame a pair touches, exit on the first frame it stops.
		internal static void Step () {
			List<Collider> live = Engine.Live<Collider> ();
			List<bool> hasBody = live.ConvertAll (c => c.GetComponent<Rigidbody> () != null);
			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>> ();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live [i], b = live [j];
					bool counts = (a.isTrigger || b.isTrigger) && (hasBody [i] || hasBody [j]);
					if (counts && (a.transform.position - b.transform.position).magnitude <= a.radius + b.radius + touchTolerance) {
						now.Add (new KeyValuePair<Collider, Collider> (a, b));
					}
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in now) {
				if (!touching.Contains (pair)) {
					Tell (pair.Key, pair.Value, "OnTriggerEnter");
					Tell (pair.Value, pair.Key, "OnTriggerEnter");
				}
			}
			foreach (KeyValuePair<Collider, Collider> pair in touching) {
				if (!now.Contains (pair) && !pair.Key.destroyed && !pair.Value.destroyed) {
					Tell (pair.Key, pair.Value, "OnTriggerExit");
					Tell (pair.Value, pair.Key, "OnTriggerExit");
				}
			}
			touching = now;
		}

		// The message goes to every script of the collider's object.
		static void Tell (Collider collider, Collider other, string message) {
			foreach (Component c in collider.gameObject.components.ToArray ()) {
				if (c is MonoBehaviour) {
					Engine.Send (c, message, other);
				}
			}
		}
	}
}
