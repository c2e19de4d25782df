// Stand-ins for the ad networks (Unity Ads, Chartboost and the AdMob interstitial component), which are not
// rebuilt: each prints the ad it would show.
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements {
	public static class Advertisement {
		public static bool IsReady() => true;
		public static void Show() => Engine.Say("ad Unity");
	}
}

namespace ChartboostSDK {
	public enum CBLocation { Default }

	/// <summary>An interstitial is there only after it was cached, and until it is shown.</summary>
	public static class Chartboost {
		static HashSet<CBLocation> cached = new HashSet<CBLocation>();
		public static bool hasInterstitial(CBLocation location) => cached.Contains(location);
		public static void cacheInterstitial(CBLocation location) {
			cached.Add(location);
			Engine.Say("Chartboost interstitial cached");
		}
		public static void showInterstitial(CBLocation location) {
			cached.Remove(location);
			Engine.Say("ad Chartboost");
		}
	}
}

public class AdmobAds : MonoBehaviour {
	public void ShowInterstitial() => Engine.Say("ad AdMob");
}
