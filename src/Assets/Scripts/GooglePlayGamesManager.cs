/*
 * Declares a static sign-in flag, initially false, and static achievement methods that take an id
 * and, when incrementing, a step count.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class GooglePlayGamesManager1 : MonoBehaviour {

    public static bool isSignIn = false;
	// Use this for initialization
	void Start () {
    }

    private void SignIn()
    {
    }

    public static void UnlockAchievement(string id)
    {
    }

    public static void IncrementAchievement(string id, int stepsToIncrement)
    {
    }

    public static void ShowAchievementsUI()
    {
    }
}
