/*
 * Drives the background material's color. Awake picks a random color from DummyColorList and
 * applies it at once. ChangeBackgroundColor picks another color that differs from the last one and
 * fades to it over frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ColorManager : MonoBehaviour
{
    public List<Color> ColorList = new List<Color>();
    public List<Color> DummyColorList = new List<Color>();

    public Material Background_Material;

    public static ColorManager Instance;

    /// <summary>
    /// Static, so the last chosen color carries over to later instances.
    /// </summary>
    static Color CurrentColor;
    static Color PreviousColor;
    static Color NextColor;
    float increaseTime;


    void Awake()
    {
        Instance = this;

        PreviousColor = NextColor;
        while(PreviousColor == NextColor){
            int randColorIndex = Random.Range(0, DummyColorList.Count);
            NextColor = DummyColorList[randColorIndex]; 
        }

        CurrentColor = NextColor;
        Background_Material.color = CurrentColor;
    }

    void OnDisable()
    {
        StopAllCoroutines();
    }

    public void ChangeBackgroundColor()
    {
        PreviousColor = NextColor;

        while (PreviousColor == NextColor)
        {
            int randColorIndex = Random.Range(0, DummyColorList.Count);
            NextColor = DummyColorList[randColorIndex];
        }
        increaseTime = 0;
        StartCoroutine(UpdateInLoop());
    }

    IEnumerator UpdateInLoop()
    {
        while (true)
        {
			if (increaseTime > 1.0f) {
				yield break;
			}
            // At 0.005 per frame the fade takes about 200 frames, so its length in seconds depends
            // on frame rate.
            increaseTime += 0.005f;
            Background_Material.color = Color.Lerp(PreviousColor, NextColor, increaseTime);
            yield return null;
        }
    }
}
