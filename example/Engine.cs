// Plays the Unity engine's part: lays the game's scenes as the editor would have (no scene files), calls
// Awake and OnEnable when a component is added, Start before its first frame and Update each frame, and
// follows the levels that the game loads. The tests lay the scenes with it too.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Engine {
	
	// the scene's objects by the field that they fill
	public static readonly Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
	static readonly List<Component> started = new List<Component>();
	static int followed;
	
	// starts the game: a new engine, the title scene laid and its first frame run
	public static void Boot() {
		Object.scene.Clear();
		started.Clear();
		Application.asked.Clear();
		followed = 0;
		// a new launch: no script has subscribed to the billing plug-in yet
		Unibiller.onBillerReady = null;
		Unibiller.onTransactionsRestored = null;
		Unibiller.onPurchaseCancelled = null;
		Unibiller.onPurchaseFailed = null;
		Unibiller.onPurchaseCompleteEvent = null;
		List<Component> laid = Lay(typeof(LoadGarage), typeof(VideoAdHandler));
		named["LoadingUI"].SetActive(false);
		Wake(laid);
		Frame();
	}
	
	// one frame: Start where it is due, then Update; then the level that the game asked for, if any.
	// False once the game quit or asked for a level that this code doesn't hold.
	public static bool Frame() {
		foreach (Component c in Live().Where(c => !started.Contains(c))) {
			started.Add(c);
			Call(c, "Start");
		}
		foreach (Component c in Live()) {
			Call(c, "Update");
		}
		while (followed < Application.asked.Count) {
			string asked = Application.asked[followed++];
			if (asked == "LoadLevel Garage") {
				LayGarage();
				return Frame();
			}
			if (asked.StartsWith("LoadLevel") || asked == "Quit") {
				Console.WriteLine(asked == "Quit" ? "The game quit: the run ends." : "The level " + asked.Split(' ')[1] + " is not in this code: the run ends.");
				return false;
			}
		}
		return true;
	}
	
	public static Component Find(string typeName) {
		return Object.scene.SelectMany(go => go.components).FirstOrDefault(c => c.GetType().Name == typeName);
	}
	
	static List<Component> Live() {
		return Object.scene.Where(go => go.activeSelf).SelectMany(go => go.components).ToList();
	}
	
	static void Call(Component c, string message) {
		c.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, Type.EmptyTypes)?.Invoke(c, null);
	}
	
	static void Wake(List<Component> laid) {
		foreach (Component c in laid) {
			Call(c, "Awake");
			Call(c, "OnEnable");
		}
	}
	
	static GameObject Named(string name) {
		if (!named.ContainsKey(name)) {
			named[name] = new GameObject(name);
		}
		return named[name];
	}
	
	// a new scene: all but what DontDestroyOnLoad kept goes, then each component gets an object of its own
	// and each of its public fields of a control, GameObject, Transform or Camera an object named after the field
	static List<Component> Lay(params Type[] types) {
		Object.scene.RemoveAll(go => !go.kept);
		named.Clear();
		List<Component> laid = new List<Component>();
		foreach (Type type in types) {
			Component c = new GameObject(type.Name).AddComponent(type);
			foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly)) {
				Type t = f.FieldType;
				if (t == typeof(GameObject) || t == typeof(Transform) || t == typeof(Camera) || t.IsSubclassOf(typeof(dfControl))) {
					GameObject go = Named(f.Name);
					f.SetValue(c, t == typeof(GameObject) ? go : go.GetComponent(t) ?? go.AddComponent(t));
				}
			}
			laid.Add(c);
		}
		return laid;
	}
	
	static void LayGarage() {
		List<Component> laid = Lay(typeof(Account), typeof(Garage), typeof(LevelSelect), typeof(LoadingScreen), typeof(UnibillManager), typeof(vg_banner));
		
		foreach (string bar in new[] {"Power", "Torque", "Nitro"}) {
			foreach (string child in new[] {"Cost", "UpgradeCounter", "Amount", "Upgrade"}) {
				GameObject go = new GameObject(child);
				go.AddComponent(child == "Upgrade" ? typeof(dfButton) : typeof(dfLabel));
				named[bar + "/" + child] = go;
				named[bar].transform.children.Add(go.transform);
			}
		}
		foreach (string popUp in new[] {"ShopWindow", "GoToShop", "RateScreen", "EndGameScreen", "Facebook", "LoadingScreenSprite", "mediumChampionshipLocked", "hardChampionshipLocked"}) {
			named[popUp].GetComponent<dfControl>().IsVisible = false;
		}
		// a blank 1920x1080 background at 100 pixels a unit
		named["GarageBackground"].AddComponent<SpriteRenderer>().sprite = new Sprite { bounds = new Bounds { size = new Vector3(19.2f, 10.8f, 0) } };
		((Garage)laid[1]).SupersonicID = "placeholder-app-key";
		
		Account account = (Account)laid[0];
		account.Money = 5000;
		account.PowerPerUpgrade = 150;
		account.TorquePerUpgrade = 300;
		account.NitroPerUpgrade = 4;
		account.PricePerPower = 0.5f;
		account.PricePerTorque = 0.25f;
		account.PricePerNitro = 100;
		account.Cars.Add(new Account.Car {Name = "Hatchback", Unlocked = true, StartPower = 4000, StartTorque = 8000, Nitro = 0});
		account.Cars.Add(new Account.Car {Name = "Coupe", Price = 8000, StartPower = 5500, StartTorque = 11000, Nitro = 10});
		account.Cars.Add(new Account.Car {Name = "Roadster", Price = 40000, StartPower = 6900, StartTorque = 13800, Nitro = 20});
		foreach (Account.Car car in account.Cars) {
			car.MenuModel = Named(car.Name + " MenuModel");
			car.MenuModel.SetActive(false);
		}
		
		LevelSelect levelSelect = (LevelSelect)laid[2];
		for (int i=1; i<=11; i++) {
			levelSelect.Levels.Add(new LevelSelect.Level {LevelName = "Level"+i, thisLevel = i, SpriteName = "Level"+i, Difficulty = i-1, Reward = 1000*i});
			levelSelect.Sessions.Add(new LevelSelect.Session {LevelName = "Session"+i, thisSession = i, SpriteName = "Session"+i, Difficulty = i-1, Reward = 3000*i,
				session = new Account.Session {Levels = {i, i%11+1, (i+1)%11+1}, index = i-1}});
		}
		Wake(laid);
	}
}
