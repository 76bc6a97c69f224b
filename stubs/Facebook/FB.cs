// Stand-in for the Facebook SDK for Unity (Facebook.Unity): no Facebook here. Init calls back at
// once; app events and feed posts are printed and kept, and a post's answer is built from the post.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        string RawResult { get; }
    }

    public static class FB
    {
        public static bool IsInitialized { get; private set; }
        public static bool AppActivated { get; private set; }
        public static readonly List<string> Events = new List<string>();
        public static readonly List<string> Posts = new List<string>();

        internal static void ResetService() { IsInitialized = AppActivated = false; Events.Clear(); Posts.Clear(); }

        /// <summary>
        /// Here onHideUnity is never called, while the SDK calls it when Facebook content covers or
        /// uncovers the game.
        /// </summary>
        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            IsInitialized = true;
            onInitComplete();
        }

        /// <summary>
        /// Here this only sets a flag, while the SDK logs an app activation event.
        /// </summary>
        public static void ActivateApp() => AppActivated = true;

        public static void LogAppEvent(string logEvent, Dictionary<string, object> parameters)
        {
            string line = logEvent + (parameters == null ? "" : " " + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)));
            Events.Add(line);
            Host.Print("Facebook event: " + line);
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, Dictionary<string, string[]> properties, FacebookDelegate<IShareResult> callback)
        {
            string post = $"to '{toId}': {linkName} | {linkCaption} | {linkDescription} | {link} | {picture}"
                + string.Concat(properties.Select(p => $" | {p.Key}: {string.Join(" ", p.Value)}"));
            Posts.Add(post);
            Host.Print("Facebook post: " + post);
            callback?.Invoke(new Result { RawResult = "{\"posted\":\"" + post.Replace("\"", "\\\"") + "\"}" });
        }

        class Result : IShareResult
        {
            public string RawResult { get; set; }
        }
    }
}
