/*
 * Drives the garage as a player would. Each test sets saved PlayerPrefs, boots through the title
 * screen into the garage that Engine lays, and calls the public methods that its buttons are bound
 * to. It then checks controls by name, saved values, what the stubs printed and what was asked of
 * Application. The expected numbers follow from Engine's data: 5000 money, three cars, and upgrade
 * steps of 150 power, 300 torque and 4 nitro.
 */
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

public class GarageTests : GameTest {
	
	[Fact]
	public void PlayGameLoadsTheGarageOnce() {
		Engine.Boot();
		Find<LoadGarage>().PlayGame();
		// The second click must not add a second garage request; no frame runs between the clicks,
		// so the title scene stays laid.
		Find<LoadGarage>().PlayGame();
		Assert.False(Engine.named["PlayUI"].activeSelf);
		Assert.True(Engine.named["LoadingUI"].activeSelf);
		Assert.Single(Application.asked, "LoadLevel Garage");
	}
	
	[Fact]
	public void GarageOpensOnTheSavedGame() {
		// Key names are used exactly as the game saves them; CurrentCar=1 selects the Coupe, and
		// Car1PowerUpgrade=3 gives "3/5".
		Prefs("Money=12500 CurrentCar=1 Car1Unlocked=1 Car1PowerUpgrade=3 RateCounter=4 ChampionsshipCompleted=1 Session11Unlocked=1 Level11Unlocked=1");
		OpenGarage();
		Assert.True(Shown("GarageUI") && Shown("UnlockedItems") && Shown("RaceButton") && Shown("RateScreen") && Shown("EndGameScreen") && Shown("Facebook"));
		Assert.False(Shown("LevelSelect") || Shown("LockedItems") || Shown("EarnMoney") || Shown("QuitScreen"));
		Assert.Equal(new[] {"$12,500", "Coupe", "3/5"}, new[] {Text("Credits"), Text("VehicleName"), Text("Power/UpgradeCounter")});
		// the camera is 10 high and 10/720*1280 wide; the sprite 19.2-0.6 wide and 10.8-0.5 high
		Vector3 scale = Engine.named["GarageBackground"].transform.localScale;
		Assert.Equal(10f/720*1280/18.6f, scale.x, 3);
		Assert.Equal(10f/10.3f, scale.y, 3);
	}
	
	[Fact]
	public void ScreensStayClosedWhenAnsweredOrTooEarly() {
		// RateCounter=3 is one below the 4 that showed the rate screen in the test above, and
		// EndGame=1 keeps the end screen shut.
		Prefs("RateCounter=3 ChampionsshipCompleted=1 Session11Unlocked=1 Level11Unlocked=1 EndGame=1");
		OpenGarage();
		Assert.False(Shown("RateScreen") || Shown("EndGameScreen"));
		// Prefs adds to what is already saved, so the counter reaches 4 here while NoRate=1 still
		// keeps the screen closed.
		Prefs("RateCounter=4 NoRate=1");
		OpenGarage();
		Assert.False(Shown("RateScreen"));
	}
	
	[Fact]
	public void CarsWrapRoundBothWaysAndShowTheirUpgrades() {
		OpenGarage();
		Garage garage = Find<Garage>();
		// Stepping left of the first car wraps to the last; the Roadster is locked, so its price
		// shows and the race button hides.
		garage.SelectLeft();
		Assert.Equal("Roadster", Text("VehicleName"));
		Assert.Equal("$40000", Text("Price"));
		Assert.True(Shown("LockedItems"));
		Assert.False(Shown("RaceButton"));
		Assert.True(Engine.named["Roadster MenuModel"].activeSelf);
		Assert.False(Engine.named["Hatchback MenuModel"].activeSelf);
		Assert.Equal(0.7785f, Control<dfProgressBar>("Power").Value, 3);
		garage.SelectRight();
		Assert.Equal("Hatchback", Text("VehicleName"));
		Assert.True(Shown("RaceButton"));
		Assert.False(Shown("LockedItems") || Engine.named["Roadster MenuModel"].activeSelf);
		// Each expected cost matches the price per unit times the stat after one more upgrade:
		// (4000+150)×0.5 = 2075, (8000+300)×0.25 = 2075 and (0+4)×100 = 400.
		Assert.Equal(new[] {"$ 2075", "0/5", "4000", "$ 2075", "0/5", "8000", "$ 400", "0/5", "0"},
			new[] {"Power", "Torque", "Nitro"}.SelectMany(bar => new[] {Text(bar+"/Cost"), Text(bar+"/UpgradeCounter"), Text(bar+"/Amount")}));
	}
	
