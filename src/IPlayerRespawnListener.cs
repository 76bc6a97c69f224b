/*
 * Declares a callback through which an object is told that a player respawned at a given
 * checkpoint.
 */
using UnityEngine;

public interface IPlayerRespawnListener
{
	void OnPlayerRespawnInThisCheckpoint (CheckPoint checkpoint, Player player);
}
