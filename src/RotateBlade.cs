using UnityEngine;

public class RotateBlade : MonoBehaviour
{

    public float speed = 300f;
    // Update is called once per frame
    void Update()
    {
        // Speed is in degrees per second about the z axis, so 300 is just under one turn a second.
        transform.Rotate(Vector3.forward * speed * Time.deltaTime);
    }
}
