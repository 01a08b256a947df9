using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using Xunit;

// One test for each job of the game, played through the example's host.
public class JobTests {

	[Fact]
	public void SplashShowsLoadingThenWorldSelect () {
		Game game = new Game ();
		string output = game.Do ("wait 0.5");
		Assert.Contains ("[audio] Music plays menuMusic (loop)", output);
		Assert.Contains ("\"Loading...  \"", Game.Screen);
		Assert.True (Advertisement.IsReady ("video"));
		game.Do ("wait 1.6");
		Assert.Equal ("WorldSelect", Engine.SceneName);

		new Game ().Do ("key escape");
		Assert.Equal ("WorldSelect", Engine.SceneName);
	}

	[Fact]
	public void WorldSelectBrowsesWorldsAndOpensScenes () {
		Game game = new Game ();
		game.Do ("key escape");
		Assert.Contains ("\"Beginner\"", Game.Screen);
		game.Do ("tap 972 1206", "wait 0.5");
		Assert.Contains ("\"Diamond\"", Game.Screen);
		Assert.Contains ("[lock]", Game.Screen);
		Assert.True (GameObject.Find ("Main Camera").transform.position == new Vector3 (4, 14, 16));
		Assert.Contains ("[toast] World is locked.", game.Do ("tap 540 1716"));
		game.Do ("swipe 300 1000 800 1000", "wait 0.5");
		Assert.Contains ("\"Beginner\"", Game.Screen);
		game.Do ("key .", "wait 0.5");
		Assert.Contains ("\"Diamond\"", Game.Screen);
		game.Do ("key ,", "wait 0.5", "tap 540 1000");
		Assert.Equal ("LevelSelect", Engine.SceneName);
		game.Do ("tap 108 150", "tap 108 1770");
		Assert.Equal ("Setting", Engine.SceneName);
		game.Do ("key escape", "tap 972 1770");
		Assert.Equal ("Info", Engine.SceneName);
		game.Do ("key escape", "key escape");
		Assert.True (Engine.QuitRequested);
	}

