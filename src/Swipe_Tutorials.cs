/*
 * Shows a swipe hint that slides back and forth when ObjectManager.Show_Tutorials is set, and
 * starts the tap hint as well. Otherwise its images start transparent. StopSwipeTutorial fades
 * both images over 2 seconds and then deactivates them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Swipe_Tutorials : MonoBehaviour
{

    public static Swipe_Tutorials Instance;

    public bool showSwipeTutorials;
    private Image Swipe_Image;
    public Image Swipe_Direction_Image;

    /// <summary>
    /// These are replaced in Start by the object's own x position and that position plus 90.
    /// </summary>
    float min = 2, max = 3, speed = 50.0F;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        min = transform.position.x;
        max = transform.position.x + 90;
        Swipe_Image = GetComponent<Image>();

        if (ObjectManager.Show_Tutorials)
        {
            showSwipeTutorials = true;
            Swipe_Image.color = new Color(255, 255, 255, 255);
            if (Swipe_Direction_Image)
            {
                Swipe_Direction_Image.color = new Color(255, 255, 255, 255);
            }
            // Tap_Tutorials.Instance is set in Awake, which Unity runs before any Start, so it is
            // ready here.
            shotTapTutorial();
        }
        else
        {
            showSwipeTutorials = false;
            Swipe_Image.color = new Color(255, 255, 255, 0);
            if (Swipe_Direction_Image)
            {
                Swipe_Direction_Image.color = new Color(255, 255, 255, 0);
            }
        }


    }

    public void StopSwipeTutorial()
    {
        showSwipeTutorials = false;
        // The fade takes 2 s, matching the 2 s delay before DisableSwipe hides the objects.
        GetComponent<Image>().CrossFadeAlpha(0.1f, 2f, false);
        if (Swipe_Direction_Image)
        {
            Swipe_Direction_Image.CrossFadeAlpha(0.1f, 2f, false);
        }
        this.Invoke("DisableSwipe", 2f);
    }

    void shotTapTutorial()
    {
        Tap_Tutorials.Instance.ShowTapTutorials();
    }

    void disableTapTutorial()
    {
        Tap_Tutorials.Instance.StopTapTutorials();
    }

    void DisableSwipe()
    {
        this.gameObject.SetActive(false);
        if (Swipe_Direction_Image)
        {
            Swipe_Direction_Image.gameObject.SetActive(false);
        }
    }


    void LateUpdate()
    {
        if (showSwipeTutorials)
        {
            // For example, with speed 50 over a range of 90, the image moves right for 1.8 s and
            // then back for 1.8 s, repeating.
            transform.position = new Vector3(Mathf.PingPong(Time.time * speed, max - min) + min, transform.position.y, transform.position.z);
        }
    }
}
