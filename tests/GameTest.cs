using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from empty PlayerPrefs, with what the stand-ins print caught.
public abstract class GameTest {
	protected readonly StringWriter printed = new StringWriter();
	
	protected GameTest() {
		PlayerPrefs.DeleteAll();
		Console.SetOut(printed);
	}
	
	// saves "key=value key=value ..." as a race would have
	protected static void Prefs(string saved) {
		foreach (string pair in saved.Split(' ')) {
			PlayerPrefs.SetInt(pair.Split('=')[0], int.Parse(pair.Split('=')[1]));
		}
	}
	
	// from the title screen to the garage, as the player gets there
	protected static void OpenGarage() {
		Engine.Boot();
		Find<LoadGarage>().PlayGame();
		Engine.Frame();
	}
	
	// from the garage to level select
	protected static LevelSelect OpenLevelSelect() {
		OpenGarage();
		Find<Garage>().Race();
		return Find<LevelSelect>();
	}
	
	protected static T Find<T>() where T : Component {
		return (T)Engine.Find(typeof(T).Name);
	}
	
	protected static T Control<T>(string name) where T : dfControl {
		return Engine.named[name].GetComponent<T>();
	}
	
	protected static string Text(string name) {
		return Control<dfLabel>(name).Text;
	}
	
	protected static bool Shown(string name) {
		return Control<dfControl>(name).IsVisible;
	}
	
	protected static int Saved(string key) {
		return PlayerPrefs.GetInt(key, -1);
	}
	
	// whether the game asked the engine for something that starts so
	protected static bool Asked(string what) {
		return Application.asked.Exists(a => a.StartsWith(what));
	}
}
