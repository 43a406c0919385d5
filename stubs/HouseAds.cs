// Stand-ins for the house ads, a service that can't be had here: the banner prints its click,
// and the interstitial holds the ad id that video ads start with (none set here).
using UnityEngine;

public class vg_banner : MonoBehaviour {
	public void clicked() {
		Debug.Log("House ad banner clicked");
	}
}

public class vg_interstitial : MonoBehaviour {
	public static string unityAdsid;
}
