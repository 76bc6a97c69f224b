using UnityEngine;

/// <summary>
/// The player's 2D controller. Every frame it applies gravity and moves its object by its
/// velocity. While HandleCollisions is on it stops against solid (non-trigger) colliders below,
/// above and at the sides; while it is off (a dead player) it falls through everything.
/// </summary>
public class CharacterController2D : MonoBehaviour
{
    // Edges are tested this much inside the box, so a box resting on the ground is no wall.
    private const float SkinWidth = .02f;

    public float Gravity = -25f;
    public float JumpMagnitude = 12f;
    public float ShieldTime = 5f;

    public ControllerState2D State { get; private set; }
    public Vector2 Velocity { get { return _velocity; } }
    public bool HandleCollisions { get; set; }
    public bool CanJump { get { return State.IsGrounded; } }
    public bool IsShieldActivited { get; private set; }

    private Vector2 _velocity;
    private BoxCollider2D _boxCollider;

    public CharacterController2D()
    {
        State = new ControllerState2D();
        HandleCollisions = true;
    }

    public void Awake()
    {
        _boxCollider = GetComponent<BoxCollider2D>();
    }

    public void SetForce(Vector2 force)
    {
        _velocity = force;
    }

    public void SetHorizontalForce(float x)
    {
        _velocity.x = x;
    }

    public void SetVerticalForce(float y)
    {
        _velocity.y = y;
    }

    public void Jump()
    {
        SetVerticalForce(JumpMagnitude);
        SoundManager.Instance.PlayJumpAudio();
    }

    /// <summary>
    /// The shield lasts ShieldTime seconds; a second pickup starts the time again.
    /// </summary>
    public void ShieldActiviaction()
    {
        IsShieldActivited = true;
        CancelInvoke();
        Invoke("ShieldDeactivation", ShieldTime);
    }

    void ShieldDeactivation()
    {
        IsShieldActivited = false;
    }

    public void LateUpdate()
    {
        _velocity.y += Gravity * Time.deltaTime;
        Move(_velocity * Time.deltaTime);
    }

    private void Move(Vector2 delta)
    {
        State.IsGrounded = false;
        if (HandleCollisions)
        {
            delta.x = MoveHorizontally(delta.x);
            delta.y = MoveVertically(delta);
        }
        transform.position = transform.position + (Vector3)delta;
    }

    private float MoveHorizontally(float dx)
    {
        if (dx == 0)
            return 0;

        Bounds box = _boxCollider.bounds;
        float front = dx > 0 ? box.max.x : box.min.x;
        var size = new Vector2(Mathf.Abs(dx), box.max.y - box.min.y - 2 * SkinWidth);
        foreach (var hit in SolidsIn(new Vector2(front + dx / 2, (box.min.y + box.max.y) / 2), size))
        {
            // A collider the box is already inside is no wall.
            float gap = dx > 0 ? hit.bounds.min.x - front : hit.bounds.max.x - front;
            if (dx > 0 && gap >= -SkinWidth && gap < dx || dx < 0 && gap <= SkinWidth && gap > dx)
            {
                dx = dx > 0 ? Mathf.Max(gap, 0) : Mathf.Min(gap, 0);
                _velocity.x = 0;
            }
        }
        return dx;
    }

    private float MoveVertically(Vector2 delta)
    {
        float dy = delta.y;
        Bounds box = _boxCollider.bounds;
        float front = dy > 0 ? box.max.y : box.min.y;
        var size = new Vector2(box.max.x - box.min.x - 2 * SkinWidth, Mathf.Abs(dy) + SkinWidth);
        Collider2D ground = null;
        foreach (var hit in SolidsIn(new Vector2((box.min.x + box.max.x) / 2 + delta.x, front + dy / 2), size))
        {
            // Of two tops at the same height, a jump platform is the one landed on.
            if (dy <= 0 && hit.bounds.max.y <= front + SkinWidth
                && (hit.bounds.max.y - front > dy || hit.bounds.max.y - front == dy && hit.GetComponent<JumpPlatform>() != null))
            {
                dy = hit.bounds.max.y - front;
                ground = hit;
            }
            else if (dy > 0 && hit.bounds.min.y >= front - SkinWidth && hit.bounds.min.y - front < dy)
            {
                dy = Mathf.Max(hit.bounds.min.y - front, 0);
                _velocity.y = 0;
            }
        }

        if (ground != null)
        {
            State.IsGrounded = true;
            _velocity.y = 0;
            var platform = ground.GetComponent<JumpPlatform>();
            if (platform != null)
            {
                platform.ControllerEnter2D(this);
                SoundManager.Instance.PlayHighJumpAudio();
            }
        }
        return dy;
    }

    private System.Collections.Generic.IEnumerable<Collider2D> SolidsIn(Vector2 centre, Vector2 size)
    {
        foreach (var hit in Physics2D.OverlapBoxAll(centre, size, 0))
        {
            if (hit.gameObject != gameObject && hit.transform.parent != transform)
                yield return hit;
        }
    }
}

/// <summary>
/// What the controller found in its last move.
/// </summary>
public class ControllerState2D
{
    public bool IsGrounded { get; set; }
}
