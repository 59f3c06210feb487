/*
 * Starts the Heyzap and Unity Ads SDKs, finds the scene objects named Interstitial and
 * AdmobBanner, and, when the scene starts, uses the loaded scene index to show or hide ads. Banner
 * and Google interstitial requests go to those two components, and the public methods forward to
 * them.
 */
using UnityEngine;

using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using Heyzap;

public class AdsController: MonoBehaviour
{


    
    Interstitial inter;
    AdmobBanner banner;
    
    void Start ()
    {
        HeyzapAds.Start (string.Empty, HeyzapAds.FLAG_NO_OPTIONS);
        HZInterstitialAd.Fetch ();
        
        // Needs an object named Interstitial in the scene: Find returns null otherwise, and
        // GetComponent on null throws.
        inter = GameObject.Find ("Interstitial").GetComponent <Interstitial> ();

        banner = GameObject.Find ("AdmobBanner").GetComponent <AdmobBanner> ();
        Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID", false);
        
        // Scene 0 shows a Heyzap interstitial and the banner, and scenes 1 to 3 hide the banner.
        // Scene 4 and any other index leave the banner as it is.
        switch (Application.loadedLevel) {
            case 0:
                ShowHeyZap ();
                ShowAdmobBanner ();              
                break;
            
            case 1:
                HideAdmobBanner();
                break;
            
            case 2:
                HideAdmobBanner();
                break;
            
            case 3:
                HideAdmobBanner();
                break;
            
            case 4:

                break;
            
        }
    }

    void ShowHeyZap ()
    {
        // When no ad is ready, this call shows nothing and starts a fetch so a later call can show
        // one.
        if (HZInterstitialAd.IsAvailable ()) {
            HZInterstitialAd.Show ();
        } else {
            HZInterstitialAd.Fetch ();
        }
    }
    public void HideAdmobBanner ()
    {
        if (banner != null) {
            banner.HideAdmobBanner ();
        }
    }

    public void showAdmobInter ()
    {
        // Shows the loaded ad if there is one, then requests a fresh ad for the next call.
        inter.ShowAdmobInter ();
        inter.RequestInterstitial ();
    }

    public void ShowAdmobBanner ()
    {
        if (banner != null) {
            banner.ShowAdmobBanner ();
        }
    }
    //Unity Ads

    public void ShowUnityAd ()
    {
        // Shows nothing when no Unity ad is ready, but the log line runs either way.
        if (Advertisement.IsReady ()) {
            Advertisement.Show ();
        }
        Debug.Log ("ShowUnityAd");
    }


}
