// Stand-in for Unity's input and immediate-mode GUI: mouse and keys set by the host for each frame
// (no touches), Screen at 1080 x 1920, and GUI calls recorded as the screen's contents.
using System.Collections.Generic;

namespace UnityEngine {

	public enum KeyCode {
		Escape
	}

	public enum TouchPhase {
		Began,
		Moved,
		Ended
	}

	public struct Touch {
		public TouchPhase phase;
		public Vector2 position;
	}

	public static class Input {
		static bool held;
		static bool wasHeld;
		static Vector3 mouse;
		static readonly HashSet<string> keys = new HashSet<string> ();
		internal static Vector2 pressedAt;

		// Bottom-left origin.
		public static Vector3 mousePosition {
			get { return mouse; }
		}

		public static int touchCount {
			get { return 0; }
		}

		public static Touch GetTouch (int index) {
			return new Touch ();
		}

		public static bool GetMouseButtonDown (int button) {
			return button == 0 && held && !wasHeld;
		}

		public static bool GetMouseButtonUp (int button) {
			return button == 0 && !held && wasHeld;
		}

		public static bool GetMouseButton (int button) {
			return button == 0 && held;
		}

		public static bool GetKeyDown (string name) {
			return keys.Contains (name);
		}

		public static bool GetKeyDown (KeyCode key) {
			return keys.Contains (key.ToString ().ToLowerInvariant ());
		}

		// The host's part: the mouse (bottom-left origin) and the keys pressed for the next frame.
		public static void SetMouse (float x, float y, bool pressed) {
			if (pressed && !held) {
				pressedAt = new Vector2 (x, Screen.height - y);
			}
			mouse = new Vector3 (x, y, 0);
			held = pressed;
		}

		public static void PressKey (string name) {
			keys.Add (name);
		}

		internal static void Clear () {
			held = false;
			EndFrame ();
		}

		internal static void EndFrame () {
			wasHeld = held;
			keys.Clear ();
		}
	}

	public static class Screen {
		public static int width {
			get { return 1080; }
		}

		public static int height {
			get { return 1920; }
		}
	}

	public class GUISkin : Object {
	}

	public class GUIStyle {
		public static GUIStyle none = new GUIStyle ();
	}

	public static class GUIUtility {
		public static void RotateAroundPivot (float angle, Vector2 pivotPoint) {
			GUI.matrix.angle += angle;
		}
	}

	public static class GUI {
		public static GUISkin skin;
		public static Matrix4x4 matrix;
		internal static List<Record> records = new List<Record> ();

		// One Label, Button or DrawTexture of a frame.
		public class Record {
			public string kind;
			public Rect rect;
			public string text;
			public string skin;
			public string texture;
			public float angle;

			public override string ToString () {
				string line = kind + " " + rect + " [" + skin + "]";
				if (texture != null) {
					line += " " + texture + (angle != 0 ? " rotated " + angle : "");
				}
				return text == null || text == "" ? line : line + " \"" + text + "\"";
			}
		}

		public static void Label (Rect position, string text) {
			Add ("label", position, text, null);
		}

		public static bool Button (Rect position, string text) {
			return Button (position, text, null);
		}

		// True on the frame the mouse is released inside, having been pressed inside.
		public static bool Button (Rect position, string text, GUIStyle style) {
			Add ("button", position, text, null);
			Vector2 at = new Vector2 (Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			return Input.GetMouseButtonUp (0) && position.Contains (Input.pressedAt) && position.Contains (at);
		}

		public static void DrawTexture (Rect position, Texture image) {
			Add ("texture", position, null, image);
		}

		static void Add (string kind, Rect rect, string text, Texture texture) {
			records.Add (new Record {
				kind = kind, rect = rect, text = text,
				skin = skin == null ? "default" : skin.name,
				texture = texture == null ? null : texture.name,
				angle = matrix.angle
			});
		}
	}
}
