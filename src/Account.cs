/*
 * Keeps the player's progress and the garage's tuning. Awake publishes the component as instance,
 * then overwrites money, the ads flag, the current car, and each car's unlock and upgrade counts
 * with saved PlayerPrefs values; the fields' own values serve as the defaults. Save and MiniSave
 * write those values back. The car keys use the list position, as in "Car1PowerUpgrade", so Cars
 * must be filled, in a fixed order, before Awake runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Globalization;

public class Account : MonoBehaviour {
	
	[System.Serializable]
	public class Car{
		public string Name;
		public int Price;
		public bool Unlocked;
		public GameObject MenuModel;
		public int StartPower;
		public int PowerUpgrade;
		public int StartTorque;
		public int TorqueUpgrade;
		public int Nitro;
		public int NitroUpgrade;
	}
	
	[System.Serializable]
	public class Session{
		public List<int> Levels = new List<int>();
		public int currentLevel;
		public int currentPlacement;
		public int index;
	}
	
	[System.Serializable]
	public class Ladder{
	}
	
	public enum GameState {Championship}
	
	public static Account instance;
	
	public List<Car> Cars = new List<Car>();
	public int CurrentCar;
	public int Money;
	public bool Ads;
	
	/// <summary>
	/// These tuning values are neither read from nor written to PlayerPrefs here, so they keep
	/// whatever was set on the component.
	/// </summary>
	public int PowerPerUpgrade;
	public int TorquePerUpgrade;
	public int NitroPerUpgrade;
	public float PricePerPower;
	public float PricePerTorque;
	public int PricePerNitro;
	
	public GameState gameState;
	public Ladder currentLadder;
	public Session currentSession;
	
	private void Awake() {
		instance = this;
		
		Money = PlayerPrefs.GetInt("Money", Money);
		Ads = Convert.ToBoolean(PlayerPrefs.GetInt("Ads", Convert.ToInt32(Ads)));
		CurrentCar = PlayerPrefs.GetInt("CurrentCar", CurrentCar);
		
		for (int i=0; i<Cars.Count; i++) {
			Cars[i].Unlocked = Convert.ToBoolean(PlayerPrefs.GetInt("Car"+i+"Unlocked", Convert.ToInt32(Cars[i].Unlocked)));
			Cars[i].PowerUpgrade = PlayerPrefs.GetInt("Car"+i+"PowerUpgrade", Cars[i].PowerUpgrade);
			Cars[i].TorqueUpgrade = PlayerPrefs.GetInt("Car"+i+"TorqueUpgrade", Cars[i].TorqueUpgrade);
			Cars[i].NitroUpgrade = PlayerPrefs.GetInt("Car"+i+"NitroUpgrade", Cars[i].NitroUpgrade);
		}
	}
	
	public void Save() {
		// MiniSave writes only money and the ads flag; Save adds the current car and every car's
		// state.
		MiniSave();
		PlayerPrefs.SetInt("CurrentCar", CurrentCar);
		
		for (int i=0; i<Cars.Count; i++) {
			PlayerPrefs.SetInt("Car"+i+"Unlocked", Convert.ToInt32(Cars[i].Unlocked));
			PlayerPrefs.SetInt("Car"+i+"PowerUpgrade", Cars[i].PowerUpgrade);
			PlayerPrefs.SetInt("Car"+i+"TorqueUpgrade", Cars[i].TorqueUpgrade);
			PlayerPrefs.SetInt("Car"+i+"NitroUpgrade", Cars[i].NitroUpgrade);
		}
	}
	
	public void MiniSave() {
		PlayerPrefs.SetInt("Money", Money);
		PlayerPrefs.SetInt("Ads", Convert.ToInt32(Ads));
	}
	
	/// <summary>
	/// Uses invariant grouping whatever the culture: 12500 gives "$12,500".
	/// </summary>
	public string ConvertMoney(int money) {
		return "$"+money.ToString("N0", CultureInfo.InvariantCulture);
	}
}
