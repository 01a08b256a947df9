using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// The rules the jobs rest on: moves, the camera's joystick, unlocking, ads, music.
public class RuleTests {

	static string Cell (int x, int y, int z) {
		return "{\"x\":" + x + ",\"y\":" + y + ",\"z\":" + z + "}";
	}

	static string LevelJson (string player, string walls, string more = "") {
		return "{\"playerPosition\":" + player + ",\"destinationPosition\":" + Cell (7, 7, 7) + ",\"walls\":[" + walls + "]" + more + "}";
	}

	[Fact]
	public void TheCubeMovesOnlyAlongAWallIntoAnEmptyCell () {
		Game game = new Game ();
		game.PlayLevel (LevelJson (Cell (1, 1, 0), Cell (0, 0, 0) + "," + Cell (1, 0, 0) + "," + Cell (2, 0, 0) + "," + Cell (3, 0, 0) + "," + Cell (4, 1, 0)));
		Assert.Equal (2, Engine.Drawn.FindAll (r => r.texture == "buttonNormal").Count);
		game.Move ("z+1");
		Assert.True (Game.Cube == new Vector3 (1, 1, 0));
		game.Do ("tap 540 1000", "wait 0.3");
		Assert.True (Game.Cube == new Vector3 (1, 1, 0));
		// Holding an arrow keeps rolling, up to the wall.
		game.Do ("hold 410 1629 2", "wait 0.3");
		Assert.True (Game.Cube == new Vector3 (3, 1, 0));
		game.Move ("x+1");
		Assert.True (Game.Cube == new Vector3 (3, 1, 0));
	}

	[Fact]
	public void EachCameraPositionRemapsTheJoystick () {
		Game game = new Game ();
		List<string> floor = new List<string> ();
		for (int i = 0; i < 25; i++) {
			floor.Add (Cell (i / 5, 0, i % 5));
		}
		game.PlayLevel (LevelJson (Cell (2, 1, 2), string.Join (",", floor)));
		Vector3[] expected = { new Vector3 (2, 1, 1), new Vector3 (3, 1, 1), new Vector3 (3, 1, 2), new Vector3 (2, 1, 2) };
		foreach (Vector3 cell in expected) {
			game.Do ("key .", "wait 1.1");
			game.Move ("x-1");
			Assert.True (Game.Cube == cell);
		}
	}

	[Fact]
	public void TeleportersKeepTheCubeWhenTheirExitIsWalled () {
		Game game = new Game ();
		game.PlayLevel (LevelJson (Cell (0, 1, 0), Cell (0, 0, 0) + "," + Cell (5, 1, 0),
			",\"teleporters1\":[" + Cell (1, 0, 0) + "],\"teleporters2\":[" + Cell (5, 0, 0) + "]"));
		game.Move ("x+1", 2f);
		Assert.True (Game.Cube == new Vector3 (1, 1, 0));
	}

	[Fact]
	public void LevelsOpenOnlyUpToTheLastUnlockedOne () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("lastUnlockedLevel", 12);
		game.Play (2, 3);
		LevelLoader loader = Game.Find<LevelLoader> ("Level");
		Assert.False (loader.isNextLevelAvailable ());
		game.Do ("key n");
		Assert.Contains ("\"Level 3\"", Game.Screen);
		game.Do ("key p");
		Assert.Contains ("\"Level 2\"", Game.Screen);
		Assert.True (loader.isNextLevelAvailable ());

		game.Play (2, 1);
		Assert.Contains ("This is first level.", game.Do ("key p"));
		Assert.Contains ("\"Level 1\"", Game.Screen);

		PlayerPrefs.SetInt ("lastUnlockedLevel", 69);
		game.Play (2, 10);
		Assert.False (Game.Find<LevelLoader> ("Level").isNextLevelAvailable ());
		game.Do ("key n");
		Assert.Equal ("WorldSelect", Engine.SceneName);
	}

	[Fact]
	public void AFinishedLevelUnlocksOnlyOnceAndNeverPastTheLast () {
		Game game = new Game ();
		game.Play (1, 1);
		game.Move ("x+1 x+1 x+1");
		game.Play (1, 1);
		Assert.Contains ("Level Completed", game.Move ("x+1 x+1 x+1"));
		Assert.Equal (1, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));

		PlayerPrefs.SetInt ("lastUnlockedLevel", 69);
		game.Play (1, 2);
		game.Move ("x+1 x+1 z+1 z+1 z+1");
		Assert.Equal (1, PlayerPrefs.GetInt ("isCompleted_w1l2", 0));
		Assert.Equal (69, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));
	}

	[Fact]
	public void OnlyAFinishedRewardedVideoSkipsTheLevel () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("lastUnlockedLevel", 1);
		game.Play (1, 2);
		game.Do ("tap 972 150", "wait 0.3", "tap 972 150", "wait 0.3");

		Advertisement.result = ShowResult.Skipped;
		Assert.Contains ("[warning] Video was skipped", game.Do ("tap 945 381"));
		Advertisement.result = ShowResult.Failed;
		Assert.Contains ("[toast] Ad not available.", game.Do ("tap 945 381"));
		Assert.Contains ("\"Level 2\"", Game.Screen);
		Assert.Contains ("[skipButton]", Game.Screen);
		Assert.Equal (1, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));

		Advertisement.result = ShowResult.Finished;
		game.Do ("tap 945 381", "tap 972 150", "wait 0.3");
		Assert.Contains ("\"Level 3\"", Game.Screen);
		Assert.Equal (2, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));
	}

	[Fact]
	public void ASecondMusicGivesWayToTheFirst () {
		Game game = new Game ();
		game.Play (1, 1);
		SceneManager.LoadScene ("Splash");
		game.Do ("wait 0.1");
		Assert.Single (Engine.SceneObjects ().FindAll (go => go.name == "Music"));
		Assert.Equal ("menuMusic", GameObject.Find ("Music").GetComponent<AudioSource> ().clip.name);
	}
}
