using UnityEngine;
using System;

public class Garage : MonoBehaviour {
	
	private Account.Car currentCar;
	
	public string SupersonicID;
	public dfLabel Credits;
	public dfSprite GarageUI;
	public dfSprite LevelSelect;
	public dfLabel VehicleName;
	public dfSprite LockedItems;
	public dfLabel Price;
	public dfSprite UnlockedItems;
	public dfButton RaceButton;
	public dfProgressBar Power;
	public dfProgressBar Torque;
	public dfProgressBar Grip;
	public dfProgressBar Nitro;
	public dfButton ShopButton;
	public dfSprite ShopWindow;
	public dfSprite GoToShop;
	public dfSprite EarnMoney;
	public dfButton Facebook;
	public dfSprite QuitScreen;
	public dfSprite RateScreen;
	public dfSprite EndGameScreen;
	public dfFontBase font;
	public Transform GarageBackground;
	public Camera garageCam;
	
	
	private void Start() {
		startGarage();
	}
	
	public void startGarage() {
		GarageUI.IsVisible = true;
		LevelSelect.IsVisible = false;
		LockedItems.IsVisible = false;
		UnlockedItems.IsVisible = false;
		EarnMoney.IsVisible = false;
		QuitScreen.IsVisible = false;
		
		GarageBackground.localScale = new Vector3(1,1,1);
		float worldWidth = GarageBackground.GetComponent<SpriteRenderer>().sprite.bounds.size.x - 0.6f;
		float worldHeight = GarageBackground.GetComponent<SpriteRenderer>().sprite.bounds.size.y - 0.5f;
		float camHeight = garageCam.orthographicSize*2;
		float camWidth = camHeight / Screen.height * Screen.width;
		
		GarageBackground.localScale = new Vector3(camWidth/worldWidth, camHeight/worldHeight, 1);
		SetCredits();
		SelectCar(0);
		
		if (PlayerPrefs.GetInt("RateCounter", 0)>=4 && Convert.ToBoolean(PlayerPrefs.GetInt("NoRate", 0))==false) {
			OpenRate();
		}
		
		if(PlayerPrefs.GetInt("ChampionsshipCompleted", 0)==1 && PlayerPrefs.GetInt("Session11Unlocked", 0)==1 && PlayerPrefs.GetInt("Level11Unlocked", 0)==1 && PlayerPrefs.GetInt("EndGame", 0)==0) {
			OpenEndGameScreen();
		}
		
		if (PlayerPrefs.GetInt("LikedOnFacebook", 0)==0) {
			Facebook.IsVisible = true;
		}
	}
	
	public void Race() {
		(FindObjectOfType(typeof(LevelSelect)) as LevelSelect).startLevelSelect();
		GarageUI.IsVisible = false;
		LevelSelect.IsVisible = true;
		Account.instance.Cars[Account.instance.CurrentCar].MenuModel.SetActive(false);
	}
	
	public void HouseAdClick() {
		(FindObjectOfType(typeof(vg_banner)) as vg_banner).clicked();
	}
	
	public void MoreGames() {
		#if UNITY_EDITOR
		Application.OpenURL("https://play.google.com/store/apps/developer?id=MobileGames");
		#endif
		#if UNITY_ANDROID && !UNITY_EDITOR
		try {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=MobileGames");
		} catch {
		Application.OpenURL("market://search?q=pub:MobileGames");
		}
		#endif
		#if UNITY_IPHONE && !UNITY_EDITOR
		Application.OpenURL("https://itunes.apple.com/us/developer/sample-developer/id000000000");
		#endif
	}
	
	private void Update() {
		if(Input.GetKey(KeyCode.Escape)) {
			OpenQuitScreen();	
		}
	}
	
	public void FacebookVote() {
		Application.OpenURL("https://www.facebook.com/ZenmerexGames");
		
		PlayerPrefs.SetInt("LikedOnFacebook", 1);
		Account.instance.Money += 1000;
		Account.instance.MiniSave();
		SetCredits();
		
		Facebook.IsVisible = false;
		
	}
	
	public void OpenEndGameScreen() {
		EndGameScreen.IsVisible = true;
	}
	
	public void CloseEndGameScreen() {
		EndGameScreen.IsVisible = false;
		PlayerPrefs.SetInt("EndGame", 1);
	}
	
	public void ShowRelatedGames() {
		Application.OpenURL("https://play.google.com/store/apps/developer?id=ZenmerexGames");
		EndGameScreen.IsVisible = false;
		PlayerPrefs.SetInt("EndGame", 1);
	}
	
