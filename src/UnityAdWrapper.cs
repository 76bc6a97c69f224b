using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// This object survives scene loads, and a copy that wakes after a reload destroys itself.
/// </summary>
public class UnityAdWrapper : MonoBehaviour
{
	public static UnityAdWrapper Instance;

	void Awake ()
	{
		// A copy from a reloaded scene goes, so only the first one persists.
		if (Instance != null)
		{
			Destroy(gameObject);
			return;
		}
		Instance = this;
		DontDestroyOnLoad (this);
	}

	// Use this for initialization
	void Start ()
	{

	}

	//---Interstitial Ad
	public bool isInterstitialPictureAdReady ()
	{
		return Advertisement.IsReady ("pictureZone");
	}

	public void showInterstitialPictureAd()
	{
		var options = new ShowOptions { resultCallback = result =>
			{
				Debug.Log (result.ToString ());
			}
		};
		Advertisement.Show ("pictureZone", options);
	}

	//--Reward Ad
	public bool isRewardVideoReady ()
	{
		return Advertisement.IsReady ("rewardedVideo");
	}


	public void ShowVideoReward_ToContinueGame ()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			// The callback runs for every result, whether finished, skipped or failed. The game
			// continues even when the video was not watched to the end.
			var options = new ShowOptions { resultCallback = result =>
				{
					Debug.Log (result.ToString ());
					Player.Instance.ContinueGame ();
				}
			};
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	public bool isNormalVideoReady ()
	{
		// IsReady with no argument checks the default placement, not "rewardedVideo".
		return Advertisement.IsReady ();
	}

	public void ShowNormal_VideoAd ()
	{
		if (Advertisement.IsReady ())
		{
			Advertisement.Show ();
		}
	}

	public void ShowVideoAD_withoutSkip_HomeScreen ()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = result =>
				{
					// Dialog 6 opens whatever the ad result was.
					HomeScreenUIManager.Instance.ShowDialog (6);
				}
			};
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	public void ShowVideoAD_withoutSkip_GameOver ()
	{
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = result =>
				{
					Debug.Log (result.ToString ());
					// Dialog 3 opens for any result, skipped or failed included.
					UI_Manager.Instance.ShowDialog (3);
				}
			};
			Advertisement.Show ("rewardedVideo", options);
		}
	}
}
