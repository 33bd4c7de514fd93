/*
 * Keeps one ads object alive across scene loads and wraps Appodeal: Start registers interstitial,
 * rewarded video and banner types, and the public methods show or hide ads and log each call to
 * Analytics.
 */
using UnityEngine;
using AppodealAds.Unity.Api;
public class AdsInitialize : MonoBehaviour
{
    public static AdsInitialize instance;

    [SerializeField]
    string _appKey;

	// Use this for initialization
	void Awake ()
    {
		// A later copy, such as one in a reloaded scene, destroys itself, so instance keeps
		// pointing at the first object.
		if(instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            DontDestroyOnLoad(gameObject);
            instance = this;
        }
	}

    void Start()
    {
        Appodeal.initialize(_appKey, Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO | Appodeal.BANNER);
    }

    public void Show()
    {
        Appodeal.show(Appodeal.INTERSTITIAL | Appodeal.REWARDED_VIDEO);
        Analytics.instance.LogEvent("ShowAds", "Inerstitial");
    }

    public void ShowBanner()
    {
        Appodeal.show(Appodeal.BANNER_BOTTOM);
        Analytics.instance.LogEvent("ShowAds", "ShowBanner");
        Debug.Log("Show Banner");
    }

    public void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER_BOTTOM);
        Analytics.instance.LogEvent("ShowAds", "HideBanner");
    }
}
