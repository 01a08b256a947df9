/*
 * Shows the about screen: the game title, a description, a credit line, Rate and Share buttons and
 * a back button. Start sizes everything from the screen. The title takes 60% of the width at a
 * quarter of the height. The rows below share one width and height, with gaps of 40% of a row
 * height. Rate opens the store page, Share passes text to ToastMessageShower, and back or Escape
 * loads WorldSelect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Info : MonoBehaviour {
    public GUISkin gameNameSkin;
    public GUISkin buttonSkin;
    public GUISkin mediumTextSkin;
    public GUISkin backButtonSkin;

    private float gameNameWidth;
    private float gameNameHeight;

    private Rect gameNameRect;
    private float gameNameMarginFromTopFactor = 0.25f;
    private float gameNameWidthFactor = 0.6f;
    private float gameNameHeightToWidthRatio = 0.2f;

    private float buttonWidth;
    private float buttonHeight;
    private float buttonMarginVerticle;
    private float buttonStartVerticle;
    private float buttonStartHorizontal;
    private float buttonWidthFactor = 0.7f;
    private float buttonHeightFactor = 0.08f;
    private float buttonMarginVerticleFactor = 0.4f;

    private float backButtonWidth;
    private float backButtonHeight;
    private Rect backRect;
    private float backButtonSizeFactor = 0.1f;
    private float backButtonMarginLeftFactor = 0.05f;



    // Use this for initialization
    void Start () {
        gameNameWidth = Screen.width * gameNameWidthFactor;
        // The title height is 20% of its width, so on a 1000-wide screen the title is 600x120.
        gameNameHeight = gameNameWidth * gameNameHeightToWidthRatio;

        gameNameRect = new Rect((Screen.width - gameNameWidth) / 2, Screen.height * gameNameMarginFromTopFactor, gameNameWidth, gameNameHeight);


        buttonWidth = Screen.width * buttonWidthFactor;
        buttonHeight = Screen.height * buttonHeightFactor;
        buttonStartHorizontal = (Screen.width - buttonWidth) / 2;
        buttonMarginVerticle = buttonHeight * buttonMarginVerticleFactor;
        // The first row starts just below the title. On a 1000x2000 screen, rows are 700x160 with
        // 64 px gaps, starting at y=500+120+64=684.
        buttonStartVerticle = (Screen.height * gameNameMarginFromTopFactor) + gameNameHeight + buttonMarginVerticle;

        backButtonWidth = Screen.width * backButtonSizeFactor;
        backButtonHeight = backButtonWidth;
        // The back button is a square 10% of the width, with 5% margins from the top-left. On a
        // 1000x2000 screen it is 100x100 at (50,100).
        backRect = new Rect(Screen.width * backButtonMarginLeftFactor, Screen.height * backButtonMarginLeftFactor, backButtonWidth, backButtonHeight);
    }

    // Update is called once per frame
    void Update () {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            SceneManager.LoadScene("WorldSelect");
        }
    }

    private void OnGUI()
    {

        GUI.skin = gameNameSkin;
        GUI.Label(gameNameRect, "Sticky Cube");

        GUI.skin = mediumTextSkin;
        // Each row offset adds whole row heights and gaps. The description spans two row heights,
        // so the credit sits at start+2h+1g, Rate at +3h+2g and Share at +4h+3g.
        GUI.Label(new Rect(buttonStartHorizontal, buttonStartVerticle + (0 * buttonHeight) + (0 * buttonMarginVerticle), buttonWidth, buttonHeight * 2), "A journey of a Cube who can walk on any wall and ceiling and meeting with amazing things like Platform, Teleporter and many more.");
        GUI.skin = mediumTextSkin;
        GUI.Label(new Rect(buttonStartHorizontal, buttonStartVerticle + (2* buttonHeight) + (1 * buttonMarginVerticle), buttonWidth, buttonHeight), "Developed by : Northwind Studio");
        GUI.skin = buttonSkin;
        if(GUI.Button(new Rect(buttonStartHorizontal, buttonStartVerticle + (3 * buttonHeight) + (2 * buttonMarginVerticle), buttonWidth, buttonHeight), "Rate")){
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.stickycube");
        }
        
        if (GUI.Button(new Rect(buttonStartHorizontal, buttonStartVerticle + (4 * buttonHeight) + (3 * buttonMarginVerticle), buttonWidth, buttonHeight), "Share"))
        {
            GetComponent<ToastMessageShower>().shareMessage("Try Sticky Cube game!", "Try Sticky Cube game! A journey of a Cube who can walk on any wall and ceiling and meeting with amazing things like Platform, Teleporter and many more. \nLink: https://play.google.com/store/apps/details?id=com.example.stickycube");
        }
        GUI.skin = backButtonSkin;
        if (GUI.Button(backRect, string.Empty))
        {
            SceneManager.LoadScene("WorldSelect");
        }
    }
}
