using UnityEngine;

/// <summary>
/// A projectile fired by PathedProjectileSpawner. It flies straight to its destination at its
/// speed and is destroyed on arrival.
/// </summary>
public class PathedProjectile : MonoBehaviour
{
    private Transform _destination;
    private float _speed;

    public void Initalize(Transform destination, float speed)
    {
        _destination = destination;
        _speed = speed;
    }

    public void Update()
    {
        transform.position = Vector3.MoveTowards(transform.position, _destination.position, Time.deltaTime * _speed);

        if ((_destination.position - transform.position).magnitude > .01f)
            return;

        Destroy(gameObject);
    }
}
