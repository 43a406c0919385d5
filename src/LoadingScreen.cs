/*
 * Shows the loading sprite when asked; Awake publishes the component as Instance.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour {
	
	public static LoadingScreen Instance;
	
	public dfSprite LoadingScreenSprite;
	
	private void Awake() {
		Instance = this;
	}
	
	public void ShowLoadingScreen() {
		LoadingScreenSprite.IsVisible = true;
	}
}
