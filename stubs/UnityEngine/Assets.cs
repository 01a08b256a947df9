// Stand-in for Unity's assets and rendering/audio components: Texture, Material, Mesh, TextAsset,
// AudioClip (named placeholders), Camera, Renderer, MeshFilter and AudioSource (prints what plays).
namespace UnityEngine {

	public class Texture : Object {
	}

	public class AudioClip : Object {
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Mesh : Object {
		public Vector3[] vertices = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
	}

	public class TextAsset : Object {
		readonly string content;

		public TextAsset (string text) {
			content = text;
		}

		public string text {
			get { return content; }
		}
	}

	public class Camera : Behaviour {
	}

	public class MeshFilter : Component {
		public Mesh mesh;
	}

	// material gives this renderer its own copy of the shared material, as in Unity.
	public class Renderer : Component {
		public Material sharedMaterial = new Material ();
		Material own;

		public Material material {
			get {
				if (own == null) {
					own = new Material { mainTexture = sharedMaterial.mainTexture };
				}
				return own;
			}
		}
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play () {
			isPlaying = true;
			Engine.Print ("[audio] " + name + " plays " + (clip == null ? "nothing" : clip.name) + (loop ? " (loop)" : ""));
		}

		public void Stop () {
			isPlaying = false;
			Engine.Print ("[audio] " + name + " stops " + (clip == null ? "nothing" : clip.name));
		}
	}
}
