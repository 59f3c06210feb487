/*
 * Keeps one Google Mobile Ads interstitial alive across scenes and tries to show it when scene 1
 * or 2 starts. The static created flag lets the first instance survive scene loads and destroys
 * later copies. ShowAdmobInter shows only a loaded ad, and callers request the next one with
 * RequestInterstitial.
 */
using UnityEngine;
using GoogleMobileAds.Api;
public class Interstitial: MonoBehaviour
{


    private InterstitialAd interstitial;
    public string interstitialID;
    void Awake ()
    {
        // The flag is static, so it keeps its value across scene loads while the first object
        // lives on through DontDestroyOnLoad.
        if (!created) {
            DontDestroyOnLoad (gameObject);
            RequestInterstitial ();
            created = true;
        } else {
            // A copy from a reloaded scene is removed at once, but Awake still reaches the log
            // line below because there is no return here.
            DestroyImmediate(gameObject);
        }
        
        Debug.Log ("Awake");

    }

    void OnEnable ()
    {
    }
    private static bool created = false;
    /// <summary>
    /// Replaces any previous ad object with a new one and starts loading it, and the ad cannot be
    /// shown until loading finishes.
    /// </summary>
    public void RequestInterstitial ()
    {
        // Initialize an InterstitialAd.
        interstitial = new InterstitialAd (interstitialID);
       
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder ().Build ();
        
        // Load the interstitial with the request.
        interstitial.LoadAd (request);



    }

    public void ShowAdmobInter ()
    {
        Debug.Log ("Showing Admob Interstitial");
        if (interstitial.IsLoaded ()) {
            interstitial.Show ();
        } else {
            Debug.Log ("Not Loaded AdmobInter");
        }
    }

    // Use this for initialization
    void Start ()
    {
        Debug.Log ("Start");
        // Start runs once for the surviving object, so this fires only if that object was created
        // in scene 1 or 2, and the ad requested in Awake may not be loaded yet.
        if (Application.loadedLevel == 1 || Application.loadedLevel == 2) {
            ShowAdmobInter ();
        }
    }

    // Update is called once per frame
    void Update ()
    {

    }
}
