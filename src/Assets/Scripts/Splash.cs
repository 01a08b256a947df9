/*
 * Splash screen that shows a "Loading" label with animated dots, then loads "WorldSelect". Two
 * coroutines run side by side: one loads the scene after two seconds and the other cycles the dot
 * count. Escape skips the wait.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour {

	public GUISkin loadingSkin;


	private float loadingWidth;
	private float loadingHeight;
	private Rect loadingRect;


	private float splashScreenTime=2.0f;

	private float loadingMarginTopFactor=0.7f;
	private float loadingWidthFactor=0.7f;
	private float loadingHeightFactor=0.1f;

	private int noOfDots=1;
	private int maxDots=5;

	void Start () {
		StartCoroutine (closeSplash ());

		loadingWidth = Screen.width * loadingWidthFactor;
		loadingHeight = Screen.height * loadingHeightFactor;
		// The label spans 70% of the width, is centred, and starts 70% of the way down the screen.
		loadingRect = new Rect ((Screen.width-loadingWidth)/2, Screen.height * loadingMarginTopFactor,loadingWidth, loadingHeight);
		StartCoroutine (addDot ());
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {

			SceneManager.LoadScene ("WorldSelect");
		}
	}

	void OnGUI(){
	
		GUI.skin = loadingSkin;
		string loadingString = "Loading";
		// Pads with spaces so the text always has 7+5=12 characters; for example, noOfDots 2 gives
		// "Loading.." plus three spaces.
		for (int i = 0; i < maxDots; i++) {
			if (i < noOfDots) {
				loadingString += ".";
			} else {
				loadingString += " ";
			}
		}

		GUI.Label (loadingRect, loadingString);
	}
	IEnumerator closeSplash(){
		yield return new WaitForSeconds (splashScreenTime);
		SceneManager.LoadScene ("WorldSelect");
	}


	/// <summary>
	/// Each run waits 0.2 s, advances the dot count through 1..5 (one full cycle per second), and
	/// starts a fresh copy of itself. It continues until the scene is unloaded.
	/// </summary>
	IEnumerator addDot(){

		yield return new WaitForSeconds (0.2f);
		noOfDots++;
		if (noOfDots > maxDots) {
			noOfDots = 1;
		}
		StartCoroutine (addDot ());
	}
}
