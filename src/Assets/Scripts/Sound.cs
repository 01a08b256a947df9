/*
 * Plays sound effects through this object's single AudioSource, each with a fixed volume. A new
 * clip replaces whatever is playing. Playback is skipped unless the saved "soundvolume" preference
 * is exactly 1.
 */
using UnityEngine;

public class Sound : MonoBehaviour {

	public AudioClip levelComplete;
	public AudioClip fragile;
	public AudioClip platform;
	public AudioClip teleporter;
	public AudioClip buttonAndBlock;
	public AudioClip diamond;

	private float soundVolume = 1.0f;

	// Use this for initialization
	void Start () {
	}

	/// <summary>
	/// Per-effect volumes run from 0.3 (teleporter, button and block) to 0.7 (fragile).
	/// </summary>
	public void playLevelCompleteSound(){
		playSound (levelComplete,0.5f);
	}

	public void playFragile(){
		playSound (fragile,0.7f);
	}
	public void playPlatform(){
		playSound (platform,0.4f);
	}
	public void playTeleporter(){
		playSound (teleporter,0.3f);
	}
	public void playButtonAndBlock(){
		playSound (buttonAndBlock,0.3f);
	}

	public void playDiamond(){
		playSound (diamond,0.5f);
	}
	/// <summary>
	/// One-argument overload, which plays at the soundVolume field's level of 1.0.
	/// </summary>
	private void playSound(AudioClip audioClip){
		if (PlayerPrefs.GetFloat ("soundvolume", 1.0f) == 1.0f) {
			GetComponent<AudioSource> ().volume = soundVolume;
			GetComponent<AudioSource> ().clip = audioClip;
			GetComponent<AudioSource> ().Play ();
		}
	}

	private void playSound(AudioClip audioClip,float volume){
		// The preference is read on every call, so toggling it in Setting takes effect at once.
		if (PlayerPrefs.GetFloat ("soundvolume", 1.0f) == 1.0f) {
			GetComponent<AudioSource> ().volume = volume;
			GetComponent<AudioSource> ().clip = audioClip;
			GetComponent<AudioSource> ().Play ();
		}
	}
}
