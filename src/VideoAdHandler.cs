/*
 * Keeps one ad handler across scene loads: it initialises the ads service on Start, and
 * ShowAdvertisement stores a callback that runs when the shown video completes.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
 
public class VideoAdHandler : MonoBehaviour
{
    public static VideoAdHandler instance;
	
	private System.Action callBack;
	
	private void OnEnable() {
        instance = this;
        DontDestroyOnLoad(gameObject);
	}
 
    void Start()
    {
		Advertisement.Initialize(vg_interstitial.unityAdsid);
    }
 
 
    public void ShowAdvertisement(Action cb)
    {
		callBack = cb;
        UnityAdsHelper.ShowAd(null, OnVideoCompleted);
    }
 
    void OnVideoCompleted()
    {
		callBack();
    }
 
}
