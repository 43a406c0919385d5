// Stand-in for the analytics plug-in, a service that can't be had here: a hit is printed, not sent.
using UnityEngine;

public class Analytics {
	public static Analytics gua = new Analytics();
	
	public void sendEventHit(string category, string action, string label) {
		Debug.Log("Analytics hit: " + category + "/" + action + (label == null ? "" : "/" + label));
	}
}
