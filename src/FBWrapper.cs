/*
 * Wraps the Facebook Unity SDK. Start calls FB.Init, and its completion callback runs ActivateApp.
 * From then on, FBAnalyticLog sends app events, and calls made before that are dropped. Both
 * public share methods build a title and description and pass them to FeedShare, which adds the
 * public feed fields and stores the raw share result in LastResponse. Awake points the static
 * Instance at the most recently awakened component.
 */
using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

public class FBWrapper : MonoBehaviour 
{
    public static FBWrapper Instance;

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
        Instance = this;
    }

    void Start()
    {
        CallFBInit();
    }

    private void CallFBInit()
    {
        FB.Init(OnInitComplete, OnHideUnity);
    }
    void OnInitComplete()
    {
        ActivateApp();
    }

    /// <summary>
    /// Logs an app event named userAction with actionType as its parameter. Events before the SDK
    /// is initialised are dropped.
    /// </summary>
    public void FBAnalyticLog(string userAction, string actionType)
    {
        if (!FB.IsInitialized)
        {
            return;
        }

        var parameters = new Dictionary<string, object>();
        parameters["actionType"] = actionType;
        FB.LogAppEvent(userAction, parameters);
    }

    void OnHideUnity(bool isGameShown)
    {
    }

    public void ActivateApp()
    {
        FB.ActivateApp();
    }   
    
    public void CallFeedShare()
    {
        FeedShare(FeedTitle, FeedDescription);
    }
    
    public void CallShare_GameScore(int score)
    {
        FeedShare(FeedTitle + " : My Score " + score, "I scored " + score + ". " + FeedDescription);
    }

    private void FeedShare(string title, string description)
    {
        // Both URIs are built from the public string fields on every call, so a malformed value in
        // either throws UriFormatException here, before any share starts.
        FB.FeedShare(FeedToId, new System.Uri(FeedLink), title, FeedCaption, description, new System.Uri(FeedPicture),
            FeedProperties, result => { LastResponse = result.RawResult; });
    }

    void FBLogin()
    {
    }
}
