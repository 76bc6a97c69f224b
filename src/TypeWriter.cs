/*
 * Types two labels one after the other. ShowDialog hides the second label, takes the first label's
 * text and clears it, then starts a coroutine that adds one character every letterPause seconds.
 * The coroutine then swaps to the second label and types it the same way. Finally it closes the
 * dialog through UI_Manager and starts Google Play sign-in.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TypeWriter : MyDialog
{
	public Text textComp;

    public Text textComp1;

    private string message;
    public float letterPause = 0.2f;

    public override void ShowDialog()
    {
        textComp1.gameObject.SetActive(false);
        textComp.gameObject.SetActive(true);
        
        message = textComp.text;

        textComp.text = string.Empty;
        StartCoroutine(TypeText());
    }

    private IEnumerator TypeText()
    {
        // With the default 0.2 s pause, a 10-character label shows its last character 0.5 + 2.0
        // seconds after the start.
        yield return new WaitForSeconds(.5f);
        foreach (char letter in message.ToCharArray())
        {
            textComp.text += letter;
            yield return new WaitForSeconds(letterPause);
        }

        yield return new WaitForSeconds(1f);

        textComp1.gameObject.SetActive(true);
        textComp.gameObject.SetActive(false);

        message = textComp1.text;

        // Clear the text on the label
        textComp1.text = string.Empty;

        foreach (char letter in message.ToCharArray())
        {
            textComp1.text += letter;
            yield return new WaitForSeconds(letterPause);
        }

        yield return new WaitForSeconds(1.5f);

        UI_Manager.Instance.DisableDialog((int)UI_Manager.e_Dialogs.TypeWriter);
        GooglePlayWrapper.Instance.LoginToGooglePlayService();
    }
}
