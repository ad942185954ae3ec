// Stand-ins for the ad services (GssAdSdk, AlternateAdCall and the component on the "UnityAds" object
// that answers ShowUnityVideo), which can't be had here: each prints one line of what was asked and
// shows nothing.
using UnityEngine;

namespace GssAdSdk
{
	public static class MelrovikAds
	{
		public static void logScreen(string screen)
		{
			Debug.Log("Ads: logScreen " + screen);
		}

		public static void destroyBanners()
		{
			Debug.Log("Ads: destroyBanners");
		}

		public static void getInterestitial(string placement)
		{
			Debug.Log("Ads: getInterestitial " + placement);
		}
	}
}

public static class AlternateAdCall
{
	public static void CallInterstitialAd(string placement)
	{
		Debug.Log("Ads: CallInterstitialAd " + placement);
	}
}

public class UnityAdsVideo : MonoBehaviour
{
	public int videosShown;

	void ShowUnityVideo()
	{
		videosShown++;
		Debug.Log("Ads: ShowUnityVideo");
	}
}
