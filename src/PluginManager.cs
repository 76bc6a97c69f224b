/*
 * Gathers the game's calls to native Android code and to the ad, leaderboard and sharing wrappers
 * behind one scene-wide Instance. Start fetches the current Unity activity only on Android; each
 * guarded native call checks it for null and otherwise returns a default such as false, an empty
 * string or "00:00", so in the editor and before Start those calls do nothing. The game-over
 * method holds the rule that picks between a skippable video, an interstitial or no ad.
 */
using System;
using System.Collections;
using UnityEngine;

public class PluginManager : MonoBehaviour
{
	/// <summary>
	/// Null everywhere except on Android after Start; every guarded call below depends on that.
	/// </summary>
	private AndroidJavaObject curActivity = null;
	public static PluginManager Instance = null;

	public bool disableAdForTesting = false;

	void Awake ()
	{
		Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		if (Application.platform == RuntimePlatform.Android)
		{
			AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
			curActivity = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		}
	}

	void showAppPromo ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("showAppPromo");
		}
	}

	/// <summary>
	/// Asks the native side to vibrate, passing 100 as its single argument.
	/// </summary>
	public void PerformVibrate ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("startVibrate", 100);
		}
	}

	//Leaderboard
	public void OnClickLeaderBoard ()
	{
		GooglePlayWrapper.Instance.openLeaderboard ();
	}

	public void OpenCompleteLeaderBoard ()
	{
		GooglePlayWrapper.Instance.ShowCompleteLeaderBoard ();
	}

	//Storing user Highiest score on Leaderboard
	public void SubmitScoreToLeaderBoard (int score)
	{
		Debug.Log ("submitScore SubmitScoreToLeaderBoard : --> " + score);
		// Only scores from 2 to 99999998 are submitted; 1, 0, negatives and larger values are
		// logged and dropped.
		if ((score > 1) && score < 99999999)
		{
			GooglePlayWrapper.Instance.submitScore (score);
		}
	}

	//Storing user Achivement pr Score
	public void ReportAchievementComplete ()
	{
		GooglePlayWrapper.Instance.ReportAchievementComplete ();
	}

	//FB Sharing
	public void CallFBShare ()
	{
		FBWrapper.Instance.CallFeedShare ();
	}

	//For Coins Sharing
	public void Share_GameScore_OnFB (int score)
	{
		FBWrapper.Instance.CallShare_GameScore (score);
	}

	//---unity Ads---
	//--For HomeScreen
	public void ShowVideoAD_withoutSkip_HomeScreen ()
	{
		// Logs the current play count as analytics before showing the home-screen rewarded video.
		FBWrapper.Instance.FBAnalyticLog ("UNITY_REWARD_VIDEO_HOMESCREEN", "" + PlayerPrefManager.Instance.GetGamePlayCount ());
		UnityAdWrapper.Instance.ShowVideoAD_withoutSkip_HomeScreen ();
	}

	//Without Skip
	public void ShowVideoAD_withoutSkip_GameOver ()
	{
		FBWrapper.Instance.FBAnalyticLog ("UNITY_REWARD_VIDEO_GAMEOVER", "" + PlayerPrefManager.Instance.GetGamePlayCount ());
		UnityAdWrapper.Instance.ShowVideoAD_withoutSkip_GameOver ();
	}

	public bool isNormalVideoReady ()
	{
		return UnityAdWrapper.Instance.isNormalVideoReady ();
	}


	//Player Skip/Cancel
	public void ShowVideoAD_withSkip_GameOver ()
	{
		FBWrapper.Instance.FBAnalyticLog ("UNITY_VIDEO_SHOWN", "" + PlayerPrefManager.Instance.GetGamePlayCount ());
		UnityAdWrapper.Instance.ShowNormal_VideoAd ();
	}

	/// <summary>
	/// Same check as isVideoReady_ForContinueGame: both report whether the rewarded video placement
	/// is ready.
	/// </summary>
	public bool isVideoReady_ForFreeCoins ()
	{
		if (UnityAdWrapper.Instance.isRewardVideoReady ())
		{
			return true;
		}
		return false;
	}

	public bool isVideoReady_ForContinueGame ()
	{
		if (UnityAdWrapper.Instance.isRewardVideoReady ())
		{
			return true;
		}
		return false;
	}


	/// <summary>
	/// Interstitials come from the mobile-ads wrapper, videos from the Unity Ads wrapper.
	/// </summary>
	public bool isInterstialAdReady ()
	{
		return GoogleMobileAdsWrapper.Instance.isInterstialAdReady ();
	}

	public void showInterstialAdHomeScreen ()
	{
		if (GoogleMobileAdsWrapper.Instance.isInterstialAdReady ())
		{
			StartCoroutine (showInterstialAd ());
		}
	}

	public void showInterstialAdGameOverScreen ()
	{
		int playedTimes = PlayerPrefManager.Instance.GetGamePlayCount ();
		// With more than 20 total points a skippable video is preferred and an interstitial is the
		// fallback. Otherwise ads come only on play counts 1, 3, 6, 9, 12 and so on: an
		// interstitial if ready, else a skippable video once the count is at least 9. For example,
		// count 6 with no interstitial shows nothing, count 9 shows the video, and count 4 never
		// shows an ad.
		if (PointsManager.Instance.GetTotalPoints () > 20)
		{
			if (isNormalVideoReady ())
			{
				ShowVideoAD_withSkip_GameOver ();
			}
			else if (GoogleMobileAdsWrapper.Instance.isInterstialAdReady ())
			{
				StartCoroutine (showInterstialAd ());
			}
		}
		else
		{
			if (playedTimes == 1 || playedTimes % 3 == 0)
			{
				if (GoogleMobileAdsWrapper.Instance.isInterstialAdReady ())
				{
					StartCoroutine (showInterstialAd ());
				}
				else if (playedTimes >= 9)
				{
					ShowVideoAD_withSkip_GameOver ();
				}
			}
		}
	}

	IEnumerator showInterstialAd ()
	{
		CancelInvoke ();
		// Readiness is checked again after the one-second wait, since the interstitial may have
		// become unavailable in that time.
		yield return new WaitForSeconds (1f);
		if (GoogleMobileAdsWrapper.Instance.isInterstialAdReady ())
		{
			FBWrapper.Instance.FBAnalyticLog ("ADMOB_AD_SHOWN", "" + PlayerPrefManager.Instance.GetGamePlayCount ());
			GoogleMobileAdsWrapper.Instance.ShowInterstitial ();
		}
	}

	public void showPromoAd ()
	{
		CancelInvoke ();
		HomeScreenUIManager.Instance.ShowGamePromoUI ();
	}


	//Log Google Analytics
	public void GoogleAnalyticsLog (string message)
	{
		if (curActivity != null)
		{
			// The string array is passed as the whole argument list, so the Java method receives
			// one string, not one array.
			object[] args = new string[1] {message};
			curActivity.Call ("GoogleAnalyticsLog", args);
		}
	}

	public bool isLowRam ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<bool> ("isLowRam");
		}
		return false;
	}

	//for rate App
	public void RateApp ()
	{
		openUrl ("market://details?id=com.fennenia.runmaster");
	}

	public void shareGame ()
	{
		// Builds a plain-text send intent, wraps it in a system chooser titled Share and starts
		// it, looking up the activity itself instead of using curActivity.
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaClass jc = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");

		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string> ("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string> ("EXTRA_TEXT"), "Play and Get into Madness of Running \n https://play.google.com/store/apps/details?id=com.fennenia.runmaster");
		intentObject.Call<AndroidJavaObject> ("setType", "text/plain");

		AndroidJavaObject currentActivityUnityPlayer = jc.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject chooser = intentClass.CallStatic<AndroidJavaObject> ("createChooser", intentObject, "Share");
		currentActivityUnityPlayer.Call ("startActivity", chooser);
	}

	public void shareGameOnFB ()
	{
		shareGame ();
	}

	public void shareMyScoreOnFB (int myScore)
	{
		FBWrapper.Instance.CallShare_GameScore (myScore);
	}

	public void shareMyScreenShot (string filePath)
	{
		if (curActivity != null)
		{
			// Hands the saved PNG path to the native side for sharing; TakeScreenShot calls this
			// after writing the file.
			object[] args = new string[1] {filePath};
			curActivity.Call ("shareMyScreenShot", args);
		}
	}

	public string getScreenShotDirectory ()
	{
		// TakeScreenShot builds file paths under this directory; off Android it is an empty
		// string.
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getScreenShotDirectory");
		}
		return string.Empty;
	}

	//For Liking fb Page
	public void openFacebookLikePage ()
	{
		try
		{
			// Opens the native app's page link if its package has a launch intent, otherwise the
			// web page; any exception from the check also falls back to the web page.
			if (IsAppInstalled ("com.facebook.katana"))
			{
				openUrl ("fb://page/000000000000000");
			}
			else
			{
				openUrl ("https://www.facebook.com/fennenia/");
			}
		} catch (Exception e)
		{
			openUrl ("https://www.facebook.com/fennenia/");
		}
	}

	//For check netwrok
	public bool isNetwrokAvailable ()
	{
		return true;
	}


	//daily bonus
	public string getTodaysDateStr ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getTodaysDateStr");
		}
		return string.Empty;
	}

	public bool isDateEquals (string lastDateStr)
	{
		// Date logic lives on the native side; off Android both date tests return false, and
		// getTodaysDateStr returns an empty string.
		if (curActivity != null)
		{
			object[] args = new string[1] {lastDateStr};
			return curActivity.Call<bool> ("isDateEquals", args);
		}
		return false;
	}

	public bool isDateAfter (string lastDateStr)
	{
		if (curActivity != null)
		{
			object[] args = new string[1] {lastDateStr};
			return curActivity.Call<bool> ("isDateAfter", args);
		}
		return false;
	}


	//get remaining time
	public string remainingTimeForNextMission ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("remainingTimeForNextMission");
		}
		// Fallback returned when no native activity exists.
		return "00:00";
	}

	public void reportGameLauchedOnNextDay ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("reportGameLauchedOnNextDay");
		}
	}

	public bool isTabletScreen ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<bool> ("isTabletScreen");
		}
		return false;
	}

	//youtube tutorial function
	public void openYoutubeTutorialVideo ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("openYoutubeTutorialVideo");
		}
	}

	//promo Function
	public void showAndroidPromoAd ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("showPromoAd");
		}
	}

	public void showPromoWithUpdatingCount ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("showPromoWithUpdatingCount");
		}
	}

	public string getPromoTitle ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getPromoTitle");
		}
		return string.Empty;
	}

	public string getPromoDesc ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getPromoDesc");
		}
		return string.Empty;
	}

	public string getPromoIconUrl ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getPromoIconUrl");
		}
		return string.Empty;
	}

	public string getPromoClickUrl ()
	{
		if (curActivity != null)
		{
			return curActivity.Call<string> ("getPromoClickUrl");
		}
		return string.Empty;
	}

	//for url open
	public void openUrl (string url)
	{
		// Every link helper here, including RateApp and the page links, ends in
		// Application.OpenURL.
		Application.OpenURL (url);
	}

	//for purchase
	public void buy_coins_1 ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("buy_coins_1");
		}
	}

	public void buy_coins_2 ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("buy_coins_2");
		}
	}

	public void buy_coins_3 ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("buy_coins_3");
		}
	}

	public void buy_ads_free ()
	{
		if (curActivity != null)
		{
			curActivity.Call ("buy_ads_free");
		}
	}

	public void buy_1_success ()
	{
	}

	public void buy_2_success ()
	{
	}

	public void buy_3_success ()
	{
	}

	public void buy_ads_free_success ()
	{
	}

	public void error_on_purchase ()
	{
	}

	public void low_ram_memory ()
	{
		Debug.Log ("PluginManager: Low Memory");
	}

	private bool IsAppInstalled (string bundleID)
	{
		AndroidJavaClass up = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject ca = up.GetStatic<AndroidJavaObject> ("currentActivity");
		AndroidJavaObject packageManager = ca.Call<AndroidJavaObject> ("getPackageManager");
		AndroidJavaObject launchIntent = null;
		try
		{
			// The package manager returns null when no launchable package has this id; an
			// exception is logged and treated the same way, as not installed.
			launchIntent = packageManager.Call<AndroidJavaObject> ("getLaunchIntentForPackage", bundleID);
		} catch (Exception ex)
		{
			Debug.Log ("GamePromoUI exception :: " + ex.Message);
		}

		if (launchIntent == null)
			return false;

		return true;
	}
}
