/*
 * Kills the player via GameManager when a Player-tagged collider enters this trigger.
 */
using UnityEngine;

public class InstaKill : MonoBehaviour
{
    public void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "Player")
        {
            GameManager.Instance.KillPlayer();
        }
    }
}
