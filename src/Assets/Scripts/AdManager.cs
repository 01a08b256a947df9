/*
 * Keeps one ad object alive across scene loads and plays plain or rewarded videos through Unity
 * Ads, turning the result into game progress. Awake keeps the first instance and destroys any
 * later copies. Start initializes the ads service. ShowUnityRewardedVideo stores the UI manager
 * and level that the shared HandleShowResult callback later acts on. ShowUnityVideo clears the
 * stored UI manager, so a finished plain video grants nothing. A finished rewarded video unlocks
 * and loads the next level, while a skipped or failed one brings the skip button back.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class AdManager : MonoBehaviour {
    static AdManager instance = null;

    private GameObject level;
    private GameUIManager UIManager;

    public static AdManager Instance
    {
        get
        {
            return instance;
        }
    }

    private void Awake()
    {
        // A second copy, such as one created when its scene loads again, destroys itself and
        // returns before it can replace the live instance.
        if (instance != null && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void Start () {

        string gameId = "YOUR_UNITY_ADS_GAME_ID";
        Advertisement.Initialize(gameId);
        
    }

    public void ShowUnityVideo()
    {
        this.UIManager = null;
        if (Advertisement.IsReady("video"))
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            Advertisement.Show("video", options);
        }
    }

    public void ShowUnityRewardedVideo(GameUIManager UIManager, GameObject level)
    {
        this.UIManager = UIManager;
        this.level = level;
        if (Advertisement.IsReady("rewardedVideo"))
        {
            GetComponent<ToastMessageShower>().showToastOnUiThread("Showing Ad...");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            GetComponent<ToastMessageShower>().showToastOnUiThread("Ad not available.");
        }
    }

    private void HandleShowResult(ShowResult result)
    {
        if (result == ShowResult.Finished)
        {
            Debug.Log("Video completed - Offer a reward to the player");
            if (UIManager != null)
            {
                UIManager.unlockNextLevel();
                // level is the object passed in with the UI manager by ShowUnityRewardedVideo, and
                // it carries the LevelLoader.
                level.GetComponent<LevelLoader>().loadNextLevel();
                UIManager.isTimeToShowSkipButton = false;
                GetComponent<ToastMessageShower>().showToastOnUiThread("Next level Unlocked.");
            }
        }
        else if (result == ShowResult.Skipped)
        {
            Debug.LogWarning("Video was skipped - Do NOT reward the player");
            if (UIManager != null)
            {
                UIManager.isTimeToShowSkipButton = true;
            }
            

        }
        else if (result == ShowResult.Failed)
        {
            // The failure is logged even when no UI manager is stored, but the toast appears only
            // for rewarded requests.
            if (UIManager != null)
            {
                UIManager.isTimeToShowSkipButton = true;
                GetComponent<ToastMessageShower>().showToastOnUiThread("Ad not available.");
            }
            Debug.LogError("Video failed to show");
        }
    }
}
