/*
 * Runs a 2D side-scrolling character whose inputs (touch swipes and taps in swipe mode, or the
 * public button handlers) set a direction of -1, 0 or 1 in _normalizedHorizontalSpeed. Each Update
 * eases the CharacterController2D's horizontal force toward that direction times MaxSpeed and
 * feeds grounded, dead and speed values to the Animator. On enable only the Player_List child
 * chosen by the static Player_Index is shown, and the root collider takes its shape. Kill stores
 * the position and launches the body upward; ContinueGame later respawns there, while RespawnAt
 * moves it to a checkpoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player : MonoBehaviour
{
    public int Health { get; private set; }
    public bool IsDead { get; private set; }

    /// <summary>
    /// Public gate for all movement: while false, Update holds horizontal force at zero, and
    /// PointsManager only samples distance while it is true; direction input sets it and Kill and
    /// both respawns clear it.
    /// </summary>
    public bool _isPlayerRunning;

    public float MaxSpeed = 8;
    public float SpeedAccelerationOnGround = 10f;
    public float SpeedAccelerationInAir = 5f;
    public int Maxhealth = 100;

    private bool _isFacingRight;
    private CharacterController2D _controller;
    /// <summary>
    /// Target direction: -1 left, 0 stop, 1 right, multiplied by MaxSpeed in Update.
    /// </summary>
    private float _normalizedHorizontalSpeed;
    /// <summary>
    /// Written by Kill and read by ContinueGame, so a continue returns the body to where it died.
    /// </summary>
    private Vector3 PlayerDeathPosition;

    [HideInInspector]
    public Animator Animator;

    public GameObject StarCollectEffect;

    public static Player Instance;


    public List<GameObject> Player_List = new List<GameObject>();
    /// <summary>
    /// Static, so the chosen skin keeps its value across scene loads; it must be a valid index into
    /// Player_List or OnEnable throws.
    /// </summary>
    public static int Player_Index = 0;

    public void Awake()
    {
        Instance = this;
        _controller = GetComponent<CharacterController2D>();
        // Facing comes from the sign of the x scale; Flip recomputes it after each mirror, so the
        // two never drift apart.
        _isFacingRight = transform.localScale.x > 0;
    }


    void OnEnable()
    {
        // Hides every skin first so that exactly the indexed one is left active.
        for (int i = 0; i < Player_List.Count; i++)
        {
            Player_List[i].SetActive(false);
        }
        Player_List[Player_Index].SetActive(true);

        Animator = Player_List[Player_Index].GetComponent<Animator>();

        BoxCollider2D _ActiveBoxCollider = Player_List[Player_Index].GetComponent<BoxCollider2D>();
        BoxCollider2D _PlayerBoxCollider = this.gameObject.GetComponent<BoxCollider2D>();

        // The root collider takes the skin's size and offset, and the skin's own collider is
        // turned off so only one collider hits things.
        if (_ActiveBoxCollider != null && _PlayerBoxCollider != null)
        {
            _PlayerBoxCollider.size = _ActiveBoxCollider.size;
            _PlayerBoxCollider.offset = _ActiveBoxCollider.offset;
            _ActiveBoxCollider.enabled = false;
        }
    }


    public void Update()
    {
        if (!IsDead)
        {
            if(!IsDead)
            {
                // Touch is read only in swipe mode; otherwise movement comes through the button
                // handlers.
                if (PlayerControl_Settings.isSwipeMode)
                {
                    HandleTouchInput();
                }
            }
        }



        // Runs even when dead, so Animator must already be set by OnEnable.
        Animator.SetBool("IsGrounded", _controller.State.IsGrounded);
        Animator.SetBool("IsDead", IsDead);


        // Not running forces a stop; the animator speed still comes from actual velocity, so it
        // falls to zero as the body halts.
        if (!_isPlayerRunning)
        {
            _controller.SetHorizontalForce(0);
            Animator.SetFloat("Speed", Mathf.Abs(_controller.Velocity.x) / MaxSpeed);
            return;
        }

        var acceleration = _controller.State.IsGrounded ? SpeedAccelerationOnGround : SpeedAccelerationInAir;
        
        if(IsDead)
        {
            _controller.SetHorizontalForce(0);
        }
        else
        {
            // Lerp with t = deltaTime * acceleration: velocity 0, target 1 * 8 = 8, deltaTime 0.02
            // and ground acceleration 10 give t = 0.2, so the new force is 1.6. Since t is clamped
            // at 1, a long frame snaps straight to the target.
            _controller.SetHorizontalForce(Mathf.Lerp(_controller.Velocity.x, _normalizedHorizontalSpeed * MaxSpeed, Time.deltaTime * acceleration));
        }

        Animator.SetFloat("Speed", Mathf.Abs(_controller.Velocity.x) / MaxSpeed);
    }

    public void FinishLevel()
    {
        // Disabling this component stops Update, so no later input can move the body.
        enabled = false;
        _controller.enabled = false;
        _controller.SetHorizontalForce(0);
        Animator.SetFloat("Speed", Mathf.Abs(_controller.Velocity.x) / MaxSpeed);
    }


    public void Kill()
    {
        PlayerDeathPosition = this.gameObject.transform.position;

        // With collisions and the collider off, the upward force of 15 makes the body rise and
        // then fall through the level.
        _controller.HandleCollisions = false;
        GetComponent<Collider2D>().enabled = false;


        IsDead = true;
        Health = 0;
        _isPlayerRunning = false;

        _controller.SetForce(new Vector2(0, 15));
    }

    public void RespawnAt(Transform spwanPoint)
    {
        // Respawns always face right.
        if (!_isFacingRight)
            Flip();

        IsDead = false;
        _isPlayerRunning = false;
        GetComponent<Collider2D>().enabled = true;
        _controller.HandleCollisions = true;
        Health = Maxhealth;

        transform.position = spwanPoint.position;
    }

    public void RespawnAtDeadPosition(Vector3 RespwanPosition)
    {
        // Motion is zeroed before the teleport so the body does not carry its old speed to the new
        // spot.
        _normalizedHorizontalSpeed = 0;
        _controller.SetHorizontalForce(0);
        Animator.SetFloat("Speed", Mathf.Abs(_controller.Velocity.x) / MaxSpeed);

        _controller.ShieldActiviaction();

        transform.position = RespwanPosition;
        GetComponent<Collider2D>().enabled = true;
        _controller.HandleCollisions = true;

        // IsDead stays true for 0.5 s, so Update ignores touches until RespwanPlayerByDelay clears
        // it.
        Invoke("RespwanPlayerByDelay", 0.5f);
    }

    public void RespwanPlayerByDelay()
    {
        // CancelInvoke removes every pending Invoke on this component, not just this one.
        CancelInvoke();

        if (!_isFacingRight)
            Flip();

        IsDead = false;
        _isPlayerRunning = false;
        Health = Maxhealth;
    }

    /// <summary>
    /// Each call reverses the character: facing left it runs right, facing right it runs left, and
    /// it flips either way. FlipLeft and FlipRight below have the same body.
    /// </summary>
    public void Swape()
    {
        _isPlayerRunning = true;
        if (!_isFacingRight)
        {
            _normalizedHorizontalSpeed = 1;
            Flip();
        }
        else
        {
            _normalizedHorizontalSpeed = -1;
            Flip();
        }
    }

    //----------------
    // FOR BUTTONS
    //----------------

    public void FlipLeft()
    {
        _isPlayerRunning = true;
        if (!_isFacingRight)
        {
            _normalizedHorizontalSpeed = 1;
            Flip();
        }
        else
        {
            _normalizedHorizontalSpeed = -1;
            Flip();
        }
    }

    public void FlipRight()
    {
        _isPlayerRunning = true;
        if (!_isFacingRight)
        {
            _normalizedHorizontalSpeed = 1;
            Flip();
        }
        else
        {
            _normalizedHorizontalSpeed = -1;
            Flip();
        }
    }

    /// <summary>
    /// Held state of each button, so releasing one can pass control to the other if that one is
    /// still down.
    /// </summary>
    bool LeftButtonIsPress;
    bool RightButtonIsPress;

    /// <summary>
    /// Left press always sets direction -1 and flips only when the character faces right.
    /// </summary>
    public void PlayerFlip_Left_Press()
    {
        LeftButtonIsPress = true;
        _isPlayerRunning = true;
        if (_isFacingRight)
        {
            _normalizedHorizontalSpeed = -1;
            Flip();
        }
        else
        {
            _normalizedHorizontalSpeed = -1;
        }
    }

    /// <summary>
    /// Releasing left while right is held re-runs the right press, so the character turns at once
    /// instead of stopping.
    /// </summary>
    public void PlayerFlip_Left_Release()
    {
        LeftButtonIsPress = false;
        if (RightButtonIsPress)
        {
            PlayerFlip_Right_Press();
        }
        else
        {
            _normalizedHorizontalSpeed = 0;
        }
    }



    public void PlayerFlip_Right_Press()
    {
        RightButtonIsPress = true;
        _isPlayerRunning = true;
        if (!_isFacingRight)
        {
            _normalizedHorizontalSpeed = 1;
            Flip();
        }
        else
        {
            _normalizedHorizontalSpeed = 1;
        }
    }



    public void PlayerFlip_Right_Release()
    {
        RightButtonIsPress = false;
        if(LeftButtonIsPress)
        {
            PlayerFlip_Left_Press();
        }
        else
        {
            _normalizedHorizontalSpeed = 0;
        }
    }

    public void Stop_Player_Run()
    {
        _normalizedHorizontalSpeed = 0;
    }


    //----------------
    //----------------


    void HandleTouchInput()
    {
        // While paused every touch is ignored, including one that ends, so tracking can stay set
        // until a later touch ends.
        if(UI_Manager.Instance.Is_GamePaused)
        {
            return;
        }

        if (Input.touchCount > 0)
        {

            for (int i = 0; i < Input.touchCount; i++)
            {
                // Left half of the screen steers by swipe; right half jumps on touch start.
                // Screen.width / 2 is integer division, so on a 1081-pixel screen the split is at
                // 540, and a touch at exactly 540 takes this else branch but fails the check
                // below, so it does not jump.
                if (Input.touches[i].position.x < Screen.width / 2)
                {
                    UserTouchMovement(Input.touches[i], i);
                }
                else
                {
                    if (Input.touches[i].phase == TouchPhase.Began)
                    {
                        if (Input.touches[i].position.x > Screen.width / 2)
                        {
                            if (_controller.CanJump)
                            {
                                _controller.Jump();

                                if (Tap_Tutorials.Instance.showTapTutorials)
                                {
                                    Tap_Tutorials.Instance.StopTapTutorials();
                                }

                            }
                        }
                    }
                    else if (Input.touches[i].phase == TouchPhase.Ended)
                    {
                        // Clears the steering touch when it ends after sliding onto the right
                        // half.
                        if (TouchIndex == i)
                        {
                            Stop_Player_Run();
                            TouchIndex = -1;
                            TouchIsActive = false;
                            StartTouch = Vector3.zero;
                        }
                    }
                }
            }
        }
    }

    bool TouchIsActive = false;
    Vector3 StartTouch = Vector3.zero;
    /// <summary>
    /// TouchIndex is the position in Input.touches, not a fingerId, so it identifies the steering
    /// touch only while that order stays the same.
    /// </summary>
    int TouchIndex = -1;
    void UserTouchMovement(Touch curTouch, int index)
    {
        #region Speed Decleration
        if (curTouch.phase == TouchPhase.Began)
        {
            TouchIsActive = true;
            TouchIndex = index;
            StartTouch = curTouch.position;
        }
        else if (curTouch.phase == TouchPhase.Ended || curTouch.phase == TouchPhase.Canceled)
        {
            Stop_Player_Run();
            TouchIndex = -1;
            TouchIsActive = false;
            StartTouch = Vector3.zero;
        }
        else if (TouchIsActive)
        {
            // Start minus current, so a negative value means the finger moved right. From 100 to
            // 140 gives -40, which is past 30, so the character runs right; StartTouch then moves
            // to 140, so the next turn needs another 30 pixels.
            var horizontalSwipe = (StartTouch.x - curTouch.position.x);
            if (Mathf.Abs(horizontalSwipe) > 30)
            {
                if (horizontalSwipe < 0)
                {
                    PlayerFlip_Right_Press();
                    StartTouch = curTouch.position;
                }
                else
                {
                    PlayerFlip_Left_Press();
                    StartTouch = curTouch.position;
                }

                if (Swipe_Tutorials.Instance != null)
                {
                    if (Swipe_Tutorials.Instance.showSwipeTutorials)
                    {
                        Swipe_Tutorials.Instance.StopSwipeTutorial();
                    }
                }
            }
        }

        #endregion
    }

    /// <summary>
    /// Keyboard version of the button handlers: arrows press and release, and Up jumps when the
    /// controller allows it.
    /// </summary>
    void HandleInput()
    {
        _isPlayerRunning = true;

        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            PlayerFlip_Left_Press();

            if (Swipe_Tutorials.Instance != null)
            {
                if (Swipe_Tutorials.Instance.showSwipeTutorials)
                {
                    Swipe_Tutorials.Instance.StopSwipeTutorial();
                }
            }

        }
        else if (Input.GetKeyUp(KeyCode.LeftArrow))
        {
            PlayerFlip_Left_Release();
        }


        if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            PlayerFlip_Right_Press();

            if (Swipe_Tutorials.Instance != null)
            {
                if (Swipe_Tutorials.Instance.showSwipeTutorials)
                {
                    Swipe_Tutorials.Instance.StopSwipeTutorial();
                }
            }
        }
        else if (Input.GetKeyUp(KeyCode.RightArrow))
        {
            PlayerFlip_Right_Release();
        }






        if (Input.GetKeyDown(KeyCode.UpArrow) && _controller.CanJump)
        {
            _controller.Jump();

            if (Tap_Tutorials.Instance.showTapTutorials)
            {
                Tap_Tutorials.Instance.StopTapTutorials();
            }
        }
    }

    private void Flip()
    {
        // Mirrors the sprite by negating the x scale.
        transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
        _isFacingRight = transform.localScale.x > 0;
    }

    public void ShowStarCollectEffect()
    {
        // Turned off and on so the effect restarts even if it is still showing.
        StarCollectEffect.SetActive(false);
        StarCollectEffect.SetActive(true);
    }

    public void ContinueGame()
    {
        RespawnAtDeadPosition(PlayerDeathPosition);
    }
}
