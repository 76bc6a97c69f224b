/*
 * Each late frame, sets the camera's x to the target's x, but lets it move left only while the
 * target stays past a bound that callers raise.
 */
using UnityEngine;

public class PlayerFollower : MonoBehaviour {
    
    public Transform mTargetToFollow;
    public static PlayerFollower Instance;
    private float LastBoundX;
    public float Offset = 9;
    /// <summary>
    /// While false the camera holds still; GameManager clears it for the half second of a death.
    /// </summary>
    public bool IsFollowing { get; set; } = true;
    
    void Awake()
    {
        Instance = this;        
    }
    
    void Start () {
        LastBoundX = transform.position.x;
    }

    void LateUpdate() {
        if (!IsFollowing) return;
        Vector3 newPosition = transform.position;
        newPosition.x = mTargetToFollow.position.x;

        // Moves right freely; moves left only while the target is still past LastBoundX.
        if(newPosition.x > transform.position.x || newPosition.x > LastBoundX) {
            transform.position = newPosition;
        }            
    }

    public void UpdatePlayerFollowLastBound(float xPos)
    {
        if(xPos > LastBoundX)
        {
            // Example: bound 0, xPos 5 and Offset 9 give a bound of 14.
            LastBoundX = xPos + Offset;
        }
    } 
}
