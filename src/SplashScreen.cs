/*
 * Counts launches in PlayerPrefs, keeps the count in NumberOfLaunch for other code, then loads
 * StartScreen after two seconds.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
	public static int NumberOfLaunch;
	const string Key_Game_Launch = "Key_Game_Launch";
	// Use this for initialization
	void Start ()
	{
		NumberOfLaunch = PlayerPrefs.GetInt (Key_Game_Launch, 0);
		NumberOfLaunch++;
		PlayerPrefs.SetInt (Key_Game_Launch, NumberOfLaunch);

		Invoke ("CallStartScreen", 2f);
	}

	public void CallStartScreen ()
	{
		// Cancels the pending timed call so an early manual call does not load the scene twice.
		CancelInvoke ();
		Application.LoadLevel ("StartScreen");
	}
}