	public void OpenQuitScreen() {
		QuitScreen.IsVisible = true;
	}
	
	public void QuitGame() {
		Account.instance.Save();
		Application.Quit();
	}
	
	public void CloseQuitScreen() {
		QuitScreen.IsVisible = false;
	}
	
	public void SetCredits() {
		Credits.Text = Account.instance.ConvertMoney(Account.instance.Money);
	}
	
	public void OpenEarnMoney() {
		EarnMoney.IsVisible = true;
	}
	
	public void CloseEarnMoney() {
		EarnMoney.IsVisible = false;
		SetCredits();
	}
	
	public void VideoAd() {
		VideoAdHandler.instance.ShowAdvertisement(VideoComplete);
	}
	
	public void VideoComplete() {
		Account.instance.Money += 3500;
		Account.instance.MiniSave();
		SetCredits();
	}
	
	public void OfferWall() {
		Supersonic.ShowOfferwall(SupersonicID);
	}
	
	public void OpenGoToShop() {
		GoToShop.IsVisible = true;
	}
	
	public void CloseGoToShop() {
		GoToShop.IsVisible = false;
	}
	
	public void OpenShop() {
		GoToShop.IsVisible = false;
		ShopWindow.IsVisible = true;
	}
	
	public void CloseShop() {
		ShopWindow.IsVisible = false;
	}
	
	public void OpenRate() {
		RateScreen.IsVisible = true;
	}
	
	public void CloseRate() {
		RateScreen.IsVisible = false;
		
		PlayerPrefs.SetInt("RateCounter", 2);
	}
	
	public void NeverRate() {
		RateScreen.IsVisible = false;
		
		PlayerPrefs.SetInt("NoRate", 1);
	}
	
	public void Rate() {
#if UNITY_ANDROID
            Application.OpenURL("https://play.google.com/store/apps/details?id=com.vg.motorbikestuntmania");
        #endif
        #if UNITY_IPHONE
            Application.OpenURL("https://itunes.apple.com/us/app/");
        #endif
		
		RateScreen.IsVisible = false;
		
		PlayerPrefs.SetInt("NoRate", 1);
	}
	
	public void BuyCar() {
		if (Account.instance.Money-currentCar.Price>=0) {
			Account.instance.Money -= currentCar.Price;
			currentCar.Unlocked = true;
			SelectCar(0);
			SetCredits();
			Account.instance.Save();
			#if UNITY_EDITOR
			Analytics.gua.sendEventHit("Store", "BuyCar", null);
			#endif
			#if UNITY_ANDROID && !UNITY_EDITOR
			Analytics.gua.sendEventHit("Store", "BuyCar", null);
			#endif
			#if UNITY_IPHONE && !UNITY_EDITOR
			Crittercism.SendAppLoading(10);
			#endif
		}
		else {
			OpenGoToShop();
		}
	}
	
	public void SelectLeft() {
		SelectCar(-1);
	}
	
	public void SelectRight() {
		SelectCar(1);
	}
	
	public void SelectCar(int change) {
		Account.instance.Cars[Account.instance.CurrentCar].MenuModel.SetActive(false);
		
		Account.instance.CurrentCar += change;
		
		if (Account.instance.CurrentCar<0) {
			Account.instance.CurrentCar = Account.instance.Cars.Count-1;
		}
		
		if (Account.instance.CurrentCar==Account.instance.Cars.Count) {
			Account.instance.CurrentCar = 0;	
		}
		
		currentCar = Account.instance.Cars[Account.instance.CurrentCar];
		
		currentCar.MenuModel.SetActive(true);
		
		VehicleName.Text = currentCar.Name;
		UnlockedItems.IsVisible = true;
		SetUpgrades();
		
		if (!currentCar.Unlocked) {
			Price.Text = "$"+currentCar.Price;
			LockedItems.IsVisible = true;
			RaceButton.IsVisible = false;
		}
		else {
			LockedItems.IsVisible = false;
			RaceButton.IsVisible = true;	
		}
		
	}
	
