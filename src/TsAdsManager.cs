/*
 * Wraps the ad SDKs behind static calls. The first instance's Start copies inspector ids into
 * static fields and sets up the banner, the interstitial, Unity Ads and Chartboost; the static
 * Show methods called by other scripts rely on that setup having run. An AdMob interstitial is
 * reloaded after each showing, and ShowUnityAd falls back to it when no Unity ad is ready.
 */
using ChartboostSDK;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;


public class TsAdsManager : MonoBehaviour
{
    [Header("Google Ad Id's")]
    public string PSBannerID = string.Empty;

    [Space(8)]
    public string PSInterstitialID = string.Empty;

    [Space(8)]
    public string PSUnityID = string.Empty;

    [Space(20)]
    public string GooglePackage = string.Empty;

    [Header("Apple Ad Id's")]
    [Space(8)]
    public string APBannerID = string.Empty;

    [Space(8)]
    public string APInterstitialID = string.Empty;

    [Space(8)]
    public string APUnityID = string.Empty;

    [Space(8)]
    public string AppleURL = string.Empty;

    [Space(20)]
    public AMPosition BannerPosition;

    private static string AMInterstitialLoc;
    private static string AMBannerLoc = null;
    private static string AndroidUnityIDLoc;
    private static string IOSUnityIDLoc;
    private static string AppleUrlLoc;
    private static string BannerPosLoc;
    private static string GooglePackageLoc;
    /// <summary>
    /// Static, so it survives scene reloads and limits setup to the first instance in the process.
    /// </summary>
    public static bool FirstTimeFlag;
    public static BannerView banner;
    public static InterstitialAd interstitial;




    [Space(20)]
    public AccountName GameAccount;


    private static string AccountNameLoc;

    public bool IOSBannerTest;
    private static bool BannerTestLoc;


    private void Start()
    {
        if (!FirstTimeFlag)
        {	
            FirstTimeFlag = true;
            BannerPosLoc = BannerPosition.ToString();
            AccountNameLoc = GameAccount.ToString();
            AMBannerLoc = PSBannerID;
            AMInterstitialLoc = PSInterstitialID;
            AndroidUnityIDLoc = PSUnityID;
            GooglePackageLoc = GooglePackage;
            InitializeAdmobBanner();
            InitializeAdmobInterstitial();
            InitializeUnityAds();
            InitializeChartboost();
        }
    }

    private static void InitializeAdmobBanner()
    {
        // Any position other than Top puts the banner at the bottom.
        if (BannerPosLoc.Equals("Top"))
        {
            banner = new BannerView(AMBannerLoc, AdSize.SmartBanner, AdPosition.Top);
        }
        else
        {
            banner = new BannerView(AMBannerLoc, AdSize.SmartBanner, AdPosition.Bottom);
        }
        banner.LoadAd(createAdRequest());
        banner.Show();
    }

    /// <summary>
    /// Replaces the static interstitial with a new one and starts loading it; it is shown later
    /// only once IsLoaded reports true.
    /// </summary>
    public static void InitializeAdmobInterstitial()
    {
        interstitial = new InterstitialAd(AMInterstitialLoc);
        interstitial.LoadAd(createAdRequest());
    }


    public static void ShowAdmobInterstitial()
    {
        // An ad that has not loaded is skipped, not waited for. After a showing a new one is
        // loaded, since an interstitial object serves one showing.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            InitializeAdmobInterstitial();
        }
    }

    /// <summary>
    /// Plain request with no targeting or test devices added.
    /// </summary>
    private static AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .Build();
    }

    public void VisibleAdmob()
    {
        banner.Show();
    }

    public void HideAdmob()
    {
        banner.Hide();
    }

    public void InitializeUnityAds()
    {
        // Initializes only on platforms the Advertisement API supports, using the Android id
        // copied in Start.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(AndroidUnityIDLoc);
        }
    }
    public static void ShowUnityAd()
    {
        // When no Unity ad is ready, an AdMob interstitial is tried instead, and that call does
        // nothing if none has loaded.
        if (Advertisement.IsReady())
        {
            Advertisement.Show();
        }
        else
        {
            ShowAdmobInterstitial();
        }
    }

    void InitializeChartboost()
    {
        // Caches an interstitial at the default location so ShowChartboost can display it.
        Chartboost.cacheInterstitial(CBLocation.Default);
    }

    public static void ShowChartboost()
    {
        Chartboost.showInterstitial(CBLocation.Default);
    }

    public static void RateUs()
    {
        // Blocked while GameManager reports the exit dialog is open; otherwise opens the store
        // page for the stored package name.
        if (!GameManager.Instance.b_ExitDialogEnable)
        {
            Application.OpenURL("market://details?id=" + GooglePackageLoc);
        }
    }

    public static void LoadMoreFun()
    {
        // Opens a store search for the publisher matching AccountNameLoc; an unlisted name opens
        // nothing.
        if (!GameManager.Instance.b_ExitDialogEnable)
        {
            if (AccountNameLoc.Equals("JalvaNex"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games One");
            }
            else if (AccountNameLoc.Equals("DorralorStudio"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games Two");
            }
            else if (AccountNameLoc.Equals("BrameFen"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games Three");
            }
            else if (AccountNameLoc.Equals("TalriZa"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games Four");
            }
            else if (AccountNameLoc.Equals("BrataLio"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games Five");
            }
            else if (AccountNameLoc.Equals("SelvaLin"))
            {
                Application.OpenURL("market://search?q=pub:Sample Games Six");
            }
			else if (AccountNameLoc.Equals("RenbeBex"))
			{
				Application.OpenURL("market://search?q=pub:Sample Games Seven");
			}
        }
    }
}
