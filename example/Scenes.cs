// The six scenes of Sticky Cube, as the missing .unity files and prefabs would hold them: which
// objects, which scripts, which fields point where. Every skin, texture, clip and mesh is a blank
// named placeholder. The example and the tests load them through SceneManager.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

public static class Scenes {

	public static void Register () {
		Engine.RegisterScene ("Splash", BuildSplash);
		Engine.RegisterScene ("WorldSelect", BuildWorldSelect);
		Engine.RegisterScene ("LevelSelect", () => Placeholders (Menu<LevelSelect> ("LevelSelect", true)));
		Engine.RegisterScene ("Setting", () => Placeholders (Menu<Setting> ("Setting", false)));
		Engine.RegisterScene ("Info", () => Placeholders (Menu<Info> ("Info", true)));
		Engine.RegisterScene ("GameScene", BuildGameScene);
	}

	static void BuildSplash () {
		Placeholders (new GameObject ("Splash").AddComponent<Splash> ());
		GameObject music = new GameObject ("Music");
		music.AddComponent<AudioSource> ();
		Placeholders (music.AddComponent<Music> ());
		GameObject ad = new GameObject ("Ad");
		ad.AddComponent<AdManager> ();
		ad.AddComponent<ToastMessageShower> ();
	}

	static void BuildWorldSelect () {
		Camera camera = new GameObject ("Main Camera").AddComponent<Camera> ();
		Placeholders (Menu<WorldSelect> ("WorldSelect", true)).mainCamera = camera;
		GameObject cube = new GameObject ("Cube");
		cube.transform.position = new Vector3 (5, 10, 5);
		cube.AddComponent<AutoMove> ();
	}

	static T Menu<T> (string name, bool toasts) where T : MonoBehaviour {
		GameObject go = new GameObject (name);
		T script = go.AddComponent<T> ();
		if (toasts) {
			go.AddComponent<ToastMessageShower> ();
		}
		return script;
	}

	public static void BuildGameScene () {
		GameObject cameraObject = new GameObject ("Main Camera");
		cameraObject.transform.position = new Vector3 (10, 7, 10);
		cameraObject.transform.rotation = Quaternion.Euler (35.2644f, 225, 0);
		Camera camera = cameraObject.AddComponent<Camera> ();
		CameraManager cameraManager = Placeholders (cameraObject.AddComponent<CameraManager> ());

		// The level first, so that its walls stand when the player first reads its moves.
		GameObject level = new GameObject ("Level");
		LevelLoader loader = level.AddComponent<LevelLoader> ();

		GameObject playerObject = Block ("Player", "player", 0.5f, false);
		playerObject.AddComponent<Rigidbody> ();
		playerObject.AddComponent<AudioSource> ();
		Player player = Placeholders (playerObject.AddComponent<Player> ());
		Placeholders (playerObject.AddComponent<Tutorial> ());
		Placeholders (playerObject.AddComponent<Sound> ());
		player.distanceMeasurer1 = new GameObject ("DistanceMeasurer1");
		player.distanceMeasurer2 = new GameObject ("DistanceMeasurer2");
		player.distanceMeasurer2.transform.position = new Vector3 (1, 0, 0);
		cameraManager.player = player;

		GameObject ui = new GameObject ("GameUIManager");
		GameUIManager manager = Placeholders (ui.AddComponent<GameUIManager> ());
		manager.level = level;
		manager.player = player;
		manager.maincamera = cameraObject;
		manager.background = new GameObject ("Background");
		manager.background.AddComponent<Renderer> ();
		manager.backgroundImages = new Texture[8];
		for (int i = 0; i < manager.backgroundImages.Length; i++) {
			manager.backgroundImages [i] = Named<Texture> ("background" + i);
		}
		player.gameUIManager = ui;

		loader.player = player;
		loader.mainCamera = camera;
		loader.levelData = new TextAsset[LevelLoader.TOTAL_WORLDS];
		for (int i = 0; i < loader.levelData.Length; i++) {
			string file = Path.Combine (AppContext.BaseDirectory, "levels", "world" + (i + 1) + ".txt");
			loader.levelData [i] = new TextAsset (File.ReadAllText (file)) { name = "world" + (i + 1) };
		}
		MakePrefabs (loader);
	}

