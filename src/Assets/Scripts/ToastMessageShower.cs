/*
 * Android helpers that call Java through Unity's interop. On Android, Start caches the UnityPlayer
 * class, the current activity and the application context. showToastOnUiThread posts showToast to
 * the activity's UI thread, which shows the stored text as a short Toast; on other platforms the
 * call does nothing. shareMessage opens a system share chooser for plain text.
 */
using UnityEngine;

public class ToastMessageShower : MonoBehaviour {

	bool isAndroid;
	string toastString;
	string input;
	AndroidJavaObject currentActivity;
	AndroidJavaClass UnityPlayer;
	AndroidJavaObject context;
	// Use this for initialization
	void Start () {
		if (Application.platform == RuntimePlatform.Android) {
			isAndroid = true;
			UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			currentActivity = UnityPlayer.	GetStatic<AndroidJavaObject> ("currentActivity");
			context = currentActivity.Call<AndroidJavaObject> ("getApplicationContext");
		}
	}
	
	public void showToastOnUiThread(string toastString){
		if (isAndroid) {
			// The runnable takes no arguments, so the text goes through this field, and showToast
			// shows whatever the field holds when it runs.
			this.toastString = toastString;
			currentActivity.Call ("runOnUiThread", new AndroidJavaRunnable (showToast));
		}
	}

	private void showToast(){
		Debug.Log(this+": Running on UI thread");
		AndroidJavaClass toast = new AndroidJavaClass ("android.widget.Toast");
		AndroidJavaObject javaString = new AndroidJavaObject("java.lang.String", toastString);
		// LENGTH_SHORT is read from the Toast class itself.
		AndroidJavaObject toastInstance= toast.CallStatic<AndroidJavaObject> ("makeText", context, javaString, toast.GetStatic<int> ("LENGTH_SHORT"));
		toastInstance.Call ("show");

	}




	public void shareMessage(string title, string message)
	{
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject intent = new AndroidJavaObject ("android.content.Intent");
		// Intent's setters return the Intent, which is why they are invoked with an
		// AndroidJavaObject result.
		intent.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.TEXT", message);
		intent.Call<AndroidJavaObject> ("putExtra", "android.intent.extra.SUBJECT", title);
		intent.Call<AndroidJavaObject> ("setType", "text/plain");
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		// Wraps the intent in a chooser titled "Share" so the user picks the target app.
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intent, "Share");
		currentActivity.Call ("startActivity", chooser);


	}

}
