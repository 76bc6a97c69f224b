/*
 * Plays a looping sprite animation as a tap hint. It starts transparent and stays hidden until
 * ShowTapTutorials is called. StopTapTutorials fades it over 2 seconds and then deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Tap_Tutorials : MonoBehaviour
{

    public static Tap_Tutorials Instance;

    public bool showTapTutorials;
    private Image Tap_Image;
    public float framesPerSecond = 5f;
    public Sprite[] frames;

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        Tap_Image = GetComponent<Image>();
        // Starts hidden. Once showing begins, LateUpdate sets the colour every frame, so calling
        // Show before or after this Start gives the same result.
        Tap_Image.color = new Color(255, 255, 255, 0);
    }

    public void ShowTapTutorials()
    {
        showTapTutorials = true;
    }

    public void StopTapTutorials()
    {
        showTapTutorials = false;
        Tap_Image.GetComponent<Image>().CrossFadeAlpha(0.1f, 2f, false);
        this.Invoke("DisableTapTutorials", 2f);
    }

    void DisableTapTutorials()
    {
        this.gameObject.SetActive(false);
    }


    void LateUpdate()
    {
        if (showTapTutorials)
        {
            // Frames advance with time, not with frame count. For example, at 5 frames per second
            // with 4 sprites, a time of 1.0 s gives 5 % 4 = frame 1.
            int index = (int)(Time.time * framesPerSecond) % frames.Length;
            Tap_Image.sprite = frames[index];
            Tap_Image.color = new Color(255, 255, 255, 255);
        }
    }
}
