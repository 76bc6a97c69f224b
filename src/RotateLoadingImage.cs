/*
 * Spins an image about the z axis to show loading.
 */
using UnityEngine;

public class RotateLoadingImage : MonoBehaviour {

    public float speed = 300;

    private void Update() {
        // Turns by speed degrees per second, 300 by default, independent of frame rate.
        transform.Rotate(Vector3.back * speed * Time.deltaTime);
    }

}
