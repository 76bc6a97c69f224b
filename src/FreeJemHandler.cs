/*
 * Shows the free-gems button as live only while a reward video is ready, checking at start, after
 * 3 seconds, then every 5 seconds while the object is active.
 */
using UnityEngine;

public class FreeJemHandler : MonoBehaviour
{
	public GameObject freeJemMask;
	public Animator freeJemAnimator;

	// Use this for initialization
	void Start ()
	{
		updateStatus ();
		Invoke ("checkPromoVideoReady", 3);
	}


	void updateStatus ()
	{
		if (PluginManager.Instance.isVideoReady_ForFreeCoins ())
		{
			freeJemMask.SetActive (false);
			freeJemAnimator.enabled = true;
		}
		else
		{
			freeJemMask.SetActive (true);
			freeJemAnimator.enabled = false;
		}
	}

	void checkPromoVideoReady ()
	{
		CancelInvoke ();
		if (this.gameObject.activeSelf)
		{
			updateStatus ();
			Invoke ("checkPromoVideoReady", 5);
		}
	}
}