	[Fact]
	public void BuyCarPaysUnlocksAndSavesOrSendsToTheShop() {
		Prefs("Money=10000");
		OpenGarage();
		Garage garage = Find<Garage>();
		// 10000 pays the Coupe's 8000, leaving 2000.
		garage.SelectRight();
		garage.BuyCar();
		Assert.Equal("$2,000", Text("Credits"));
		Assert.True(Shown("RaceButton"));
		Assert.False(Shown("LockedItems") || Shown("GoToShop"));
		Assert.Equal(2000, Saved("Money"));
		Assert.Equal(1, Saved("Car1Unlocked"));
		Assert.Contains("Analytics hit: Store/BuyCar", printed.ToString());
		garage.SelectRight();
		// The Roadster's 40000 is more than the 2000 left, so the shop prompt shows and nothing is
		// paid or unlocked.
		garage.BuyCar();
		Assert.True(Shown("GoToShop"));
		Assert.Equal(2000, Account.instance.Money);
		Assert.False(Account.instance.Cars[2].Unlocked);
	}
	
	[Fact]
	public void UpgradesPayTheCostShownAndSave() {
		Prefs("Money=100000");
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.UpgradePower();
		garage.UpgradeTorque();
		garage.UpgradeNitro();
		// 100000 − 2075 − 2075 − 400 = 95450, which Credits shows grouped; the next costs go one
		// step further: 4300×0.5, 8600×0.25 and 8×100.
		Assert.Equal(100000-2075-2075-400, Saved("Money"));
		Assert.Equal("$95,450", Text("Credits"));
		Assert.Equal(new[] {"1/5", "1/5", "1/5"}, new[] {Text("Power/UpgradeCounter"), Text("Torque/UpgradeCounter"), Text("Nitro/UpgradeCounter")});
		Assert.Equal(new[] {"$ 2150", "$ 2150", "$ 800"}, new[] {Text("Power/Cost"), Text("Torque/Cost"), Text("Nitro/Cost")});
		Assert.Equal(0.0403f, Control<dfProgressBar>("Power").Value, 3);
		Assert.Equal(1, Saved("Car0NitroUpgrade"));
		Assert.False(Shown("GoToShop"));
	}
	
	[Fact]
	public void UpgradeFiveOfFiveShowsMaxAndDisablesItsButton() {
		// Four upgrades are saved for each bar, so one more click per bar reaches 5 of 5.
		Prefs("Money=100000 Car0PowerUpgrade=4 Car0TorqueUpgrade=4 Car0NitroUpgrade=4");
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.UpgradePower();
		garage.UpgradeTorque();
		garage.UpgradeNitro();
		foreach (string bar in new[] {"Power", "Torque", "Nitro"}) {
			Assert.Equal("Max", Text(bar+"/Cost"));
			Assert.Equal("5/5", Text(bar+"/UpgradeCounter"));
			Assert.False(Control<dfButton>(bar+"/Upgrade").IsEnabled);
		}
	}
	
	[Fact]
	public void UpgradesWithoutEnoughMoneyPayNothing() {
		// 399 is one short of the cheapest first upgrade, the 400 for nitro.
		Prefs("Money=399");
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.UpgradePower();
		garage.UpgradeTorque();
		garage.UpgradeNitro();
		Assert.True(Shown("GoToShop"));
		Assert.Equal(399, Account.instance.Money);
		Assert.Equal(new[] {0, 0, 0}, new[] {Account.instance.Cars[0].PowerUpgrade, Account.instance.Cars[0].TorqueUpgrade, Account.instance.Cars[0].NitroUpgrade});
	}
	
	[Fact]
	public void ShopOpensAndClosesAndTheStoreAnswersUnpaid() {
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.OpenGoToShop();
		Assert.True(Shown("GoToShop"));
		garage.CloseGoToShop();
		Assert.False(Shown("GoToShop"));
		garage.OpenGoToShop();
		garage.OpenShop();
		Assert.True(Shown("ShopWindow") && !Shown("GoToShop"));
		garage.CloseShop();
		Assert.False(Shown("ShopWindow"));
		UnibillManager shop = Find<UnibillManager>();
		// The stub store fails every purchase, so each pack must print its failure and leave money
		// and the ads flag as they were; the trailing newline makes each match end at the pack's
		// id.
		for (int n=1; n<=7; n++) {
			typeof(UnibillManager).GetMethod("BuyPack"+n).Invoke(shop, null);
			Assert.Contains("Purchase failed: pack_"+n+"\n", printed.ToString());
		}
		Assert.Equal(5000, Account.instance.Money);
		Assert.False(Account.instance.Ads);
	}
	
