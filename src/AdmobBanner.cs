using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Keeps one banner alive across scene loads; shown on the first scene, hidden on the others.
/// </summary>
public class AdmobBanner: MonoBehaviour
{
    
    BannerView bannerView;

    public string bannerViewID;

    
    void Awake ()
    {
        
        // The static flag makes the first instance persist; later copies are destroyed before they
        // can request or toggle a banner.
        if (!created) {
            DontDestroyOnLoad (gameObject);
            RequestBanner ();
            created = true;
        } else {
            DestroyImmediate(gameObject);
            return;
        }
       
        Debug.Log ("Awake");
        
        // Runs once for the persisting instance, so this applies only to the scene where it was
        // first created.
        if (Application.loadedLevel == 0) {
            ShowAdmobBanner ();
        }else{
            HideAdmobBanner();
        }
    }





    void OnEnable ()
    {
    }
    private static bool created = false;
    void RequestBanner ()
    {   
        // Create a 320x50 banner at the top of the screen.
        bannerView = new BannerView (bannerViewID,
                                    AdSize.Banner,
                                    AdPosition.Top);
        
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder ().Build ();
        // Load the banner with the request.
        bannerView.LoadAd (request);
    }

    public void HideAdmobBanner ()
    {
        bannerView.Hide ();
    }

    public void ShowAdmobBanner ()
    {
        bannerView.Show ();
    }

    void Start ()
    {
        Debug.Log ("Start");
    }



    // Update is called once per frame
    void Update ()
    {
    
    }
}
