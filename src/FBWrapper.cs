using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the share text, link and picture for social posts. Values set in the Inspector replace
/// these initializers.
/// </summary>
public class FBWrapper : MonoBehaviour 
{
    public static FBWrapper Instance;

    /// <summary>
    /// An empty value here leaves the post target unset.
    /// </summary>
    public string FeedToId = string.Empty;

    public string FeedLink = "https://play.google.com/store/apps/details?id=com.fennenia.runmaster";
    public string FeedTitle = "Run Master";
    public string FeedCaption = "Play and Get into Madness of Running";
    public string FeedDescription = "Download new trendy game on android. Game is very addictive and fun. Keep Running until you die.";
    public string FeedPicture = "https://lh3.googleusercontent.com/V4ubLn7mQr7xazpScitdYerHP4AaAhazqXcFV2fSlb3XyP-sStpTZq0IrfJJpIOgQ2Hc=w300-rw";

    private Dictionary<string, string[]> FeedProperties = new Dictionary<string, string[]>();
    private string LastResponse = string.Empty;

    void Awake()
    {
        // The most recently woken instance becomes the shared one.
        Instance = this;
    }

    void Start()
    {
        CallFBInit();
    }

    private void CallFBInit()
    {
    }
    void OnInitComplete()
    {
    }

    public void FBAnalyticLog(string userAction, string actionType)
    {
    }

    void OnHideUnity(bool isGameShown)
    {
    }

    public void ActivateApp()
    {
    }   
    
    public void CallFeedShare()
    {
    }
    
    public void CallShare_GameScore(int score)
    {
    }

    void FBLogin()
    {
    }
}
