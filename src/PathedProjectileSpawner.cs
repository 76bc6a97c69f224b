using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fires ProjectilePrefab from this position toward Destination every FireRate seconds, and owns
/// every projectile it creates.
/// </summary>
public class PathedProjectileSpawner : MonoBehaviour {

    public Transform Destination;
    public GameObject ProjectilePrefab;
    public GameObject SpawnEffect;
    public float Speed;
    public float FireRate;
    public Animator Animator;


    GameObject BlastEffect;
    float _nextShotInSeconds;
    List<GameObject> ProjectileSpikeCreated = new List<GameObject>();

	public void Start () {
        // The first shot comes FireRate seconds after start, not at once.
        _nextShotInSeconds = FireRate;

        if (SpawnEffect != null)
        {
            BlastEffect = Instantiate(SpawnEffect, transform.position, transform.rotation);
        }

    }


    /// <summary>
    /// Projectiles still in flight are destroyed too, so disabling the spawner clears all of its
    /// shots.
    /// </summary>
    void OnDisable()
    {
        for (int i = 0; i < ProjectileSpikeCreated.Count; i++)
        {
            Destroy(ProjectileSpikeCreated[i]);
        }

        ProjectileSpikeCreated.Clear();

        // Only hidden, so the next shot after a re-enable shows it again; it goes at destroy.
        if(BlastEffect)
        {
            BlastEffect.SetActive(false);
        }
    }

    void OnDestroy()
    {
        if(BlastEffect)
        {
            Destroy(BlastEffect);
        }
    }


    public void LateUpdate()
    {
        // we countdown all the time
        _nextShotInSeconds -= Time.deltaTime;

        // and if it's not time to shoot, we exit
        if (_nextShotInSeconds > 0)
        {
            return;
        }

        // if it's time to shoot, we reinitialize our countdown
        _nextShotInSeconds = FireRate;

        // and instantiate a new projectile
        GameObject newProjectile = Instantiate(ProjectilePrefab, transform.position, transform.rotation);

        // finally we pass it some parameters
        newProjectile.GetComponent<PathedProjectile>().Initalize(Destination, Speed);


        ProjectileSpikeCreated.Add(newProjectile);

        if(BlastEffect!=null)
        {
            // Turning the effect off and on again restarts it on every shot.
            BlastEffect.SetActive(false);
            BlastEffect.SetActive(true);
        }

        if (Animator != null)
        {
            Animator.SetTrigger("Fire");
        }
    }

    public void OnDrawGizmos()
    {
        
    }
}
