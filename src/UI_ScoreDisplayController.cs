/*
 * Fills the game-over score panel each time it is enabled. It adds this run's points from
 * PointsManager to the saved jem total, submits the score to the leaderboard, and shows the score,
 * jems, distance and best score. Other dialogs call reduceJemsCount and IncreaseJemsCount to
 * change the saved total and refresh the jem labels.
 */
using UnityEngine;
using UnityEngine.UI;


public class UI_ScoreDisplayController : MonoBehaviour {

	public Text    Score_Text;
	public Text    Star_Text;
	public Text    Distance_Text;
	public Text    TotalJems_Text;
	public Text    MoveIn_TotalJems_Text;
	public Text    MoveOut_TotalJems_Text;
	public Text    BestScore_Text;
	public GameObject BestScore_StampImage;
	public static UI_ScoreDisplayController Instance;

	void Awake () {
		Instance = this;
	}

	void OnEnable () {
		UpdatePlayerScore ();
	}

	void UpdatePlayerScore () {
		// Without saved data nothing is updated, not even the labels.
		if (PlayerPrefManager.Instance == null) { return; }

		// This runs on every enable, so the run's points are added to the stored total each time.
		int total_Jams = PlayerPrefManager.Instance.GetTotalJems();
		total_Jams += PointsManager.Instance.GetTotalPoints();
		PlayerPrefManager.Instance.SetTotalJems (total_Jams);
        
        TotalJems_Text.text = "" + total_Jams;
        MoveIn_TotalJems_Text.text=""+total_Jams;

		int total_score = PointsManager.Instance.getTotalScore();
		PluginManager.Instance.SubmitScoreToLeaderBoard(total_score);

        Score_Text.text = "" + total_score;
        Star_Text.text = "Jems : " + PointsManager.Instance.GetTotalPoints();
        Distance_Text.text = "   Distance : " + PointsManager.Instance.getDistanceTravelled_ForDisplay() + "mtr";

		int best_Score = PlayerPrefManager.Instance.GetBestScore();
        // Best scores count only above 500. A score of 800 with a best of 600 saves and shows 800.
        // A score of 400 with a best of 600 shows 600. With both at 500 or below, the best-score
        // text and stamp are hidden.
        if(total_score > 500 && total_score > best_Score){

            PlayerPrefManager.Instance.SetBestScore(total_score);
            BestScore_Text.text = "" + total_score;
            BestScore_Text.gameObject.SetActive(true);
            BestScore_StampImage.SetActive(true);
        }
        else if (best_Score > 500) {
            BestScore_Text.text = "" + best_Score;
            BestScore_Text.gameObject.SetActive(true);
            BestScore_StampImage.SetActive(true);
        }
        else{
            BestScore_Text.gameObject.SetActive(false);
            BestScore_StampImage.SetActive(false);
        }
    }

	void UpdateTotalGems(){

		int total_Jams = PlayerPrefManager.Instance.GetTotalJems();
		TotalJems_Text.text = "" + total_Jams;
		MoveIn_TotalJems_Text.text=""+total_Jams;
	}

	public void reduceJemsCount(int reduceJems){
		int total_Jams = PlayerPrefManager.Instance.GetTotalJems();
		total_Jams = total_Jams - reduceJems;        
		PlayerPrefManager.Instance.SetTotalJems (total_Jams);
		UpdateTotalGems();
	}

	public void IncreaseJemsCount(int incrementJem){
		int total_Jams = PlayerPrefManager.Instance.GetTotalJems();
		total_Jams = total_Jams + incrementJem;
		PlayerPrefManager.Instance.SetTotalJems (total_Jams);
		UpdateTotalGems ();
	}

}