	[Fact]
	public void PaidPacksCreditTheirMoney() {
		OpenGarage();
		int[] credits = {7500, 14500, 28000, 64000, 145000, 200000, 0};
		for (int i=0; i<7; i++) {
			int before = Account.instance.Money;
			// Packs are taken in the order of the inventory file; their credits add up to 459000.
			Unibiller.CompletePurchase(Unibiller.AllPurchasableItems[i]);
			Assert.Equal(before + credits[i], Account.instance.Money);
			Assert.True(Account.instance.Ads);
			// The flag is reset so that each pack must set it anew, including the last pack, which
			// credits nothing.
			Account.instance.Ads = false;
		}
		Assert.Equal(5000+459000, Saved("Money"));
		Assert.Equal("$464,000", Text("Credits"));
	}
	
	[Fact]
	public void EarnMoneyPaysForAWatchedVideoAndShowsTheOfferWall() {
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.OpenEarnMoney();
		Assert.True(Shown("EarnMoney"));
		// The expected 8500 is the 5000 start plus 3500 for the watched video.
		garage.VideoAd();
		Assert.Equal(8500, Saved("Money"));
		Assert.Equal("$8,500", Text("Credits"));
		garage.OfferWall();
		Assert.Contains("Offer wall shown for app key placeholder-app-key", printed.ToString());
		garage.CloseEarnMoney();
		Assert.False(Shown("EarnMoney"));
	}
	
	[Fact]
	public void FacebookVotePaysOnceAndHidesTheButtonForGood() {
		OpenGarage();
		Find<Garage>().FacebookVote();
		Assert.True(Asked("OpenURL https://www.facebook.com/"));
		// The expected 6000 is 5000 plus 1000 for the vote.
		Assert.Equal(6000, Saved("Money"));
		Assert.False(Shown("Facebook"));
		Assert.Equal(1, Saved("LikedOnFacebook"));
		// A new boot reads LikedOnFacebook back, so the button stays hidden.
		OpenGarage();
		Assert.False(Shown("Facebook"));
	}
	
	[Fact]
	public void RateScreenAnswers() {
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.OpenRate();
		garage.CloseRate();
		Assert.False(Shown("RateScreen"));
		Assert.Equal(2, Saved("RateCounter"));
		garage.OpenRate();
		garage.NeverRate();
		Assert.False(Shown("RateScreen"));
		Assert.Equal(1, Saved("NoRate"));
		// Clears the saved answer so that the checks below prove Rate sets NoRate on its own.
		Prefs("NoRate=0");
		garage.OpenRate();
		garage.Rate();
		Assert.True(Asked("OpenURL https://play.google.com/store/apps/details?id="));
		Assert.False(Shown("RateScreen"));
		Assert.Equal(1, Saved("NoRate"));
	}
	
	[Fact]
	public void EndGameScreenCloses() {
		OpenGarage();
		Garage garage = Find<Garage>();
		garage.OpenEndGameScreen();
		garage.CloseEndGameScreen();
		Assert.False(Shown("EndGameScreen"));
		Assert.Equal(1, Saved("EndGame"));
		// Likewise clears EndGame so that ShowRelatedGames must set it again.
		Prefs("EndGame=0");
		garage.OpenEndGameScreen();
		garage.ShowRelatedGames();
		Assert.True(Asked("OpenURL https://play.google.com/store/apps/developer?id="));
		Assert.False(Shown("EndGameScreen"));
		Assert.Equal(1, Saved("EndGame"));
	}
	
	[Fact]
	public void LinksOpenTheStoreAndTheHouseAd() {
		OpenGarage();
		Find<Garage>().MoreGames();
		Assert.True(Asked("OpenURL https://play.google.com/store/apps/developer?id="));
		Find<Garage>().HouseAdClick();
		Assert.Contains("House ad banner clicked", printed.ToString());
	}
	
	[Fact]
	public void EscapeOpensTheQuitScreenAndQuitSaves() {
		OpenGarage();
		// Escape is held for one frame only, then cleared as Program does, so later frames no
		// longer see it held.
		Input.held.Add(KeyCode.Escape);
		Engine.Frame();
		Input.held.Clear();
		Assert.True(Shown("QuitScreen"));
		Find<Garage>().CloseQuitScreen();
		Assert.False(Shown("QuitScreen"));
		// This value differs from the saved one, so the check proves that QuitGame saves.
		Account.instance.CurrentCar = 2;
		Find<Garage>().QuitGame();
		Assert.Equal(2, Saved("CurrentCar"));
		Assert.True(Asked("Quit"));
	}
	
	[Fact]
	public void ConvertMoneyGroupsThousandsWhateverTheCulture() {
		CultureInfo culture = CultureInfo.CurrentCulture;
		CultureInfo.CurrentCulture = new CultureInfo("de-DE");
		string credits = new GameObject("Account").AddComponent<Account>().ConvertMoney(1234567);
		// The culture is restored before the assertion so that a failure can't leave the German
		// culture on for later tests.
		CultureInfo.CurrentCulture = culture;
		Assert.Equal("$1,234,567", credits);
	}
}
