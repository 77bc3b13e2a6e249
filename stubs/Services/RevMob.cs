/*
 * Stand-in for the RevMob ad service (no ad is fetched or shown): a session with the platform's app
 * id, printing one line for each thing it is asked to do.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public interface IRevMobListener
{
    void AdDidReceive(string revMobAdType);
    void AdDidFail(string revMobAdType);
    void AdDisplayed(string revMobAdType);
    void UserClickedInTheAd(string revMobAdType);
    void UserClosedTheAd(string revMobAdType);
    void InstallDidReceive(string revMobAdType);
    void InstallDidFail(string revMobAdType);
}

public class RevMob
{
    readonly string appId;

    RevMob(string appId) { this.appId = appId; }

    /// <summary>appIds is keyed "Android" and "IOS"; other platforms get no app id.</summary>
    public static RevMob Start(Dictionary<string, string> appIds, string gameObjectName)
    {
        string key = Application.platform == RuntimePlatform.Android ? "Android" : Application.platform == RuntimePlatform.IPhonePlayer ? "IOS" : "";
        var session = new RevMob(appIds.TryGetValue(key, out string id) ? id : "none");
        Console.WriteLine("RevMob: session started on " + Application.platform + " with app id " + session.appId + ", listener " + gameObjectName);
        return session;
    }

    public void ShowFullscreen() => Console.WriteLine("RevMob: full-screen ad shown (app id " + appId + ")");

    public void OpenAdLink() => Console.WriteLine("RevMob: ad link opened (app id " + appId + ")");
}
