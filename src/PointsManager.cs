/*
 * Keeps the run's score across scene loads. Star points and best distance are static, and a single
 * instance polls the player once per second. Total score is points × 10 plus distance × 10, plus
 * ObjectManager's bonus and PreviousScore. Reset_For_Continue moves the current score into
 * PreviousScore before a continue, while Reset_SO clears everything for a new game.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;

public class PointsManager : MonoBehaviour
{
    public static int Points { get; private set; }

    /// <summary>
    /// Static fields outlive a destroyed instance, so a reload keeps the totals until Reset_SO
    /// runs.
    /// </summary>
    static int distanceTravelled_Previous = 0;
    static int No_Of_PlayAgain = 0;
    static int PreviousScore = 0;


    static float distanceTravelled = 0;
    public static PointsManager Instance;

    private int playAgainJem_Needed = 10;

    public void Awake()
    {
        // A copy from a reloaded scene goes, so only the first one persists.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;

        DontDestroyOnLoad(this);
    }


    public void Start()
    {
       StartCoroutine(UpdateInLoop());
    }

    IEnumerator UpdateInLoop()
    {
        while(true)
        {
            if(Player.Instance._isPlayerRunning)
            {
                // Distance is x minus 12 and only the maximum is kept: x = 50 gives 38, and moving
                // back to x = 40 leaves 38.
                float _CurrentDistance = Player.Instance.transform.position.x - 12f;
                if (_CurrentDistance > distanceTravelled)
                {
                    distanceTravelled = _CurrentDistance;
                }
            }

            yield return new WaitForSeconds(1);
        }
    }

    public int getDistanceTravelled_ForDisplay()
    {
        // Adds the distance from before the last continue so the displayed figure keeps growing.
        return (int)distanceTravelled + distanceTravelled_Previous;
    }

    public void incrementJemsPlayingAgain()
    {
        No_Of_PlayAgain = No_Of_PlayAgain + 1;
    }

    public int getRequiredJemsToPlayAgain()
    {
        // The cost rises by 10 for each continue: after 2 continues it is 10 + 2 × 10 = 30.
        return playAgainJem_Needed + No_Of_PlayAgain * playAgainJem_Needed;
    }


    public void Reset_For_Continue()
    {
        PreviousScore = getTotalScore();
        // The stars are inside PreviousScore now, so they count from 0 again after the respawn.
        Points = 0;
        distanceTravelled_Previous = (int)distanceTravelled;
        distanceTravelled = 0;
    }


    public static void Reset_SO()
    {
        PreviousScore = 0;
        No_Of_PlayAgain = 0;
        Points = 0;
        distanceTravelled = 0;
        distanceTravelled_Previous = 0;
    }

    public void ResetPoints(int points)
    {
        Points = points;
    }

    public void AddPoints(int pointsToAdd)
    {
        Points += pointsToAdd;
    }

    public int GetTotalPoints()
    {
        return Points;
    }


    int getDistanceTravelled_ForScoreCalculation()
    {
        return (int)distanceTravelled;
    }


    public int getTotalScore()
    {
        // Points 3, distance 38, bonus 5 and previous 100 give 30 + 380 + 5 + 100 = 515.
        return (GetTotalPoints() * 10) + (getDistanceTravelled_ForScoreCalculation()*10) + ObjectManager.Instance.getBonusScore() + PreviousScore;
    }

}
