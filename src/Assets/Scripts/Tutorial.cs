/*
 * Shows tutorial texts when the player stands still on listed positions. allTutorialPosition and
 * allTutorialString are parallel lists matched by index. While a text is up, Player is flagged
 * through setIsTutorialShowing. A tap or click removes that entry from both lists so it won't
 * repeat, then shows another entry at the same spot or clears the flag after two frames.
 * Everything is skipped when the "tutorial" preference is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public List<Vector3> allTutorialPosition;
	public List<string> allTutorialString;

	public GUISkin contentSkin;
	public GUISkin smallTextSkin;
	private int tutorialNo=-1;
	private float tutorialTextWidth;
	private float tutorialTextHeight;
	private Rect tutorialTextRect;
	private float tutorialTextWidthFactor=0.8f;
	private float tutorialTextHeightFactor=0.15f;

	private float textMarginFactor=0.0f;
	private float continueTextMarginFromBottomFactor=0.15f;
	private float continueTextHeightFactor=0.025f;
	private float continueTextWidth;
	private float continueTextHeight;
	private Rect continueTextRect;

	private bool isTutorialShowing=false;

	private bool isTutorialToBeShown=true;
	// Use this for initialization
	void Start () {
		// Read once; later changes apply only when this component starts again.
		isTutorialToBeShown = PlayerPrefs.GetInt ("tutorial", 1) == 1;
		tutorialTextWidth = Screen.width*tutorialTextWidthFactor;
		tutorialTextHeight=Screen.height*tutorialTextHeightFactor;

		continueTextWidth=tutorialTextWidth;
		continueTextHeight = Screen.height * continueTextHeightFactor;
		float continueTextMarginFromBottom =  Screen.height*continueTextMarginFromBottomFactor;
		float continueTextStart = Screen.height - continueTextMarginFromBottom - continueTextHeight;


		continueTextRect = new Rect((Screen.width-continueTextWidth)/2, continueTextStart, continueTextWidth,  continueTextHeight);

		// The text box sits directly above the "Tap to continue" line. For a 1000-pixel height:
		// line height 25, bottom margin 150, line top 825, box top 825-150=675.
		tutorialTextRect = new Rect( (Screen.width-tutorialTextWidth)/2 ,continueTextStart-(Screen.height*textMarginFactor)-tutorialTextHeight, tutorialTextWidth,  tutorialTextHeight);
	}
	
	// Update is called once per frame
	void Update () {
		if (!isTutorialToBeShown) {
			return;
		}
		if (isTutorialShowing) {
			checkForInput ();
		} else {
			// Tutorials are only looked up while the player is stationary.
			if (!GetComponent<Player> ().getIsMoving ()) {
				tutorialNo=checkIfTutorialToBeShown ();
				if (tutorialNo != -1) {
					showTutorial ();
				}
			}
		}
	}

	void OnGUI(){
		if (isTutorialShowing) {
			// Guards against an index outside the string list.
			if (tutorialNo >= 0 && tutorialNo<allTutorialString.Count) {
				GUI.skin = contentSkin;
				GUI.Label(tutorialTextRect,allTutorialString[tutorialNo]);
				GUI.skin = smallTextSkin;
				GUI.Label(continueTextRect,"Tap to continue");
			}
		}
	}

	private int checkIfTutorialToBeShown(){
		for (int i = 0; i < allTutorialPosition.Count; i++) {
			// Needs an exact position match; the first matching entry wins.
			if (GetComponent<Transform> ().position == allTutorialPosition [i]) {
				return i;
			}
		}
		return -1;
	}
		
	private void showTutorial(){
		isTutorialShowing = true;
		GetComponent<Player>().setIsTutorialShowing(true);
		Debug.Log ("show tutorial");

	}
	/// <summary>
	/// Player stays flagged for two more end-of-frame waits after the closing tap.
	/// </summary>
	IEnumerator closeTutorialAfterWait(){
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();

		isTutorialShowing=false;
		this.GetComponent<Player>().setIsTutorialShowing(false);
		Debug.Log ("close tutorial");
	}



	private void closeTutorial(){
		// Removes the entry from both lists at the same index, keeping them aligned; later entries
		// shift down by one.
		allTutorialPosition.RemoveAt (tutorialNo);
		allTutorialString.RemoveAt (tutorialNo);
		bool showNextTutorial=false;
		// Another entry at the same position is shown immediately, with no gap.
		if (!GetComponent<Player> ().getIsMoving ()) {
			tutorialNo=checkIfTutorialToBeShown ();
			if (tutorialNo != -1) {
				showTutorial ();
				showNextTutorial = true;
			}
		}
		if (!showNextTutorial) {
			StartCoroutine(closeTutorialAfterWait());
		}
	}

	private void checkForInput(){

		// Requires exactly one touch in its Ended phase; otherwise a release of mouse button 0
		// also closes the tutorial.
		if (Input.touchCount == 1) {
			Debug.Log ("touch");
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				closeTutorial ();
			} 
		} else if(Input.GetMouseButtonUp(0)){
			Debug.Log ("touch");
			closeTutorial ();
		
		}
	}
	public void refreshTutorials(){
		// With both lists empty, no further tutorial can match.
		allTutorialPosition.Clear ();
		allTutorialString.Clear ();
	}
	public void setIsTutorialShowing(bool isShowing){
		// Sets only the local flag; Player is not notified.
		isTutorialShowing = isShowing;
	}
}
