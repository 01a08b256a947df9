// The start: does the Unity player's part for Sticky Cube. It loads "Splash", then reads commands
// from standard input, one a line, runs frames on the engine stand-in and prints, after each, the
// scene's name, what was logged meanwhile and the screen (the GUI drawn in the last frame).
//   wait S | tap X Y | hold X Y S | swipe X1 Y1 X2 Y2 | key NAME | objects | quit      (GUI coordinates, top-left origin)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Host {
	const int settleFrames = 4;

	// prefsFile: where PlayerPrefs are kept (null: in memory only).
	public Host (string prefsFile) {
		Engine.Reset ();
		Engine.UsePrefs (prefsFile);
		Scenes.Register ();
		SceneManager.LoadScene ("Splash");
		Engine.Frame ();
	}

	public string Run (string line) {
		string[] words = line.Trim ().Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string command = words.Length > 0 ? words [0] : "";
		if (command == "wait") {
			Frames (FramesIn (words, 1));
		} else if (command == "tap") {
			Swipe (Number (words, 1), Number (words, 2), Number (words, 1), Number (words, 2), 1);
		} else if (command == "hold") {
			Swipe (Number (words, 1), Number (words, 2), Number (words, 1), Number (words, 2), FramesIn (words, 3));
		} else if (command == "swipe") {
			Swipe (Number (words, 1), Number (words, 2), Number (words, 3), Number (words, 4), 4);
		} else if (command == "key") {
			Input.PressKey (words [1]);
			Frames (1 + settleFrames);
		} else if (command == "objects") {
			return Objects ();
		} else if (command != "" && command != "quit") {
			return "unknown command: " + line + "\n";
		}
		return Report ();
	}

	// Press at the start, hold while moving to the end, release there.
	void Swipe (float x1, float y1, float x2, float y2, int steps) {
		Input.SetMouse (x1, UnityEngine.Screen.height - y1, true);
		Engine.Frame ();
		for (int i = 1; i <= steps; i++) {
			Input.SetMouse (x1 + (x2 - x1) * i / steps, UnityEngine.Screen.height - (y1 + (y2 - y1) * i / steps), true);
			Engine.Frame ();
		}
		Input.SetMouse (x2, UnityEngine.Screen.height - y2, false);
		Frames (1 + settleFrames);
	}

	void Frames (int count) {
		for (int i = 0; i < count && !Engine.QuitRequested; i++) {
			Engine.Frame ();
		}
	}

	static float Number (string[] words, int index) {
		return float.Parse (words [index], CultureInfo.InvariantCulture);
	}

	// The frames in a number of seconds.
	static int FramesIn (string[] words, int index) {
		return (int)Math.Round (Number (words, index) / Engine.FrameTime);
	}

	string Report () {
		StringBuilder text = new StringBuilder ();
		text.Append ("== " + Engine.SceneName + "\n");
		foreach (string line in Engine.Log) {
			text.Append ("  " + line + "\n");
		}
		Engine.Log.Clear ();
		text.Append ("-- screen\n");
		foreach (GUI.Record record in Engine.Drawn) {
			text.Append ("  " + record + "\n");
		}
		return text.ToString ();
	}

	static string Objects () {
		StringBuilder text = new StringBuilder ();
		foreach (GameObject go in Engine.SceneObjects ()) {
			Renderer renderer = go.GetComponent<Renderer> ();
			Texture texture = renderer == null ? null : renderer.material.mainTexture;
			text.Append ("  " + go.name + " [" + go.tag + "] " + go.transform.position + (texture == null ? "" : " " + texture.name) + "\n");
		}
		return text.ToString ();
	}
}

public static class Program {
	public static void Main (string[] args) {
		string prefs = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.UserProfile), ".stickycube", "prefs.txt");
		for (int i = 0; i + 1 < args.Length; i++) {
			if (args [i] == "--prefs") {
				prefs = args [i + 1];
			}
		}
		Host host = new Host (prefs);
		Console.Write (host.Run (""));
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine ()) != null && line.Trim () != "quit") {
			try {
				Console.Write (host.Run (line));
			} catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
				Console.Write ("bad arguments: " + line + "\n");
			}
		}
	}
}
