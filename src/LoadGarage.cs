/*
 * PlayGame swaps the play UI for the loading UI and loads the Garage scene; the onlyOnce flag
 * makes repeat presses return immediately.
 */
using UnityEngine;

public class LoadGarage : MonoBehaviour {
	
	public dfButton Play;
	public dfSprite Loading;
	
	public static LoadGarage instance;
	
	public dfSprite FullScreenAd;
	public GameObject HouseAdPlay;
	public GameObject HouseAdClose;
	public GameObject PlayUI;
	public GameObject LoadingUI;
	
	private bool onlyOnce = false;
	
	private void Start() {
		instance = this;
		
	}
	
	public void PlayGame() {
		if (onlyOnce)
			return;	
			
		onlyOnce = true;
		
		PlayUI.SetActive(false);
		LoadingUI.SetActive(true);
		
		Application.LoadLevel("Garage");	
	}
}
