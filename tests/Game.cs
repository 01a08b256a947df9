using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Drives the example's host as a player would: typed commands, the joystick, the screen.
public class Game {
	public readonly Host host;

	static readonly Dictionary<string, string> joystick = new Dictionary<string, string> {
		{ "y+1", "tap 540 1404" }, { "x-1", "tap 670 1479" }, { "z+1", "tap 670 1629" },
		{ "y-1", "tap 540 1704" }, { "x+1", "tap 410 1629" }, { "z-1", "tap 410 1479" }
	};

	// Tutorials off, unless a test turns them on.
	public Game (string prefsFile = null) {
		host = new Host (prefsFile);
		PlayerPrefs.SetInt ("tutorial", 0);
	}

	public string Do (params string[] commands) {
		string output = "";
		foreach (string command in commands) {
			output += host.Run (command);
		}
		return output;
	}

	// Joystick moves such as "x+1 x+1 y+1", each given time to end.
	public string Move (string moves, float wait = 0.3f) {
		string output = "";
		foreach (string move in moves.Split (' ')) {
			output += Do (joystick [move], "wait " + wait);
		}
		return output;
	}

	// Opens a level of the shipped data, as LevelSelect does.
	public string Play (int world, int level) {
		PlayerPrefs.SetInt ("world", world);
		PlayerPrefs.SetInt ("currentLevel", level);
		SceneManager.LoadScene ("GameScene");
		return Do ("wait 0.1");
	}

	// Opens the game scene with a level of its own (world 1, level 1).
	public void PlayLevel (string json) {
		Engine.RegisterScene ("Custom", () => {
			Scenes.BuildGameScene ();
			Find<LevelLoader> ("Level").levelData [0] = new TextAsset (json);
		});
		PlayerPrefs.SetInt ("world", 1);
		PlayerPrefs.SetInt ("currentLevel", 1);
		SceneManager.LoadScene ("Custom");
		Do ("wait 0.1");
	}

	public static T Find<T> (string name) {
		return GameObject.Find (name).GetComponent<T> ();
	}

	public static Vector3 Cube {
		get { return GameObject.Find ("Player").transform.position; }
		set { GameObject.Find ("Player").transform.position = value; }
	}

	public static string Screen {
		get { return string.Join ("\n", Engine.Drawn); }
	}

	public static int Count (string tag) {
		return Engine.SceneObjects ().FindAll (go => go.tag == tag).Count;
	}

	public static GameObject Tagged (string tag) {
		return Engine.SceneObjects ().Find (go => go.tag == tag);
	}
}
