/*
 * Drives a drag control on the left half of the screen. Drag_Start must come before Drag_On has
 * any effect. Each drag step compares the pointer with its previous x, turns the player left or
 * right, and moves this object after the pointer within 60 units of its start. Drag_End puts it
 * back and stops the player.
 */
using UnityEngine;

public class PlayerMoveController : MonoBehaviour {

    private Vector3 StartPos;
    private Vector3 CurrentPos;
    private Vector3 PreviousPos;
    private bool DragStart;
    /// <summary>
    /// The smallest horizontal move, in pixels, that counts as a change of direction.
    /// </summary>
    private float Offset = 1;
    private bool Right = true;


    private void Start()
    {
        StartPos = transform.position;
    }

	
	public void Drag_On() {
        if (!DragStart)
        {
            return;
        }

        // Pointer positions on the right half are ignored without updating PreviousPos.
        if (Input.mousePosition.x > Screen.width / 2)
        {
            return;
        }
        // Movement is measured between consecutive Drag_On calls, not from the drag's start.
        PreviousPos = CurrentPos;
        CurrentPos = Input.mousePosition;
        if (CurrentPos.x > PreviousPos.x + Offset)
        {
            Right = true;
            Player.Instance.PlayerFlip_Right_Press();
            // For example, with a start x of 100, a pointer moving from 120 to 140 turns the
            // player right and moves this object to 140, because 140 < 160. A pointer at 170 only
            // turns the player.
            if (CurrentPos.x < StartPos.x + 60)
            {
                transform.position = new Vector3(CurrentPos.x, StartPos.y, StartPos.z);
            }
        }
        else if (CurrentPos.x < PreviousPos.x - Offset)
        {
            Right = false;
            Player.Instance.PlayerFlip_Left_Press();
            if (CurrentPos.x > StartPos.x - 60)
            {
                transform.position = new Vector3(CurrentPos.x, StartPos.y, StartPos.z);
            }
        }
        else
        {
        }
    }

    public void Drag_End() {
        transform.position = StartPos;
        Player.Instance.Stop_Player_Run();
        DragStart = false;
        // Resetting both positions to the start means the first step of the next drag is measured
        // from the resting position.
        CurrentPos = StartPos;
        PreviousPos = StartPos;
    }

    public void Drag_Start() {
        DragStart = true;
        CurrentPos = StartPos;
        PreviousPos = StartPos;
    }
}
