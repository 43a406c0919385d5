// Stand-in for Unity Ads, an ad service that can't be had here: no video is shown, and once the service
// was initialised every video is reported watched to the end.
using System;

namespace UnityEngine.Advertisements {
	
	public static class Advertisement {
		public static bool isInitialized;
		
		public static void Initialize(string gameId) {
			isInitialized = true;
		}
	}
	
	public static class UnityAdsHelper {
		public static void ShowAd(string zone, Action onFinished) {
			if (Advertisement.isInitialized) {
				Debug.Log("Video ad watched to the end");
				onFinished();
			}
		}
	}
}
