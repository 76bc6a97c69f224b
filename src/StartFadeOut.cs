/*
 * Fades a canvas group out and then hands control to the player controls.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StartFadeOut : MonoBehaviour
{

    public CanvasGroup FadeOutGroup;

    void Start()
    {
        // With time 1 the rate is 1, so alpha falls from 1 to 0 over one second.
        StartCoroutine(FadeOut(1));
    }

    IEnumerator FadeOut(float time)
    {
        float i = 0;
        float rate = 1 / time;
        // The loop keeps going until i reaches 1.2, about 0.2 s past full transparency, before it
        // hides this object and shows the player controls.
        while (i < 1.2f)
        {
            i = i + Time.deltaTime * rate;
            FadeOutGroup.alpha = 1f - i;
            yield return null;
        }
        gameObject.SetActive(false);
        UI_Manager.Instance.ShowPlayerControls();
    }

}
