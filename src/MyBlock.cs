/*
 * A block that reports where it ends along the x axis.
 */
using UnityEngine;

public class MyBlock : MonoBehaviour
{

    public float length;
    public bool isActive;

    public float getBlockLength(){
        // Gives the right edge in world x, for example a position of 12 with length 50 gives 62.
        return transform.position.x + length;
    }

}
