/*
 * Marks a respawn point that moves a player to its own transform and then notifies each respawn
 * listener registered with it.
 */
using System.Collections.Generic;
using UnityEngine;

public class CheckPoint : MonoBehaviour
{
    List<IPlayerRespawnListener> _listener;

    public void Awake()
    {
        _listener = new List<IPlayerRespawnListener>();
    }

    public void PlayerLeftCheckPoint()
    {
    }

    public void SpawnPlayer(Player player)
    {
        // The player is placed before listeners are notified, so they see the player already at
        // this checkpoint.
        player.RespawnAt(transform);
        
        foreach (var listener in _listener)
        {
            listener.OnPlayerRespawnInThisCheckpoint(this, player);
        }
    }

    public void AssignObjectToCheckPoint(IPlayerRespawnListener listener)
    {
        _listener.Add(listener);
    }
}
