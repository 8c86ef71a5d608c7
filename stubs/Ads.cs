// Stand-ins for the ad services: Google Mobile Ads, Chartboost and Unity Ads. There is no network:
// each load and each show prints one line.
using System;

namespace GoogleMobileAds.Api
{
	public enum AdPosition { Top, Bottom }

	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly string adUnitId;
		readonly AdPosition position;
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.adUnitId = adUnitId; this.position = position; }
		public void LoadAd(AdRequest request) { Console.WriteLine("[admob] banner " + adUnitId + " loaded at " + position); }
		public void Show() { Console.WriteLine("[admob] banner shown"); }
		public void Hide() { Console.WriteLine("[admob] banner hidden"); }
	}

	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;
		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
		/// <summary>
		/// Loading succeeds at once here. The real InterstitialAd loads over the network and can
		/// fail.
		/// </summary>
		public void LoadAd(AdRequest request) { loaded = true; Console.WriteLine("[admob] interstitial " + adUnitId + " loaded"); }
		public bool IsLoaded() { return loaded; }

		/// <summary>An ad shows once: shown again, or never loaded, it shows nothing.</summary>
		public void Show()
		{
			Console.WriteLine(loaded ? "[admob] interstitial shown" : "[admob] interstitial not loaded, nothing shown");
			loaded = false;
		}
	}
}

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation();
		public override string ToString() { return "Default"; }
	}

	public static class Chartboost
	{
		public static void cacheInterstitial(CBLocation location) { Console.WriteLine("[chartboost] interstitial cached at " + location); }
		public static void showInterstitial(CBLocation location) { Console.WriteLine("[chartboost] interstitial shown at " + location); }
	}
}

namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		static string gameId;
		/// <summary>
		/// Always true here. Unity Ads reports support only on the platforms it runs on.
		/// </summary>
		public static bool isSupported { get { return true; } }
		public static void Initialize(string appId) { gameId = appId; Console.WriteLine("[unityads] initialized " + appId); }
		/// <summary>Ready once it was initialized with an id.</summary>
		public static bool IsReady() { return !string.IsNullOrEmpty(gameId); }
		public static void Show() { Console.WriteLine("[unityads] ad shown"); }
	}
}
