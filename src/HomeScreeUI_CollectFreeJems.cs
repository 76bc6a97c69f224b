/*
 * Runs the free-gems collection dialog. ShowDialog resets the tap guard, records the gem sprite's
 * start position once, shows the saved gem total and fades the panel in. The first tap starts a
 * coroutine that flies the gem from that start to DestinationPoint_B ten times. After each flight
 * it credits gems through HomeScreenUIManager.IncreaseJemsCount and refreshes the label. It then
 * fades the panel out and, one second later, asks the manager to hide dialog 6.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class HomeScreeUI_CollectFreeJems : MyDialog
{
    public static HomeScreeUI_CollectFreeJems Instance;
    public Animator WatchOverCollectFreeJemsAnimation;
    public Text MoveOut_TotalJems_Text;
    public GameObject DestinationPoint_B;
    public GameObject MoveInGem_A;
    /// <summary>
    /// The start is stored once, so every flight begins from the gem's original spot even though
    /// each flight leaves the gem at the destination.
    /// </summary>
    Vector3 StartPositionBackUp;
    // Set on the first tap until the dialog shows again, so a second tap adds nothing more.
    bool isCollectingJems;
    void Awake()
    {
        Instance = this;
    }

    public override void ShowDialog()
    {
        isCollectingJems = false;
        // A zero y is read as "not yet recorded".
        if(StartPositionBackUp.y==0)
            StartPositionBackUp = MoveInGem_A.transform.position;
        
        MoveOut_TotalJems_Text.text=""+PlayerPrefManager.Instance.GetTotalJems();

        WatchOverCollectFreeJemsAnimation.enabled = false;
        PlayWatchOverCollectFreeJemsPanelFadeInAnimation();
    }

    public void PlayWatchOverCollectFreeJemsPanelFadeInAnimation()
    {
        WatchOverCollectFreeJemsAnimation.enabled = true;
        WatchOverCollectFreeJemsAnimation.Play("WatchOverCollectJemsFadeIn");
    }

    public void PlayWatchOverCollectFreeJemsPanelFadeOutAnimation()
    {
        WatchOverCollectFreeJemsAnimation.enabled = true;
        WatchOverCollectFreeJemsAnimation.Play("WatchOverCollectJemsFadeOut");
    }


    public void OnClickCollectJems()
    {
        if (isCollectingJems) { return; }
        isCollectingJems = true;
        StartCoroutine(StartJem_MoveInAnimation());
    } 
  
    IEnumerator StartJem_MoveInAnimation()
    {
        Vector3 pointA = StartPositionBackUp;       
        Vector3 pointB = DestinationPoint_B.transform.position;

        // Ten flights of 0.1 s each, each adding 5 gems, for 50 in total.
        for (int count = 1; count <= 10; count++)
        {
            yield return StartCoroutine(MoveObject(MoveInGem_A.transform, pointA, pointB, 0.1f));

            HomeScreenUIManager.Instance.IncreaseJemsCount(5);
            MoveOut_TotalJems_Text.text = "" + PlayerPrefManager.Instance.GetTotalJems();
        }       
        PlayWatchOverCollectFreeJemsPanelFadeOutAnimation();
        // The one-second wait gives the fade-out animation time to play before the dialog object
        // is deactivated.
        Invoke("MakeADelay_ToDisableDialog", 1f);
    }

    IEnumerator MoveObject(Transform thisTransform, Vector3 startPos, Vector3 endPos, float time)
    {
        float i = 0.0f;
        // With time 0.1 the rate is 10, so at 60 frames per second i grows by about 0.167 each
        // frame and a flight takes about six frames. The last step can push i past 1, but
        // Vector3.Lerp clamps t, so the gem ends exactly on endPos.
        float rate = 1.0f / time;
        while (i < 1.0f)
        {
            i += Time.deltaTime * rate;
            thisTransform.position = Vector3.Lerp(startPos, endPos, i);
            yield return null;
        }
    } 

    void MakeADelay_ToDisableDialog()
    {
        // Cancels every pending Invoke on this component, not just this one.
        CancelInvoke();
        // Index 6 is the same slot the manager opens for the first-launch bonus. DisableDialog may
        // also start a deferred game if one is pending.
        HomeScreenUIManager.Instance.DisableDialog(6);
    }
}