	[Fact]
	public void LevelSelectOpensUnlockedLevels () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("lastUnlockedLevel", 1);
		PlayerPrefs.SetInt ("isCompleted_w1l1", 1);
		game.Do ("key escape", "tap 540 1716");
		Assert.Contains ("[levelButtonCompleted] \"1\"", Game.Screen);
		Assert.Contains ("[levelButton] \"2\"", Game.Screen);
		Assert.Contains ("[levelButtonDisable] \"3\"", Game.Screen);
		Assert.Contains ("[toast] Level is locked.", game.Do ("tap 883 444"));
		game.Do ("tap 541 444");
		Assert.Equal ("GameScene", Engine.SceneName);
		Assert.Contains ("\"Level 2\"", Game.Screen);
	}

	[Fact]
	public void FinishingALevelSavesItAndOffersTheNext () {
		Game game = new Game ();
		game.Play (1, 1);
		Assert.Contains ("\"Level 1\"", Game.Screen);
		string output = game.Move ("x+1 x+1 x+1");
		Assert.Contains ("Level Completed", output);
		Assert.Contains ("[audio] Player plays levelComplete", output);
		Assert.Equal ("lightOn", Game.Tagged ("destination").GetComponent<Renderer> ().material.mainTexture.name);
		Assert.NotNull (GameObject.Find ("WinParticle(Clone)"));
		Assert.Equal (1, PlayerPrefs.GetInt ("isCompleted_w1l1", 0));
		Assert.Equal (1, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));
		Assert.Contains ("\"Main Menu\"", Game.Screen);
		game.Do ("tap 540 1392");
		Assert.Contains ("\"Level 2\"", Game.Screen);
		game.Do ("key p");
		Assert.Contains ("\"Level 1\"", Game.Screen);
		game.Do ("key n");
		Assert.Contains ("\"Level 2\"", Game.Screen);
		game.Do ("tap 108 150");
		Assert.Equal ("LevelSelect", Engine.SceneName);
	}

	[Fact]
	public void TheDestinationWaitsForAllDiamonds () {
		Game game = new Game ();
		game.Play (2, 1);
		string output = game.Move ("x+1 x+1 x+1 x+1");
		Assert.Contains ("[toast] Collect all diamonds first.", output);
		Assert.DoesNotContain ("Level Completed", output);
		output = game.Move ("x-1 x-1 z+1 z-1 x+1 x+1");
		Assert.Contains ("[audio] Player plays diamond", output);
		Assert.Contains ("Level Completed", output);
		Assert.Equal (0, Game.Count ("diamond"));
	}

	[Fact]
	public void FragileBlocksAndPlatformsBreakBehindTheCube () {
		Game game = new Game ();
		game.Play (1, 5);
		game.Move ("x+1");
		Assert.Equal (1, Game.Count ("fragile"));
		Assert.Contains ("[audio] Player plays fragile", game.Move ("x+1"));
		Assert.Equal (0, Game.Count ("fragile"));
		Assert.NotNull (GameObject.Find ("DestroyParticle(Clone)"));
		game.Move ("x-1");
		Assert.True (Game.Cube == new Vector3 (2, 1, 0));

		game.Play (3, 6);
		game.Move ("x+1", 2.5f);
		Assert.NotNull (GameObject.Find ("Block"));
		game.Move ("x+1");
		Assert.Null (GameObject.Find ("Block"));
	}

	[Fact]
	public void PlatformsCarryTheCubeBothWaysAndOneWayOnce () {
		Game game = new Game ();
		game.Play (3, 1);
		game.Move ("x+1", 2.5f);
		Assert.True (Game.Cube == new Vector3 (4, 1, 0));
		game.Move ("x+1");
		game.Move ("x-1", 2.5f);
		Assert.True (Game.Cube == new Vector3 (1, 1, 0));
		Assert.True (GameObject.Find ("Block").transform.position == new Vector3 (1, 0, 0));

		game.Play (4, 1);
		game.Move ("x+1", 2.5f);
		Assert.True (Game.Cube == new Vector3 (4, 1, 0));
		game.Move ("x+1");
		game.Move ("x-1", 2.5f);
		Assert.True (Game.Cube == new Vector3 (4, 1, 0));
	}

	[Fact]
	public void TeleportersMoveTheCube () {
		Game game = new Game ();
		game.Play (5, 1);
		string output = game.Move ("x+1 x+1", 2f);
		Assert.Contains ("[audio] Player plays teleporter", output);
		Assert.True (Game.Cube == new Vector3 (5, 1, 0));
		Assert.True (GameObject.Find ("Player").transform.localScale == new Vector3 (1, 1, 1));

		game.Play (6, 1);
		game.Move ("x+1 x+1", 2f);
		Assert.True (Game.Cube == new Vector3 (4, 1, 0));
	}

	[Fact]
	public void PowerButtonsOpenAndCloseObstacles () {
		Game game = new Game ();
		game.Play (7, 1);
		Assert.True (GameObject.Find ("ObstacleBlock(Clone)").transform.position == new Vector3 (3, 1, 0));
		game.Move ("x+1", 1f);
		Assert.True (GameObject.Find ("ObstacleBlock(Clone)").transform.position == new Vector3 (3, 2, 0));
		Assert.Equal ("lightOn", Game.Tagged ("powerbutton").GetComponent<Renderer> ().material.mainTexture.name);
		Assert.Contains ("Level Completed", game.Move ("x+1 x+1 x+1"));

		game.Play (7, 2);
		game.Do ("wait 0.6");
		Assert.True (GameObject.Find ("ObstacleBlock(Clone)").transform.position == new Vector3 (2, -1, 0));
		Assert.Contains ("CloseObstacle", game.Move ("x+1", 1f));
		Assert.Contains ("Level Completed", game.Move ("x+1 x+1 x+1"));
	}

	[Fact]
	public void RotatingTheCameraRemapsTheJoystick () {
		Game game = new Game ();
		game.Play (1, 1);
		Assert.Contains ("camera position 3", game.Do ("tap 108 1770", "wait 1.1"));
		Assert.True (GameObject.Find ("Main Camera").transform.position == new Vector3 (10, 7, -3));
		game.Move ("z+1");
		Assert.True (Game.Cube == new Vector3 (1, 1, 0));
	}

	[Fact]
	public void RestartsShowAdsAndThenTheSkipButton () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("lastUnlockedLevel", 1);
		game.Play (1, 2);
		Assert.Contains ("[ad] video", game.Do ("tap 972 150", "wait 0.3"));
		Assert.DoesNotContain ("[skipButton]", Game.Screen);
		game.Do ("tap 972 150", "wait 0.3");
		Assert.Contains ("[skipButton]", Game.Screen);
		string output = game.Do ("tap 945 381");
		Assert.Contains ("[toast] Showing Ad...", output);
		Assert.Contains ("[ad] rewardedVideo", output);
		Assert.Contains ("[toast] Next level Unlocked.", output);
		Assert.Contains ("\"Level 3\"", Game.Screen);
		Assert.Equal (2, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));

		// Finishing the skipped level unlocks nothing more; once finished, restarts offer no skip.
		game.Play (1, 2);
		game.Move ("x+1 x+1 z+1 z+1 z+1");
		Assert.Equal (2, PlayerPrefs.GetInt ("lastUnlockedLevel", 0));
		game.Do ("tap 972 150", "wait 0.3", "tap 972 150", "wait 0.3");
		Assert.DoesNotContain ("[skipButton]", Game.Screen);

		PlayerPrefs.SetInt ("lastUnlockedLevel", 11);
		game.Play (2, 2);
		game.Move ("x+1 x+1 x+1 z+1 z+1");
		Assert.Contains ("[ad] video", game.Do ("tap 540 1392", "wait 0.3"));
		Assert.Contains ("\"Level 3\"", Game.Screen);
	}

	[Fact]
	public void TutorialsShowOnTheirCellsUntilTurnedOff () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("tutorial", 1);
		game.Play (1, 1);
		Assert.Contains ("Roll onto the light block", Game.Screen);
		Assert.Contains ("\"Tap to continue\"", Game.Screen);
		Assert.DoesNotContain ("buttonNormal", Game.Screen);
		game.Do ("tap 540 900");
		Assert.DoesNotContain ("Roll onto the light block", Game.Screen);
		Assert.Contains ("buttonNormal", Game.Screen);

		SceneManager.LoadScene ("Setting");
		game.Do ("wait 0.1", "tap 540 1175");
		game.Play (1, 1);
		Assert.DoesNotContain ("Roll onto the light block", Game.Screen);
	}

	[Fact]
	public void SettingSwitchesMusicSoundAndTutorial () {
		Game game = new Game ();
		PlayerPrefs.SetInt ("tutorial", 1);
		SceneManager.LoadScene ("Setting");
		Assert.Contains ("[audio] Music stops menuMusic", game.Do ("wait 0.1", "tap 540 745"));
		Assert.Contains ("\"Music : OFF\"", Game.Screen);
		Assert.Equal (0f, PlayerPrefs.GetFloat ("musicvolume", 1));
		Assert.Contains ("[audio] Music plays menuMusic", game.Do ("tap 540 745"));
		game.Do ("tap 540 960", "tap 540 1175");
		Assert.Contains ("\"Sound : OFF\"", Game.Screen);
		Assert.Equal (0, PlayerPrefs.GetInt ("tutorial", 1));

		game.Play (1, 1);
		string output = game.Move ("x+1 x+1 x+1");
		Assert.Contains ("Level Completed", output);
		Assert.DoesNotContain ("[audio] Player", output);
	}

	[Fact]
	public void InfoRatesAndShares () {
		Game game = new Game ();
		SceneManager.LoadScene ("Info");
		Assert.Contains ("[url] https://play.google.com/store/apps/details?id=com.example.stickycube", game.Do ("wait 0.1", "tap 540 1332"));
		Assert.Contains ("[share] Try Sticky Cube game! | Try Sticky Cube game! A journey", game.Do ("tap 540 1547"));
	}

	[Fact]
	public void MusicFollowsTheScenes () {
		Game game = new Game ();
		game.Do ("key escape");
		Assert.Contains ("[audio] Music plays levelMusic (loop)", game.Play (1, 1));
		Assert.Contains ("[audio] Music plays menuMusic (loop)", game.Do ("tap 108 150"));
	}

	[Fact]
	public void ProgressSurvivesARestart () {
		string prefs = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		Game game = new Game (prefs);
		game.Play (1, 1);
		game.Move ("x+1 x+1 x+1");

		game = new Game (prefs);
		game.Do ("key escape", "tap 540 1716");
		Assert.Contains ("[levelButtonCompleted] \"1\"", Game.Screen);
		Assert.Contains ("[levelButton] \"2\"", Game.Screen);
		File.Delete (prefs);
	}

	[Fact]
	public void TheMenuCubeLoopsAndWallsGetTheirUVs () {
		Game game = new Game ();
		game.Do ("key escape");
		Transform cube = GameObject.Find ("Cube").transform;
		Vector3 start = new Vector3 (5, 10, 5);
		bool turned = false, back = false;
		for (int i = 0; i < 500 && !back; i++) {
			Engine.Frame ();
			turned |= cube.position == start + new Vector3 (-2, 2, -2);
			back = turned && cube.position == start;
		}
		Assert.True (back);

		game.Play (1, 1);
		Vector2[] uv = Game.Tagged ("wall").GetComponent<MeshFilter> ().mesh.uv;
		Assert.Equal (24, uv.Length);
		Assert.Equal (0.666f, uv [5].x);
		Assert.Equal (0.333f, uv [5].y);
	}

	[Fact]
	public void TheLevelEditorSavesModifiesAndDeletesLevels () {
		string folder = Path.Combine (Path.GetTempPath (), Path.GetRandomFileName ());
		string file = Path.Combine (folder, "Assets", "levels", "leveldata.txt");
		Directory.CreateDirectory (Path.GetDirectoryName (file));
		File.Copy (Path.Combine (System.AppContext.BaseDirectory, "levels", "leveldata.txt"), file);
		string before = Directory.GetCurrentDirectory ();
		Directory.SetCurrentDirectory (folder);
		try {
			Game game = new Game ();
			PlayerPrefs.SetInt ("lastUnlockedLevel", 1);
			Engine.RegisterScene ("Editor", () => {
				Scenes.BuildGameScene ();
				typeof (LevelLoader).GetField ("isEditMode", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
					.SetValue (Game.Find<LevelLoader> ("Level"), true);
			});
			SceneManager.LoadScene ("Editor");
			game.Do ("wait 0.1", "tap 972 150", "wait 0.3");
			game.Move ("x+1");
			game.Do ("key m");
			Level first = JsonUtility.FromJson<Level> (File.ReadAllText (file).Split ('@') [0]);
			Assert.True (first.playerPosition == new Vector3 (1, 1, 0));
			Assert.Single (first.tutorialTexts);
			game.Do ("key n", "key s");
			Assert.Equal (11, File.ReadAllText (file).Split ('@').Length);
			game.Do ("key q");
			Assert.Equal (10, File.ReadAllText (file).Split ('@').Length);
			Assert.Contains ("\"Level 1\"", Game.Screen);
		} finally {
			Directory.SetCurrentDirectory (before);
			Directory.Delete (folder, true);
		}
	}
}
