// Stand-in for Unity's small services: Time, Debug, Application, SceneManager, PlayerPrefs and
// JsonUtility. Output goes to Engine.Log, which the example prints.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine {

	public static class Time {
		public static float deltaTime {
			get { return Engine.FrameTime; }
		}

		public static float time { get; internal set; }
	}

	public static class Debug {
		public static void Log (object message) {
			Engine.Print (message == null ? "Null" : message.ToString ());
		}

		public static void LogWarning (object message) {
			Engine.Print ("[warning] " + message);
		}

		public static void LogError (object message) {
			Engine.Print ("[error] " + message);
		}
	}

	public enum RuntimePlatform {
		Android
	}

	public static class Application {
		// The game's target.
		public static RuntimePlatform platform {
			get { return RuntimePlatform.Android; }
		}

		public static void OpenURL (string url) {
			Engine.Print ("[url] " + url);
		}

		public static void Quit () {
			Engine.QuitRequested = true;
		}
	}

	// Kept in memory and, when the host names a file, saved there on every Set.
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object> ();
		static string file;

		public static int GetInt (string key, int defaultValue) {
			object value;
			return values.TryGetValue (key, out value) && value is int ? (int)value : defaultValue;
		}

		public static float GetFloat (string key, float defaultValue) {
			object value;
			return values.TryGetValue (key, out value) && value is float ? (float)value : defaultValue;
		}

		public static void SetInt (string key, int value) {
			values [key] = value;
			Save ();
		}

		public static void SetFloat (string key, float value) {
			values [key] = value;
			Save ();
		}

		internal static void Open (string path) {
			values.Clear ();
			file = path;
			if (path == null || !File.Exists (path)) {
				return;
			}
			foreach (string line in File.ReadAllLines (path)) {
				string[] parts = line.Split (' ');
				if (parts.Length == 3 && parts [1] == "int") {
					values [parts [0]] = int.Parse (parts [2], CultureInfo.InvariantCulture);
				} else if (parts.Length == 3 && parts [1] == "float") {
					values [parts [0]] = float.Parse (parts [2], CultureInfo.InvariantCulture);
				}
			}
		}

		static void Save () {
			if (file == null) {
				return;
			}
			List<string> lines = new List<string> ();
			foreach (KeyValuePair<string, object> pair in values) {
				string type = pair.Value is int ? "int" : "float";
				lines.Add (pair.Key + " " + type + " " + Convert.ToString (pair.Value, CultureInfo.InvariantCulture));
			}
			Directory.CreateDirectory (Path.GetDirectoryName (Path.GetFullPath (file)));
			File.WriteAllLines (file, lines);
		}
	}

	// Public fields only, in Unity's format ({"x":1.0,"y":0.0,"z":0.0}); missing fields keep their initial values.
	public static class JsonUtility {
		class PublicFields : DefaultContractResolver {
			protected override List<MemberInfo> GetSerializableMembers (Type objectType) {
				return new List<MemberInfo> (objectType.GetFields (BindingFlags.Public | BindingFlags.Instance));
			}
		}

		static readonly JsonSerializerSettings settings = new JsonSerializerSettings {
			ContractResolver = new PublicFields (),
			ObjectCreationHandling = ObjectCreationHandling.Replace
		};

		public static T FromJson<T> (string json) {
			return JsonConvert.DeserializeObject<T> (json, settings);
		}

		public static string ToJson (object obj, bool prettyPrint) {
			return JsonConvert.SerializeObject (obj, prettyPrint ? Formatting.Indented : Formatting.None, settings);
		}
	}
}

namespace UnityEngine.SceneManagement {

	public enum LoadSceneMode {
		Single
	}

	public struct Scene {
		public readonly string name;

		public Scene (string name) {
			this.name = name;
		}
	}

	public static class SceneManager {
		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		// Takes effect at the start of the next frame.
		public static void LoadScene (string sceneName) {
			Engine.LoadScene (sceneName);
		}

		internal static void OnSceneLoaded (Scene scene) {
			if (sceneLoaded != null) {
				sceneLoaded (scene, LoadSceneMode.Single);
			}
		}
	}
}

// Named by GooglePlayGamesManager.cs's using; nothing in it is called.
namespace UnityEngine.SocialPlatforms {
}
