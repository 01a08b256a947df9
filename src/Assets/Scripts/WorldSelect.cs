/*
 * Runs the world selection menu, where the camera glides between seven world positions and IMGUI
 * buttons sit on top. Start restores the saved world from PlayerPrefs, snaps the camera to that
 * world and works out every button rectangle from the screen size. While the camera is travelling,
 * Update moves it closer each frame and OnGUI hides the world controls. Once it arrives, keys,
 * swipes and buttons can change the world. Each change saves the world, sets a new target and
 * starts the camera moving again. Play checks the world's lock state before it loads the level
 * select scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class WorldSelect : MonoBehaviour {

	public Camera mainCamera;

	public GUISkin gameNameSkin;
	public GUISkin worldNameSkin;
	public GUISkin playButtonSkin;
	public GUISkin hiddenPlayButtonSkin;
	public GUISkin prevButtonSkin;
	public GUISkin nextButtonSkin;
	public GUISkin achievementButtonSkin;
	public GUISkin settingButtonSkin;
	public GUISkin infoButtonSkin;
	public GUISkin lockSkin;

	/// <summary>
	/// Each layout factor below is a fraction of Screen.width or Screen.height, so the layout
	/// scales with resolution.
	/// </summary>
	private float playButtonMarginFromBottomFactor = 0.05f;
	private float playButtonWidthFactor = 0.2f;
	private float gameNameMarginFromTopFactor = 0.25f;
	private float gameNameWidthFactor = 0.6f;
	private float gameNameHeightToWidthRatio = 0.2f;

	private float nextButtonSizeFactor = 0.1f;
	private float nextButtonMarginLeftFactor = 0.05f;
	private float nextButtonMarginTopFactor = 0.6f;

	private float settingButtonSizeFactor = 0.1f;

	private float lockWidthFactor = 0.2f;

	private float gameNameWidth;
	private float gameNameHeight;
	private float playButtonWidth;
	private float playButtonHeight;
	private float hiddenPlayButtonWidth;
	private float hiddenPlayButtonHeight;
	private float nextButtonWidth;
	private float nextButtonHeight;
	private float settingButtonWidth;
	private float settingButtonHeight;
	private float lockWidth;

	private Rect gameNameRect;
	private Rect hiddenPlayRect;
	private Rect playRect;
	private Rect nextRect;
	private Rect prevRect;
	private Rect achievementRect;
	private Rect settingRect;
	private Rect infoRect;

	private Rect lockRect;

	private float worldNameWidthFactor = 0.7f;
	private float worldNameHeightFactor = 0.05f;
	private float worldNameWidth;
	private float worldNameHeight;
	private Rect worldNameRect;

	/// <summary>
	/// The array is indexed by currentWorld - 1, and its seven entries line up with TOTAL_WORLDS.
	/// </summary>
	public string[] WORLD_NAMES = {
		"Beginner", "Diamond", "Platform", "One-way Platform", "Teleporter", "Self Teleporter", "Obstacle"
	};

	private bool isCurrentWorldUnlocked;

	public const int TOTAL_WORLDS = 7;
	public const int TOTAL_LEVELS_IN_WORLD = 10;

	/// <summary>
	/// This is 1-based and kept within 1..TOTAL_WORLDS by selectPrevWorld and selectNextWorld.
	/// </summary>
	private int currentWorld = 1;

	/// <summary>
	/// These hold the screen positions where a press starts and ends, and tryToChangeWorld compares
	/// them to detect a swipe.
	/// </summary>
	private Vector3 start;
	private Vector3 end;

	private Vector3 targetCameraPosition = new Vector3(10, 14, 10);

	/// <summary>
	/// Each world's position is offset by (-6, 0, +6) from the one before it.
	/// </summary>
	private Vector3 cameraPosition1 = new Vector3(10, 14, 10);
	private Vector3 cameraPosition2 = new Vector3(4, 14, 16);
	private Vector3 cameraPosition3 = new Vector3(-2, 14, 22);
	private Vector3 cameraPosition4 = new Vector3(-8, 14, 28);
	private Vector3 cameraPosition5 = new Vector3(-14, 14, 34);
	private Vector3 cameraPosition6 = new Vector3(-20, 14, 40);
	private Vector3 cameraPosition7 = new Vector3(-26, 14, 46);

	/// <summary>
	/// Start snaps the camera onto its target, so the first Update finds it already there and
	/// clears this flag.
	/// </summary>
	private bool isMoving = true;
	public float cameraMoveSpeed = 30;

	void Start () {
		setCurrentWorld(PlayerPrefs.GetInt("world", 1));
		setTargetCameraPosition();

		// The camera is placed directly here, so the saved world shows at once with no glide.
		mainCamera.GetComponent<Transform>().position = targetCameraPosition;

		gameNameWidth = Screen.width * gameNameWidthFactor;
		gameNameHeight = gameNameWidth * gameNameHeightToWidthRatio;
		gameNameRect = new Rect((Screen.width - gameNameWidth) / 2, Screen.height * gameNameMarginFromTopFactor, 
			gameNameWidth, gameNameHeight);

		playButtonWidth = Screen.width * playButtonWidthFactor;
		playButtonHeight = playButtonWidth;

		nextButtonWidth = Screen.width * nextButtonSizeFactor;
		nextButtonHeight = nextButtonWidth;

		settingButtonWidth = Screen.width * settingButtonSizeFactor;
		settingButtonHeight = settingButtonWidth;

		lockWidth = Screen.width * lockWidthFactor;

		playRect = new Rect((Screen.width - playButtonWidth) / 2, Screen.height - playButtonHeight
			- Screen.height * playButtonMarginFromBottomFactor, playButtonWidth, playButtonHeight);
		
		worldNameWidth = Screen.width * worldNameWidthFactor;
		worldNameHeight = Screen.height * worldNameHeightFactor;
		// This is the screen width minus both arrow buttons and six margins; at 1000 px wide that
		// is 1000 - 200 - 300 = 500.
		hiddenPlayButtonWidth = Screen.width - 2 * nextButtonWidth - 6 * (Screen.width * 
			nextButtonMarginLeftFactor);
		// The hidden button fills the band between the title and the world name. At 1000x1600, the
		// top is 400 + 120 + 150 = 670.
		float hiddenPlayButtonHeightStart = Screen.height * gameNameMarginFromTopFactor + 
			gameNameHeight + 3 * (Screen.width * nextButtonMarginLeftFactor);
		// At 1000x1600 the bottom is 1600 - 200 - 80 - 80 - 150 = 1090, which gives a height of
		// 420.
		float hiddenPlayButtonHeightEnd = Screen.height - playButtonHeight - Screen.height * playButtonMarginFromBottomFactor
			- worldNameHeight - 3 * (Screen.width * nextButtonMarginLeftFactor);
		hiddenPlayButtonHeight = hiddenPlayButtonHeightEnd - hiddenPlayButtonHeightStart; 
		hiddenPlayRect = new Rect((Screen.width - hiddenPlayButtonWidth) / 2, 
			hiddenPlayButtonHeightStart, hiddenPlayButtonWidth, hiddenPlayButtonHeight);
		
		// The world name sits just above the play button, with a gap of one margin between them.
		worldNameRect = new Rect((Screen.width - worldNameWidth) / 2, Screen.height - playButtonHeight
			- Screen.height * playButtonMarginFromBottomFactor - worldNameHeight - 
			Screen.width * nextButtonMarginLeftFactor, worldNameWidth, worldNameHeight); 

		prevRect = new Rect(Screen.width * nextButtonMarginLeftFactor, 
			Screen.height * nextButtonMarginTopFactor, nextButtonWidth, nextButtonHeight);
		nextRect = new Rect(Screen.width - Screen.width * nextButtonMarginLeftFactor - nextButtonWidth,
			 Screen.height * nextButtonMarginTopFactor, nextButtonWidth, nextButtonHeight);

		achievementRect = new Rect(Screen.width - Screen.width * nextButtonMarginLeftFactor - settingButtonWidth, 
			Screen.height * nextButtonMarginLeftFactor, settingButtonWidth, settingButtonHeight);

		settingRect = new Rect (Screen.width * nextButtonMarginLeftFactor, 
			Screen.height - settingButtonHeight - Screen.height * nextButtonMarginLeftFactor, 
			settingButtonWidth, settingButtonHeight);
		infoRect = new Rect (Screen.width - Screen.width * nextButtonMarginLeftFactor - settingButtonWidth, 
			Screen.height - settingButtonHeight - Screen.height * nextButtonMarginLeftFactor, 
			settingButtonWidth, settingButtonHeight);
		
		// The lock is centred horizontally and vertically centred on the top edge of the arrow
		// buttons.
		lockRect = new Rect ((Screen.width - lockWidth) / 2, 
			Screen.height * nextButtonMarginTopFactor - lockWidth / 2, lockWidth, lockWidth);
	}

	void Update() {	
		if (isMoving) {
			// A press that begins while the camera moves is measured from where it is when the camera stops.
			start = Input.mousePosition;
			// Vector3.MoveTowards returns the target exactly once it is within one step, so this
			// comparison eventually succeeds.
			if (mainCamera.GetComponent<Transform>().position == targetCameraPosition) {
				isMoving = false;
			} else {
				// At 30 units per second, the roughly 8.5 units between neighbouring worlds take
				// about 0.28 s.
				mainCamera.GetComponent<Transform>().position = Vector3.MoveTowards(mainCamera.GetComponent<Transform>().position, targetCameraPosition, 
					cameraMoveSpeed * Time.deltaTime);
			}
		} else {
			checkForInput();
		}

		// Escape is checked every frame, even while the camera is moving.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit ();
		}
	}

	void checkForInput() {
		// The comma and period keys step through worlds, for testing without touch input.
		if (Input.GetKeyDown(",")) {
			selectPrevWorld ();
			Debug.Log ("prev ");
		} else if (Input.GetKeyDown(".")) {
			selectNextWorld ();
			Debug.Log ("next ");
		}
		
		// A single touch takes precedence over the mouse, and frames with two or more touches are
		// ignored.
		if (Input.touchCount == 1) {
			Touch touch = Input.GetTouch(0);

			if (touch.phase == TouchPhase.Began) {
				start = touch.position;
				end = touch.position;
			} else if (touch.phase == TouchPhase.Moved) {
				end = touch.position;
			} else if (touch.phase == TouchPhase.Ended) {
				end = touch.position;
				Debug.Log ("swipe");

				tryToChangeWorld();
			}
		} else if (Input.GetMouseButtonDown(0)) {
			// The Vector2 goes into a Vector3 field, so z is zero.
			start = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
		} else if (Input.GetMouseButtonUp(0)) {
			end = new Vector2(Input.mousePosition.x, Input.mousePosition.y);

			tryToChangeWorld();
		}
	}

	void tryToChangeWorld() {
		int minSwipeLength = 50;
		int maxSwipeHeight = 250;

		// A swipe counts only if it moves more than 50 px horizontally and less than 250 px
		// vertically. For example, a drag from (300,500) to (400,560) has dx 100 and dy 60. It
		// moves right, so it selects the previous world.
		if (Mathf.Abs(end.x - start.x) > minSwipeLength || Mathf.Abs(end.y - start.y) > minSwipeLength) {
			if (Mathf.Abs(end.x - start.x) > minSwipeLength && Mathf.Abs(end.y - start.y) < maxSwipeHeight) {
				if (end.x > start.x) {
					selectPrevWorld ();
					Debug.Log ("prev ");
				} else {
					selectNextWorld ();
					Debug.Log ("next ");
				}
			}
		}
	}

	void OnGUI(){
		GUI.skin = gameNameSkin;
		GUI.Label (gameNameRect, "Sticky Cube");

		// While the camera glides, only the title is drawn, so no world button can be pressed
		// mid-move.
		if (!isMoving) {
			GUI.skin = worldNameSkin;
			string worldName = WORLD_NAMES [currentWorld - 1];
			GUI.Label (worldNameRect, worldName);

			GUI.skin = playButtonSkin;
			if (GUI.Button(playRect, string.Empty)) {
				tryToGoOnLevelSelectScene();
				Debug.Log("play world " + PlayerPrefs.GetInt("world", 1).ToString());
			}

			// GUIStyle.none makes this button invisible, so tapping the visible 3D world also
			// opens it.
			GUI.skin = hiddenPlayButtonSkin;
			if (GUI.Button(hiddenPlayRect, string.Empty, GUIStyle.none)) {
				tryToGoOnLevelSelectScene();
				Debug.Log("play world " + PlayerPrefs.GetInt("world", 1).ToString());
			}

			GUI.skin = settingButtonSkin;
			if (GUI.Button (settingRect, string.Empty)) {
				Debug.Log ("Setting");
				SceneManager.LoadScene ("Setting");
			}

			GUI.skin = infoButtonSkin;
			if (GUI.Button (infoRect, string.Empty)) {
				Debug.Log ("Info");
				SceneManager.LoadScene ("Info");
			}

			// The lock image is drawn over the world only while the world is locked.
			if (!isCurrentWorldUnlocked) {
				GUI.skin = lockSkin;
				if (GUI.Button(lockRect, string.Empty)) {

				}
			}
			// The arrow buttons are hidden at the first and last world, matching the bounds checks
			// in the select methods.
			if (currentWorld > 1) {
				GUI.skin = prevButtonSkin;
				if (GUI.Button (prevRect, string.Empty)) {
					selectPrevWorld ();
					Debug.Log ("prev ");
				}
			}

			if (currentWorld < TOTAL_WORLDS) {
				GUI.skin = nextButtonSkin;
				if (GUI.Button (nextRect, string.Empty)) {
					selectNextWorld ();
					Debug.Log ("next ");
				}
			}
		}
	}

	/// <summary>
	/// This does nothing at world 1, so extra key presses or swipes are harmless.
	/// </summary>
	void selectPrevWorld() {
		if (currentWorld > 1) {
			setCurrentWorld(currentWorld - 1);
			setTargetCameraPosition();
			setCamera();
		}
	}

	void selectNextWorld() {
		if (currentWorld < TOTAL_WORLDS) {
			setCurrentWorld(currentWorld + 1);
			setTargetCameraPosition ();
			setCamera ();
		}
	}

	/// <summary>
	/// Setting this hides the world controls and blocks input until Update reports that the camera
	/// has arrived.
	/// </summary>
	void setCamera() {
		isMoving = true;
	}

	/// <summary>
	/// A world outside 1..7 leaves the previous target unchanged.
	/// </summary>
	void setTargetCameraPosition() {
		switch (currentWorld) {
		case 1:
			targetCameraPosition = cameraPosition1;
			break;
		case 2:
			targetCameraPosition = cameraPosition2;
			break;
		case 3:
			targetCameraPosition = cameraPosition3;
			break;
		case 4:
			targetCameraPosition = cameraPosition4;
			break;
		case 5:
			targetCameraPosition = cameraPosition5;
			break;
		case 6:
			targetCameraPosition = cameraPosition6;
			break;
		case 7:
			targetCameraPosition = cameraPosition7;
			break;
		}
	}

	/// <summary>
	/// World n is unlocked when n - 1 &lt;= lastUnlockedLevel / 10, using integer division. A value
	/// of 23 gives 2, which unlocks worlds 1 to 3. The world number is saved on every change.
	/// </summary>
	void setCurrentWorld(int worldNo) {
		currentWorld = worldNo;
		int lastUnlockedLevelIndex = PlayerPrefs.GetInt ("lastUnlockedLevel", 0);

		isCurrentWorldUnlocked = (worldNo - 1) <= lastUnlockedLevelIndex / TOTAL_LEVELS_IN_WORLD;

		PlayerPrefs.SetInt ("world", worldNo);
	}

	/// <summary>
	/// The world is read back from PlayerPrefs, not from currentWorld; setCurrentWorld saved it, so
	/// the two agree. A locked world shows a toast through the ToastMessageShower on the same
	/// GameObject.
	/// </summary>
	void tryToGoOnLevelSelectScene() {
		int worldNo = PlayerPrefs.GetInt ("world", 1);
		int lastUnlockedLevelIndex = PlayerPrefs.GetInt ("lastUnlockedLevel", 0);
		bool isWorldUnlocked = (worldNo - 1) <= lastUnlockedLevelIndex / TOTAL_LEVELS_IN_WORLD;

		if (isWorldUnlocked) {
			SceneManager.LoadScene ("LevelSelect");
		} else {
			GetComponent<ToastMessageShower> ().showToastOnUiThread ("World is locked.");
		}
	}
}
