/*
 * Settings screen that sizes a heading, three stacked toggle buttons and a back button from screen
 * fractions in Start, then draws and handles them in OnGUI. The toggles flip the saved PlayerPrefs
 * keys "musicvolume", "soundvolume" and "tutorial" between on (1) and off (0), and Sound and
 * Tutorial read those same keys. The music toggle also starts or stops playback through the object
 * named "Music". Escape or the back button loads the "WorldSelect" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Setting : MonoBehaviour {

	private float settingHeadingWidthFactor=0.7f;
	private float settingHeadingHeightFactor=0.05f;

	private float buttonWidthFactor=0.7f;
	private float buttonHeightFactor=0.08f;
	private float buttonMarginVerticleFactor=0.4f;

	private float backButtonSizeFactor=0.1f;
	private float backButtonMarginLeftFactor=0.05f;

	private float musicVolume=1.0f;
	private float soundVolume=1.0f;
	private int tutorial=1;
	private int NO_OF_BUTTONS=3;

	public GUISkin settingHeadingSkin;
	public GUISkin buttonSkin;
	public GUISkin buttonEnableSkin;
	public GUISkin backButtonSkin;


	private float settingHeadingWidth;
	private float settingHeadingHeight;
	private Rect settingHeadingRect;
	private float buttonWidth;
	private float buttonHeight;
	private float buttonMarginVerticle;
	private float buttonStartVerticle;
	private float buttonStartHorizontal;
	private float backButtonWidth;
	private float backButtonHeight;
	private Rect backRect;

	// Use this for initialization
	void Start () {
		
		// Buttons are 70% of screen width and centred horizontally.
		buttonWidth= Screen.width*buttonWidthFactor;
		buttonHeight=Screen.height*buttonHeightFactor;
		buttonStartHorizontal=(Screen.width-buttonWidth)/2;
		buttonMarginVerticle=buttonHeight * buttonMarginVerticleFactor;
		// Centres the whole block of three buttons and two gaps vertically. For a 1000-pixel
		// height: button 80, gap 32, block 3*80+2*32=304, start (1000-304)/2=348. Button i's top
		// is start + i*(height+gap).
		buttonStartVerticle=(Screen.height - (NO_OF_BUTTONS * buttonHeight)-((NO_OF_BUTTONS-1)*buttonMarginVerticle))/2;

		settingHeadingWidth = Screen.width * settingHeadingWidthFactor;
		settingHeadingHeight = Screen.height * settingHeadingHeightFactor;
		// The heading's top offset reuses the height factor, so it sits one heading height below
		// the top edge.
		settingHeadingRect = new Rect ((Screen.width-settingHeadingWidth)/2, (Screen.height*settingHeadingHeightFactor),settingHeadingWidth, settingHeadingHeight);

		backButtonWidth = Screen.width * backButtonSizeFactor;
		// The back button is square, with both sides taken from the screen width.
		backButtonHeight = backButtonWidth;
		// Both offsets use the left-margin factor, x scaled by width and y by height.
		backRect = new Rect (Screen.width * backButtonMarginLeftFactor, Screen.height* backButtonMarginLeftFactor, backButtonWidth,backButtonHeight);
		// A missing key defaults to 1, meaning on.
		musicVolume = PlayerPrefs.GetFloat ("musicvolume", 1.0f);
		soundVolume = PlayerPrefs.GetFloat ("soundvolume", 1.0f);
		tutorial = PlayerPrefs.GetInt ("tutorial", 1);
	}
	
	// Update is called once per frame
	void Update () {
		// Escape behaves like the back button.
		if (Input.GetKeyDown (KeyCode.Escape)) {
		
			SceneManager.LoadScene ("WorldSelect");
		}
	}


	void OnGUI(){

		GUI.skin = settingHeadingSkin;
		GUI.Label (settingHeadingRect, "Setting");	



		// The enabled skin marks a setting that is on. Only the values 1 and 0 are ever stored
		// here.
		if (musicVolume == 1.0f) {
			GUI.skin = buttonEnableSkin;
		} else {
			GUI.skin = buttonSkin;
		}
		if (GUI.Button(new Rect (buttonStartHorizontal, buttonStartVerticle+(0*buttonHeight)+(0*buttonMarginVerticle),buttonWidth,buttonHeight),"Music : " +(musicVolume==1.0f ? "ON":"OFF"))){
			if (musicVolume == 1.0f) {
				musicVolume = 0.0f;
				PlayerPrefs.SetFloat ("musicvolume", 0.0f);
				// Needs a scene object named "Music" carrying a Music component; GameObject.Find
				// returns null without one.
				GameObject music = GameObject.Find ("Music");
				music.GetComponent<Music> ().stopMusic ();
			} else {
				musicVolume = 1.0f;
				PlayerPrefs.SetFloat ("musicvolume", 1.0f);
				GameObject music = GameObject.Find ("Music");
				music.GetComponent<Music> ().playMenuMusic ();
			}
		}
		if (soundVolume == 1.0f) {
			GUI.skin = buttonEnableSkin;
		} else {
			GUI.skin = buttonSkin;
		}
		if (GUI.Button(new Rect (buttonStartHorizontal, buttonStartVerticle+(1*buttonHeight)+(1*buttonMarginVerticle),buttonWidth,buttonHeight),"Sound : "+ (soundVolume==1.0f ? "ON":"OFF"))){
			if (soundVolume == 1.0f) {
				soundVolume = 0.0f;
				// Only the preference changes. Sound reads it on every play, so the change applies
				// to the next effect.
				PlayerPrefs.SetFloat ("soundvolume", 0.0f);
			
			} else {
				soundVolume = 1.0f;
				PlayerPrefs.SetFloat ("soundvolume", 1.0f);
			}

		}

		if (tutorial == 1) {
			GUI.skin = buttonEnableSkin;
		} else {
			GUI.skin = buttonSkin;
		}
		if (GUI.Button(new Rect (buttonStartHorizontal, buttonStartVerticle+(2*buttonHeight)+(2*buttonMarginVerticle),buttonWidth,buttonHeight),"Tutorial : "+ ((tutorial==1) ? "ON":"OFF"))){
			
			if (tutorial == 1) {
				tutorial = 0;
				// Tutorial reads this key in its own Start, so it takes effect the next time that
				// component starts.
				PlayerPrefs.SetInt ("tutorial", 0);
			
			} else {
				tutorial =  1;
				PlayerPrefs.SetInt ("tutorial", 1);
			}
		}



		GUI.skin = backButtonSkin;
		if (GUI.Button (backRect, string.Empty)) {
			SceneManager.LoadScene ("WorldSelect");
		}
	}
}
