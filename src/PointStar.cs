/*
 * Star pickup: when an object tagged Player enters the trigger, it hides itself, plays the pickup
 * sound, adds PointsToAdd to PointsManager and shows the player's effect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PointStar : MonoBehaviour, IPlayerRespawnListener
{
    public GameObject Effect;
    public int PointsToAdd=1;

    public void OnTriggerEnter2D(Collider2D other)
    {
        if(other.tag == "Player")
        {
            this.gameObject.SetActive(false);

            SoundManager.Instance.PlayPickUpStarAudio();
            PointsManager.Instance.AddPoints(PointsToAdd);
            Player.Instance.ShowStarCollectEffect();
        }
    }


    IEnumerator PlayerPickedStar()
    {
        SoundManager.Instance.PlayPickUpStarAudio();
        PointsManager.Instance.AddPoints(PointsToAdd);
        Player.Instance.ShowStarCollectEffect();

        yield return null;
    }

    public void OnPlayerRespawnInThisCheckpoint(CheckPoint checkpoint, Player player)
    {
        // Respawning at a checkpoint shows the star again, so it can be collected again.
        this.gameObject.SetActive(true);
    }
}
