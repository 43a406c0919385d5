// Stand-in for the Supersonic offer wall, an ad service that can't be had here: it prints that the wall was shown.
using UnityEngine;

public static class Supersonic {
	public static void ShowOfferwall(string appKey) {
		Debug.Log("Offer wall shown for app key " + appKey);
	}
}
