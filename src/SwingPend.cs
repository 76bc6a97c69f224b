/*
 * Swings the object about its z axis between +angle and -angle degrees.
 */
using UnityEngine;

public class SwingPend : MonoBehaviour {

    private Quaternion qStart;
    private Quaternion qEnd;
    public float angle = 40.0f;
    public float speed = 1.5f; 

    void Start () {
        qStart = Quaternion.AngleAxis(angle, Vector3.forward);
        qEnd = Quaternion.AngleAxis(-angle, Vector3.forward);
    }
	
	void Update () {        
        // Sine is remapped from -1..1 to 0..1; at 0.5 the object is upright.
        transform.rotation = Quaternion.Lerp(qStart, qEnd, (Mathf.Sin(Time.time * speed) + 1.0f)/2.0f);        
    }
}
