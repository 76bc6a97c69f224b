/*
 * Shield pickup: when a Player enters, it spawns Effect for 0.5 s, hides itself and calls
 * ShieldActiviaction on the assigned controller.
 */
using UnityEngine;

public class ShieldPower : MonoBehaviour
{
    public GameObject Effect;
    public CharacterController2D _controller; 

    public void OnTriggerEnter2D(Collider2D other)
    {
        var player = other.GetComponent<Player>();
        if(player == null)
        { return; }

        GameObject _Particle_Effect = Instantiate(Effect, transform.position, transform.rotation);
        Destroy(_Particle_Effect,0.5f);

        this.gameObject.SetActive(false);

        _controller.ShieldActiviaction();
    }
}
