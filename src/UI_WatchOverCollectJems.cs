/*
 * Reward dialog that adds jems. ShowDialog clears the tap guard, shows the saved jem total and
 * fades in. A collect tap flies a gem icon ten times and adds 5 jems per flight; the panel then
 * fades out and dialog 3 closes a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_WatchOverCollectJems : MyDialog
{
    public static UI_WatchOverCollectJems Instance;

    public Animator WatchOverCollectJemsAnimation;    
    public Text MoveOut_TotalJems_Text;    
    public GameObject DestinationPoint_B;
    public GameObject MoveInGem_A;

	// Set on the first tap until the dialog shows again, so a second tap adds nothing more.
	bool isCollectingJems;

	void Awake () {
		Instance = this;
	}

	public override void ShowDialog ()
	{
		isCollectingJems = false;
		Debug.Log ("UI_WatchOverCollectJems - ShowDialog");
		MoveOut_TotalJems_Text.text = ""+PlayerPrefManager.Instance.GetTotalJems();

		WatchOverCollectJemsAnimation.enabled = false;
		PlayWatchOverCollectJemsPanelFadeInAnimation ();
    }         
            
	public void PlayWatchOverCollectJemsPanelFadeInAnimation(){
		WatchOverCollectJemsAnimation.enabled = true;
		WatchOverCollectJemsAnimation.Play ("WatchOverCollectJemsFadeIn");
	}

	public void PlayWatchOverCollectJemsPanelFadeOutAnimation(){
		WatchOverCollectJemsAnimation.enabled = true;
		WatchOverCollectJemsAnimation.Play ("WatchOverCollectJemsFadeOut");
	}

	public void OnClickCollectJems(){		
		if (isCollectingJems) { return; }
		isCollectingJems = true;
		StartCoroutine(StartJem_MoveInAnimation());
	}
   
    IEnumerator StartJem_MoveInAnimation()
    {
		Vector3 pointA = MoveInGem_A.transform.position;
		Vector3 pointB = DestinationPoint_B.transform.position;

		// Ten flights of 0.1 seconds at 5 jems each give 50 jems over about one second, and the
		// label is refreshed after each step.
		for (int count = 1; count <= 10; count++) {
            yield return StartCoroutine(MoveObject(MoveInGem_A.transform, pointA, pointB, 0.1f));

            UI_ScoreDisplayController.Instance.IncreaseJemsCount(5);        
            // IncreaseJemsCount saves the new total, so the label reads it back from saved data.
            MoveOut_TotalJems_Text.text="" + PlayerPrefManager.Instance.GetTotalJems();            
        }

		PlayWatchOverCollectJemsPanelFadeOutAnimation ();
		Invoke ("MakeADelay_ToDisableDialog", 1.0f);       
    }

    
    /// <summary>
    /// i rises by deltaTime/time, so each flight lasts about time seconds. Lerp clamps the final
    /// overshoot so the icon ends on endPos, and each flight restarts from pointA.
    /// </summary>
    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){
        var i = 0.0f;
        var rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

    void MakeADelay_ToDisableDialog(){
		// Clears other pending Invoke calls on this component before closing.
		CancelInvoke ();
        UI_Manager.Instance.DisableDialog (3);
    }

}