	static void MakePrefabs (LevelLoader loader) {
		GameObject winParticle = Particle ("WinParticle");
		GameObject destroyParticle = Particle ("DestroyParticle");

		GameObject wall = Block ("Wall", "wall", 0.5f, false);
		Paint (wall, "wall");
		wall.AddComponent<MeshFilter> ().mesh = new Mesh { name = "Cube", vertices = new Vector3[24] };
		wall.AddComponent<CubeTexture> ();
		loader.wallPrefab = Engine.MakePrefab (wall);

		GameObject diamond = Block ("Diamond", "diamond", 0.25f, true);
		diamond.AddComponent<Diamond> ();
		loader.diamondPrefab = Engine.MakePrefab (diamond);

		GameObject destination = Block ("Destination", "destination", 0.5f, true);
		Paint (destination, "lightOff");
		Placeholders (destination.AddComponent<Destination> ()).winParticle = winParticle;
		destination.AddComponent<ToastMessageShower> ();
		loader.destinationPrefab = Engine.MakePrefab (destination);

		GameObject fragile = Block ("Fragile", "fragile", 0.5f, true);
		Paint (fragile, "fragile");
		fragile.AddComponent<Fragile> ().destroyParticle = destroyParticle;
		loader.fragilePrefab = Engine.MakePrefab (fragile);

		loader.platformPrefab = Engine.MakePrefab (Platform<Platform> ("Platform", "platform", null));
		loader.onewayPlatformPrefab = Engine.MakePrefab (Platform<OnewayPlatform> ("OnewayPlatform", "onewayplatform", null));
		loader.fragilePlatformPrefab = Engine.MakePrefab (Platform<Platform> ("FragilePlatform", "fragileplatform", destroyParticle));

		GameObject teleporter = Block ("Teleporter", "teleporter", 0.5f, true);
		teleporter.AddComponent<Rigidbody> ();
		Teleporter teleporterScript = teleporter.AddComponent<Teleporter> ();
		teleporterScript.distanceMeasurer1 = Measurer (teleporter, 0);
		teleporterScript.distanceMeasurer2 = Measurer (teleporter, 1);
		Engine.MakePrefab (teleporter);
		loader.teleporterPrefab = teleporterScript;

		GameObject selfTeleporter = Block ("SelfTeleporter", "selfteleporter", 0.5f, true);
		selfTeleporter.AddComponent<Rigidbody> ();
		SelfTeleporter selfTeleporterScript = selfTeleporter.AddComponent<SelfTeleporter> ();
		selfTeleporterScript.distanceMeasurer1 = Measurer (selfTeleporter, 0);
		selfTeleporterScript.distanceMeasurer2 = Measurer (selfTeleporter, 1);
		loader.selfTeleporterPrefab = Engine.MakePrefab (selfTeleporter);

		GameObject powerButton = Block ("PowerButton", "powerbutton", 0.5f, true);
		Paint (powerButton, "lightOff");
		Placeholders (powerButton.AddComponent<PowerButton> ());
		loader.powerButtonPrefab = Engine.MakePrefab (powerButton);

		GameObject obstacle = new GameObject ("Obstacle");
		obstacle.tag = "obstacle";
		loader.obstaclePrefab = obstacle.AddComponent<Obstacle> ();
		Engine.MakePrefab (obstacle);

		GameObject obstacleBlock = Block ("ObstacleBlock", "Untagged", 0.5f, false);
		Paint (obstacleBlock, "obstacleBlock");
		loader.obstacleBlockPrefab = Engine.MakePrefab (obstacleBlock);

		Engine.MakePrefab (winParticle);
		Engine.MakePrefab (destroyParticle);
	}

	// A platform: the moving block (child 0) and its two end points (children 1 and 2).
	static GameObject Platform<T> (string name, string tag, GameObject destroyParticle) where T : MonoBehaviour {
		GameObject root = new GameObject (name);
		root.tag = tag;
		GameObject block = Block ("Block", "Untagged", 0.5f, true);
		block.transform.parent = root.transform;
		block.AddComponent<Rigidbody> ();
		Paint (block, "lightOff");
		T script = Placeholders (block.AddComponent<T> ());
		if (destroyParticle != null) {
			block.AddComponent<Fragile> ().destroyParticle = destroyParticle;
		}
		GameObject point1 = new GameObject ("Point1");
		GameObject point2 = new GameObject ("Point2");
		point1.transform.parent = root.transform;
		point2.transform.parent = root.transform;
		typeof (T).GetField ("point1").SetValue (script, point1);
		typeof (T).GetField ("point2").SetValue (script, point2);
		return root;
	}

	static GameObject Block (string name, string tag, float radius, bool trigger) {
		GameObject go = new GameObject (name);
		go.tag = tag;
		Collider collider = go.AddComponent<Collider> ();
		collider.radius = radius;
		collider.isTrigger = trigger;
		return go;
	}

	static GameObject Measurer (GameObject parent, float x) {
		GameObject measurer = new GameObject ("DistanceMeasurer" + (x + 1));
		measurer.transform.position = new Vector3 (x, 0, 0);
		measurer.transform.parent = parent.transform;
		return measurer;
	}

	static GameObject Particle (string name) {
		GameObject particle = new GameObject (name);
		particle.AddComponent<Destroy> ();
		return particle;
	}

	static void Paint (GameObject go, string texture) {
		go.AddComponent<Renderer> ().sharedMaterial.mainTexture = Named<Texture> (texture);
	}

	static T Named<T> (string name) where T : UnityEngine.Object, new () {
		return new T { name = name };
	}

	// Gives each skin, texture and clip field a blank placeholder named after the field.
	static T Placeholders<T> (T script) where T : Component {
		foreach (FieldInfo f in script.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)) {
			string name = f.Name.EndsWith ("Skin") ? f.Name.Substring (0, f.Name.Length - 4) : f.Name;
			if (f.FieldType == typeof (GUISkin)) {
				f.SetValue (script, Named<GUISkin> (name));
			} else if (f.FieldType == typeof (Texture)) {
				f.SetValue (script, Named<Texture> (name));
			} else if (f.FieldType == typeof (AudioClip)) {
				f.SetValue (script, Named<AudioClip> (name));
			}
		}
		return script;
	}
}
