/*
 * Runs the in-level HUD: the level title, the back, restart and skip buttons, and Next and Main
 * Menu once the level is completed. Start lays out rectangles from the screen size, picks the
 * background for the stored world and asks the LevelLoader whether to offer skip. Restart, and
 * Next outside world 1, show an ad through the object named Ad and then act 0.2 s later in a
 * coroutine. Skip requests a rewarded video, and AdManager calls back into unlockNextLevel.
 * Progress lives in PlayerPrefs: lastUnlockedLevel holds a global level number, and
 * isCompleted_w{world}l{level} keys flag finished levels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class GameUIManager : MonoBehaviour {

    public GameObject level;
    public Player player;
    public GameObject maincamera;
    public GameObject background;
    public Texture[] backgroundImages;

    public GUISkin nextButtonSkin;
    public GUISkin restartButtonSkin;
    public GUISkin skipButtonSkin;
    public GUISkin backButtonSkin;

    private float nextButtonWidth;
    private float nextButtonHeight;
    private float backButtonWidth;
    private float backButtonHeight;
    private Rect nextRect;
    private Rect mainmenuRect;
    private Rect backRect;
    private Rect restartRect;
    private Rect skipRect;
    private Rect levelNameRect;
    private bool isLevelCompleted = false;
    /// <summary>
    /// This is public because AdManager sets it from its ad result callback.
    /// </summary>
    public bool isTimeToShowSkipButton = false;

    private float backButtonSizeFactor = 0.1f;
    private float backButtonMarginLeftFactor = 0.05f;
    private float nextButtonMarginFromTopFactor = 0.7f;
    private float nextButtonWidthFactor = 0.7f;
    private float nextButtonHeightFactor = 0.05f;

    // Use this for initialization
    void Start () {
        nextButtonWidth = Screen.width * nextButtonWidthFactor;
        nextButtonHeight = Screen.height * nextButtonHeightFactor;

        // On a 1000x2000 screen, Next is 700x100 at x=150, y=1400. Main Menu sits below it after a
        // gap of 5% of the width (50 px), at y=1550.
        nextRect = new Rect((Screen.width - nextButtonWidth) / 2, Screen.height * nextButtonMarginFromTopFactor, nextButtonWidth, nextButtonHeight);
        mainmenuRect = new Rect((Screen.width - nextButtonWidth) / 2, (Screen.height * nextButtonMarginFromTopFactor) + nextButtonHeight + (Screen.width * backButtonMarginLeftFactor), nextButtonWidth, nextButtonHeight);
        backButtonWidth = Screen.width * backButtonSizeFactor;
        backButtonHeight = backButtonWidth;
        levelNameRect = new Rect((Screen.width - nextButtonWidth) / 2, Screen.height * backButtonMarginLeftFactor, nextButtonWidth, nextButtonHeight);
        backRect = new Rect(Screen.width*backButtonMarginLeftFactor, Screen.height*backButtonMarginLeftFactor, backButtonWidth, backButtonHeight);
        restartRect = new Rect(Screen.width - (Screen.width * backButtonMarginLeftFactor) -backButtonWidth, Screen.height * backButtonMarginLeftFactor, backButtonWidth, backButtonHeight);
        // Skip is 1.5 times the back-button size and right-aligned under restart. On a 1000x2000
        // screen it is 150x150 at x=1000-50-150=800, y=200+100=300.
        skipRect = new Rect(Screen.width - (Screen.width * backButtonMarginLeftFactor) - (backButtonWidth*1.5f) , (2 * Screen.height * backButtonMarginLeftFactor) + backButtonHeight, backButtonWidth*1.5f, backButtonHeight*1.5f);

        int world = PlayerPrefs.GetInt("world", 1);
        // World 0, negative values and values past the end of the array fall back to image 0. For
        // example, world 2 with three images uses backgroundImages[2].
        if (world > 0 && world < backgroundImages.Length)
        {
            background.GetComponent<Renderer>().material.mainTexture = backgroundImages[world];
        }
        else
        {
            background.GetComponent<Renderer>().material.mainTexture = backgroundImages[0];
        }


        isTimeToShowSkipButton = level.GetComponent<LevelLoader>().isTimeToShowSkipButton();
    }
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("LevelSelect");
        }
	}

    private void OnGUI()
    {
        GUI.skin = nextButtonSkin;
        string levelName = "Level "+level.GetComponent<LevelLoader>().getCurrentLevelNo().ToString();
        GUI.Label(levelNameRect, levelName);
        GUI.skin = backButtonSkin;
        if (GUI.Button(backRect, string.Empty))
        {
            SceneManager.LoadScene("LevelSelect");
        }

        GUI.skin = restartButtonSkin;
        if (GUI.Button(restartRect, string.Empty))
        {
            GameObject go = GameObject.Find("Ad");

            go.GetComponent<AdManager>().ShowUnityVideo();
            // The restart waits 0.2 s in the coroutine, which then recomputes the skip flag for
            // the restarted level.
            StartCoroutine(restartLevelAfterSomeTime());
                                   
        }

        if (isTimeToShowSkipButton)
        {
            GUI.skin = skipButtonSkin;
            if (GUI.Button(skipRect, string.Empty))
            {
                GameObject go = GameObject.Find("Ad");

                go.GetComponent<AdManager>().ShowUnityRewardedVideo(this, level);
            }
        }
        

        if (isLevelCompleted)
        {
            GUI.skin = nextButtonSkin;
            if (level.GetComponent<LevelLoader>().isNextLevelAvailable())
            {
                if (GUI.Button(nextRect, "Next"))
                {
                    // World 1 advances at once without an ad. Other worlds show an ad and load the
                    // next level after the delay.
                    if (PlayerPrefs.GetInt("world", 1) != 1)
                    {
                        GameObject go = GameObject.Find("Ad");

                        go.GetComponent<AdManager>().ShowUnityVideo();
                        StartCoroutine(loadNextLevelAfterSomeTime());
                    }
                    else
                    {

                        level.GetComponent<LevelLoader>().loadNextLevel();
                        isTimeToShowSkipButton = false;
                    }


                }
            }


            if (GUI.Button(mainmenuRect, "Main Menu"))
            {
                SceneManager.LoadScene("WorldSelect");
            }
        }
    }

    IEnumerator loadNextLevelAfterSomeTime()
    {
        yield return new WaitForSeconds(.2f);
        level.GetComponent<LevelLoader>().loadNextLevel();
        isTimeToShowSkipButton = false;
    }

    IEnumerator restartLevelAfterSomeTime()
    {
        yield return new WaitForSeconds(.2f);
        level.GetComponent<LevelLoader>().restartLevel();
        isTimeToShowSkipButton = level.GetComponent<LevelLoader>().isTimeToShowSkipButton();
    }

    /// <summary>
    /// Passing true records the level once in PlayerPrefs and hides the skip button. Passing false
    /// only clears the completed state.
    /// </summary>
    public void setLevelCompleted(bool isCompleted)
    {
        isLevelCompleted = isCompleted;
        if (isLevelCompleted)
        {
            setCurrentLevelCompleted();
            isTimeToShowSkipButton = false;
        }
    }

    public void unlockNextLevel()
    {
        int lastUnlockedLevel = PlayerPrefs.GetInt("lastUnlockedLevel", 0);
        // This converts the world and current level into a global number. For example, if
        // TOTAL_LEVELS_IN_WORLD were 10, world 2 level 3 would give 13.
        int nextLevel = (PlayerPrefs.GetInt("world", 1) - 1) * LevelLoader.TOTAL_LEVELS_IN_WORLD + level.GetComponent<LevelLoader>().getCurrentLevelNo();
        // The stored value only ever rises and is capped at 69, so replaying an earlier level
        // never lowers it.
        if(lastUnlockedLevel < nextLevel && nextLevel <= 69)
        {
            PlayerPrefs.SetInt("lastUnlockedLevel", nextLevel);
        }
    }

    private void setCurrentLevelCompleted()
    {
        // Only the first completion of a level writes its flag and unlocks the next one.
        if (isCurrentLevelStillNotCompleted())
        {
            int world = PlayerPrefs.GetInt("world", 1);
            int currentLevel = level.GetComponent<LevelLoader>().getCurrentLevelNo();
            PlayerPrefs.SetInt("isCompleted_w" + world.ToString() + "l" + currentLevel.ToString(), 1);
            unlockNextLevel();
        }

    }

    private bool isCurrentLevelStillNotCompleted()
    {
        int world = PlayerPrefs.GetInt("world", 1);
        int currentLevel = level.GetComponent<LevelLoader>().getCurrentLevelNo();
        // A missing key reads as 0, so a level that was never finished counts as not completed.
        if (PlayerPrefs.GetInt("isCompleted_w" + world.ToString() + "l" + currentLevel.ToString(), 0) == 1)
        {
            return false;
        }
        return true;
    }


}
