// Stand-ins for the ad and analytics services (AdMob interstitials, the ads handler, Google
// Analytics): no network; each says on standard output what it does.
using UnityEngine;

public class AdmobAd
{
	static AdmobAd instance;
	bool loaded;

	public static AdmobAd Instance ()
	{
		if (instance == null)
			instance = new AdmobAd ();
		return instance;
	}

	public void LoadInterstitialAd (bool load)
	{
		loaded = loaded || load;
	}

	// A loaded ad is shown once.
	public void ShowInterstitialAd ()
	{
		Debug.Log (loaded ? "Ad: interstitial shown" : "Ad: no interstitial loaded");
		loaded = false;
	}
}

public class AdsHandler
{
	public static readonly AdsHandler Instance = new AdsHandler ();

	public void LoadAd ()
	{
		AdmobAd.Instance ().LoadInterstitialAd (true);
	}
}

public class GoogleAnalytics
{
	public static readonly GoogleAnalytics instance = new GoogleAnalytics ();

	public void LogScreen (string title)
	{
		Debug.Log ("Analytics: screen " + title);
	}
}
