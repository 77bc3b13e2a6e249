/*
 * Wraps two ad SDKs behind one component: RevMob shows full-screen ads and opens ad links, while
 * AppLovin shows and hides banners. The RevMob session starts in Awake, so the revmob field is set
 * as soon as the component is added to a GameObject. The class also serves as RevMob's listener,
 * and its callbacks only log.
 */
using UnityEngine;
using System.Collections.Generic;

public class Advertisements : MonoBehaviour, IRevMobListener {

    /// <summary>
    /// Per-platform app ids, keyed by platform name and handed to RevMob.Start as one dictionary.
    /// </summary>
    private static readonly Dictionary<string, string> appIds = new Dictionary<string, string>() {
        { "Android", "YOUR_REVMOB_ANDROID_APP_ID" },
        { "IOS", "YOUR_REVMOB_IOS_APP_ID" }
    };
    RevMob revmob;

    void Awake()
    {
        StartRevMob();
    }


	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}


   
    
    public void StartRevMob()
    {
        revmob = RevMob.Start(appIds,"RevMobGameObject");
    }

    /// <summary>
    /// Displays the full screen ads.
    /// </summary>
    public void DisplayFullScreenAds()
    {
        // Relies on StartRevMob having set revmob, which Awake guarantees.
        revmob.ShowFullscreen();
    }

    /// <summary>
    /// Opens the ad link.
    /// </summary>
    public void OpenAdLink()
    {
        revmob.OpenAdLink();
    }

    /// <summary>
    /// Shows the banner ads.
    /// </summary>
    public void ShowBannerAds()
    {
        AppLovin.ShowAd();
        // The banner is shown first and only then given its fixed width of 300.
        AppLovin.SetAdWidth(300);
    }

    /// <summary>
    /// Hides the banner ads
    /// </summary>
    public void HideAds()
    {
        AppLovin.HideAd();
    }

    #region RevMob Interface implementation

    public void AdDidReceive(string revMobAdType) {
        Debug.Log("Ad did receive." + revMobAdType);
    }

    public void AdDidFail(string revMobAdType) {
    }

    public void AdDisplayed(string revMobAdType) {
        Debug.Log("Ad displayed.");
    }

    public void UserClickedInTheAd(string revMobAdType) {
        Debug.Log("Ad clicked.");
    }

    public void UserClosedTheAd(string revMobAdType) {
        Debug.Log("Ad closed.");
    }

    public void InstallDidReceive(string revMobAdType) {
    }

    public void InstallDidFail(string revMobAdType) {
    }

    #endregion



}