	public void SetUpgrades() {
		Power.Value = 0.00026845638f*(currentCar.StartPower+currentCar.PowerUpgrade*Account.instance.PowerPerUpgrade-4000); 
		Torque.Value = 0.00013605443f*(currentCar.StartTorque+currentCar.TorqueUpgrade*Account.instance.TorquePerUpgrade-8000);
		Nitro.Value = 0.025f*(currentCar.Nitro+currentCar.NitroUpgrade*Account.instance.NitroPerUpgrade);
		
		dfLabel cost = Power.gameObject.transform.FindChild("Cost").GetComponent<dfLabel>();
		dfLabel upgradeCounter = Power.gameObject.transform.FindChild("UpgradeCounter").GetComponent<dfLabel>();
		dfLabel amount = Power.gameObject.transform.FindChild("Amount").GetComponent<dfLabel>();
		if (currentCar.PowerUpgrade<5) {
			cost.Text = "$ "+(((currentCar.StartPower+(currentCar.PowerUpgrade+1)*Account.instance.PowerPerUpgrade)*Account.instance.PricePerPower));
			Power.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Enable();
		}
		else {
			cost.Text = "Max";	
			Power.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Disable();
		}
		upgradeCounter.Text = currentCar.PowerUpgrade+"/5";
		amount.Text = (currentCar.StartPower+currentCar.PowerUpgrade*Account.instance.PowerPerUpgrade).ToString();
		
		cost = Torque.gameObject.transform.FindChild("Cost").GetComponent<dfLabel>();
		upgradeCounter = Torque.gameObject.transform.FindChild("UpgradeCounter").GetComponent<dfLabel>();
		amount = Torque.gameObject.transform.FindChild("Amount").GetComponent<dfLabel>();
		if (currentCar.TorqueUpgrade<5) {
			cost.Text = "$ "+(((currentCar.StartTorque+(currentCar.TorqueUpgrade+1)*Account.instance.TorquePerUpgrade)*Account.instance.PricePerTorque));
			Torque.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Enable();
		}
		else {
			cost.Text = "Max";	
			Torque.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Disable();
		}
		upgradeCounter.Text = (currentCar.TorqueUpgrade)+"/5";
		amount.Text = (currentCar.StartTorque+currentCar.TorqueUpgrade*Account.instance.TorquePerUpgrade).ToString();
		
		cost = Nitro.gameObject.transform.FindChild("Cost").GetComponent<dfLabel>();
		upgradeCounter = Nitro.gameObject.transform.FindChild("UpgradeCounter").GetComponent<dfLabel>();
		amount = Nitro.gameObject.transform.FindChild("Amount").GetComponent<dfLabel>();
		if (currentCar.NitroUpgrade<5) {
			cost.Text = "$ "+(((currentCar.Nitro+(currentCar.NitroUpgrade+1)*Account.instance.NitroPerUpgrade)*Account.instance.PricePerNitro));
			Nitro.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Enable();
		}
		else {
			cost.Text = "Max";	
			Nitro.gameObject.transform.FindChild("Upgrade").GetComponent<dfButton>().Disable();
		}
		upgradeCounter.Text = currentCar.NitroUpgrade+"/5";
		amount.Text = (currentCar.Nitro+currentCar.NitroUpgrade*Account.instance.NitroPerUpgrade).ToString();
	}
	
	public void UpgradePower() {
		if (Account.instance.Money - (((currentCar.StartPower+(currentCar.PowerUpgrade+1)*Account.instance.PowerPerUpgrade)*Account.instance.PricePerPower))>=0) {
			Account.instance.Money -= Mathf.RoundToInt(((currentCar.StartPower+(currentCar.PowerUpgrade+1)*Account.instance.PowerPerUpgrade)*Account.instance.PricePerPower));
			currentCar.PowerUpgrade++;
			SetUpgrades();
			SetCredits();
			Account.instance.Save();
		}
		else {
			OpenGoToShop();	
		}
	}
	
	public void UpgradeTorque() {
		if (Account.instance.Money - (((currentCar.StartTorque+(currentCar.TorqueUpgrade+1)*Account.instance.TorquePerUpgrade)*Account.instance.PricePerTorque))>=0) {
			Account.instance.Money -= Mathf.RoundToInt(((currentCar.StartTorque+(currentCar.TorqueUpgrade+1)*Account.instance.TorquePerUpgrade)*Account.instance.PricePerTorque));
			currentCar.TorqueUpgrade++;
			SetUpgrades();
			SetCredits();
			Account.instance.Save();
		}
		else {
			OpenGoToShop();	
		}
	}
	
	public void UpgradeNitro() {
		if (Account.instance.Money - (((currentCar.Nitro+(currentCar.NitroUpgrade+1)*Account.instance.NitroPerUpgrade)*Account.instance.PricePerNitro))>=0) {
			Account.instance.Money -= (currentCar.Nitro+(currentCar.NitroUpgrade+1)*Account.instance.NitroPerUpgrade)*Account.instance.PricePerNitro;
			currentCar.NitroUpgrade++;
			SetUpgrades();
			SetCredits();
			Account.instance.Save();
		}
		else {
			OpenGoToShop();	
		}
	}
}
