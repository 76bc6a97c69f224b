/*
 * Game-over dialog that offers to spend saved jems to keep playing. ShowDialog clears the tap
 * guard, shows the required amount and fades in. A yes tap with too few jems opens dialog 2.
 * Otherwise a gem icon flies five times, each flight taking away a fifth of the cost; then the
 * panel fades out and the game continues one second later. A no tap fades out and closes dialog 1
 * after a second.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_UseJemsToPlayAgainController : MyDialog
{
	public static UI_UseJemsToPlayAgainController Instance;

	public Animator UseJemsToPlayAgainAnimation;
	public GameObject DestinationPoint_B;
	public GameObject MoveInGem_A;
	public Text requiredJemCount;

	// Set on the first tap until the dialog shows again, so a second tap spends nothing more.
	bool isSpendingJems;

	void Awake () {
		Instance = this;
	}

	public override void ShowDialog ()
	{
		isSpendingJems = false;
		UseJemsToPlayAgainAnimation.enabled = false;
		requiredJemCount.text=""+PointsManager.Instance.getRequiredJemsToPlayAgain();
		PlayGameOverUseJemsToPlayAgainFadeInAnimation();    	
    }    

	public void PlayGameOverUseJemsToPlayAgainFadeInAnimation(){
		UseJemsToPlayAgainAnimation.enabled = true;
		UseJemsToPlayAgainAnimation.Play ("GameOverUseGemsToPlayAgainPanel_FadeIn");
	}

	public void PlayGameOverUseJemsToPlayAgainFadeOutAnimation(){
		UseJemsToPlayAgainAnimation.Play ("GameOverUseJemsToPlayAgainPanel_FadeOut");
	}

	public void OnClickYes_UseGems(){
		if (isSpendingJems) { return; }

		int total_Jams = PlayerPrefManager.Instance.GetTotalJems();
		if (total_Jams < PointsManager.Instance.getRequiredJemsToPlayAgain ()) {

			UI_Manager.Instance.ShowDialog (2);// Jems  not enough 

		} else {

			SoundManager.Instance.PlayButtonClickAudio();
			isSpendingJems = true;
			StartCoroutine(StartJem_MoveInAnimation());
		} 
	}	

	public void OnClickNo_UseGems(){
		SoundManager.Instance.PlayButtonClickAudio();
        PlayGameOverUseJemsToPlayAgainFadeOutAnimation();
		Invoke("MakeADelay_OnClickNo", 1.0f);	
	}

	void MakeADelay_OnClickNo(){
		CancelInvoke ();
		UI_Manager.Instance.DisableDialog (1);
	}

    IEnumerator StartJem_MoveInAnimation()
    {        
		Vector3 pointA = MoveInGem_A.transform.position;
		Vector3 pointB = DestinationPoint_B.transform.position;

		// Integer division: a cost of 50 takes 10 five times, and a cost of 52 also takes 10 each
		// time, 50 in all.
		int reduceJems = PointsManager.Instance.getRequiredJemsToPlayAgain () / 5;

		for (int count = 1; count <= 5; count++) {
			yield return StartCoroutine(MoveObject(MoveInGem_A.transform, pointA, pointB, 0.2f));	
			UI_ScoreDisplayController.Instance.reduceJemsCount(reduceJems);
        }
		           
        PlayGameOverUseJemsToPlayAgainFadeOutAnimation();
        Invoke("MakeADelay_OnClickYes", 1.0f);        
    }

	
    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time){
        var i = 0.0f;
        // i grows by deltaTime/time, so a move lasts about time seconds. Vector3.Lerp clamps an i
        // above 1 to 1, which leaves the object exactly at endPos.
        var rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    }

	void MakeADelay_OnClickYes(){
		// CancelInvoke clears any other pending Invoke calls on this component before the game
		// continues.
		CancelInvoke ();
		UI_Manager.Instance.ContinueGame ();  
	}

}
