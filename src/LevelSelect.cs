/*
 * Runs the race-selection menu that Garage.Race opens by calling startLevelSelect. That call
 * restores the last-played level and session indexes from PlayerPrefs, recomputes unlock flags and
 * shows the game-mode screen. SelectCareer and SelectFreeRide each show a wrapping carousel, and
 * SelectChampionship shows three difficulty tiers. PlayLevel, PlaySession and the championship
 * methods write the chosen race settings into PlayerPrefs under fixed keys, show the loading
 * screen and start loadlevel, which saves the account and loads the Stadium scene.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class LevelSelect : MonoBehaviour {
	
	/// <summary>
	/// Inspector-edited free-ride entry. LevelName is both the prefix of its PlayerPrefs unlock key
	/// (LevelName + "Unlocked") and the display text, where a space is inserted at index 5, so it
	/// needs at least five characters; a name like "Level3" shows as "Level 3".
	/// </summary>
	[System.Serializable]
	public class Level{
		public string LevelName;
		public int thisLevel;
		public string SpriteName;
		public int Difficulty;
		public bool Unlocked;
		public int Reward;
	}
	
	/// <summary>
	/// Career entry with the same key rule as Level, but the display space goes at index 7, so
	/// "Session2" shows as "Session 2". PlaySession hands its session object to
	/// Account.instance.currentSession.
	/// </summary>
	[System.Serializable]
	public class Session{
		public string LevelName;
		public int thisSession;
		public string SpriteName;
		public int Difficulty;
		public Account.Session session;
		public bool Unlocked;
		public int Reward;
	}
	
	/// <summary>
	/// Index into Levels of the carousel's centre entry; restored from LastPlayedLevel and saved
	/// back by PlayLevel, so it must stay within the range of Levels.
	/// </summary>
	public int currentLevel;
	public List<Level> Levels = new List<Level>();
	
	public int currentSession;
	public List<Session> Sessions = new List<Session>();
	
	/// <summary>
	/// Read from PlayerPrefs by SelectChampionship and checked again by MediumChampionship and
	/// HardChampionship, which return at once while the flag is false.
	/// </summary>
	public bool MediumChampionshipUnlocked;
	public bool HardChampionshipUnlocked;
	
	public dfSprite PreviousLevelSprite;
	public dfSprite CurrentLevelSprite;
	public dfSprite NextLevelSprite;
	public dfLabel LevelName;
	public dfSprite LevelLocked;
	public dfLabel LevelObjectives;
	public dfButton LevelPlayButton;
	
	public dfSprite PreviousSessionSprite;
	public dfSprite CurrentSessionSprite;
	public dfSprite NextSessionSprite;
	public dfLabel SessionName;
	public dfSprite SessionLocked;
	public dfLabel SessionObjectives;
	public dfButton SessionPlayButton;
	
	public dfSprite LoadingScreenSprite;
	
	
	public dfSprite GameModeScreen;
	public dfSprite CareerScreen;
	public dfSprite ChampionshipScreen;
	public dfSprite FreeRideScreen;
	
	public dfButton mediumChampionshipButton;
	public dfButton hardChampionshipButton;
	public dfSprite mediumChampionshipLocked;
	public dfSprite hardChampionshipLocked;
	
	public void startLevelSelect () {
		
		currentLevel = PlayerPrefs.GetInt("LastPlayedLevel", 0);
		currentSession = PlayerPrefs.GetInt("LastPlayedSession", 0);
		
		// The first level defaults to unlocked when its key has never been written; every other
		// level defaults to locked.
		for (int i=0; i<Levels.Count; i++) {
			if(i==0) {
				Levels[i].Unlocked = Convert.ToBoolean(PlayerPrefs.GetInt(Levels[i].LevelName+"Unlocked", 1));
			}
			else {
				Levels[i].Unlocked = Convert.ToBoolean(PlayerPrefs.GetInt(Levels[i].LevelName+"Unlocked", 0));
			}
		}
		
		CheckUnlocks();
		
		LoadingScreenSprite.IsVisible = false;
		
		GameModeScreen.IsVisible = true;
		CareerScreen.IsVisible = false;
		ChampionshipScreen.IsVisible = false;
		FreeRideScreen.IsVisible = false;
		
	}
	
	/// <summary>
	/// Unlocks form a chain: each loop starts at index 1 and stops at the first entry whose key is
	/// not 1, so with keys set for entries 1 and 3 but not 2, only entries 0 and 1 are set here.
	/// Entries after the break keep the Unlocked value they already held.
	/// </summary>
	private void CheckUnlocks () {
		
		// Entry 0 is forced unlocked whatever its key says; an empty list would throw here.
		Levels[0].Unlocked = true;
		
		for(int i=1; i<Levels.Count; i++) {
			if(PlayerPrefs.GetInt(Levels[i].LevelName+"Unlocked", 0)==1) {
				Levels[i].Unlocked = true;
			}
			else {
				break;	
			}
		}
		
		Sessions[0].Unlocked = true;
		
		for(int i=1; i<Sessions.Count; i++) {
			if(PlayerPrefs.GetInt(Sessions[i].LevelName+"Unlocked", 0)==1) {
				Sessions[i].Unlocked = true;
			}
			else {
				break;	
			}
		}
		
	}
	
	public void SelectCareer() {
		SetSessions(currentSession);
		GameModeScreen.IsVisible = false;
		CareerScreen.IsVisible = true;
	}
	
	public void SelectChampionship() {
		MediumChampionshipUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt("MediumChampionshipUnlocked", 0));
		HardChampionshipUnlocked = Convert.ToBoolean(PlayerPrefs.GetInt("HardChampionshipUnlocked", 0));
		
		if(!MediumChampionshipUnlocked) {
			mediumChampionshipButton.Disable();
			mediumChampionshipLocked.IsVisible = true;
		}
		
		if(!HardChampionshipUnlocked) {
			hardChampionshipButton.Disable();	
			hardChampionshipLocked.IsVisible = true;
		}
		
		GameModeScreen.IsVisible = false;
		ChampionshipScreen.IsVisible = true;
	}
	
	public void SelectFreeRide() {
		SetLevels(currentLevel);
		GameModeScreen.IsVisible = false;
		FreeRideScreen.IsVisible = true;
	}
	
	/// <summary>
	/// Random.Range with int arguments excludes its upper bound, so this picks Level1 to Level3;
	/// the medium and hard tiers draw 4 to 6 and 7 to 10. Each tier starts a fresh ladder at round
	/// 0 and stores GameState 3 beside Account's gameState.
	/// </summary>
	public void EasyChampionship() {
		Account.instance.gameState = Account.GameState.Championship;
		PlayerPrefs.SetInt("GameState", 3);
		PlayerPrefs.SetString("selectedLevel", "Level"+UnityEngine.Random.Range(1, 4));
		Account.instance.currentLadder = new Account.Ladder();
		PlayerPrefs.SetInt("LadderRound", 0);
		PlayerPrefs.SetInt("Difficulty", 0);
		PlayerPrefs.SetInt("Championship", 1);
		LoadingScreen.Instance.ShowLoadingScreen();
		StartCoroutine(loadlevel());
	}
	
	public void MediumChampionship() {
		if (!MediumChampionshipUnlocked)
			return;
			Account.instance.gameState = Account.GameState.Championship;
		PlayerPrefs.SetInt("GameState", 3);
		PlayerPrefs.SetString("selectedLevel", "Level"+UnityEngine.Random.Range(4, 7));
		Account.instance.currentLadder = new Account.Ladder();
		PlayerPrefs.SetInt("LadderRound", 0);
		PlayerPrefs.SetInt("Difficulty", 4);
		PlayerPrefs.SetInt("Championship", 2);
		LoadingScreen.Instance.ShowLoadingScreen();
		StartCoroutine(loadlevel());
	}
	
	public void HardChampionship() {
		if (!HardChampionshipUnlocked)
			return;
		Account.instance.gameState = Account.GameState.Championship;
		PlayerPrefs.SetInt("GameState", 3);
		PlayerPrefs.SetString("selectedLevel", "Level"+UnityEngine.Random.Range(7, 11));
		Account.instance.currentLadder = new Account.Ladder();
		PlayerPrefs.SetInt("LadderRound", 0);
		PlayerPrefs.SetInt("Difficulty", 9);
		PlayerPrefs.SetInt("Championship", 3);
		LoadingScreen.Instance.ShowLoadingScreen();
		StartCoroutine(loadlevel());
	}
	
	public void PlayLevel() {
		PlayerPrefs.SetInt("LastPlayedLevel", currentLevel);
		PlayerPrefs.SetInt("GameState", 1);
		// Scene names count from one while indexes count from zero, so index 0 selects "Level1".
		// GameState 1 marks a free ride.
		PlayerPrefs.SetString("selectedLevel", "Level"+(currentLevel+1));
		PlayerPrefs.SetInt("Reward", Levels[currentLevel].Reward);
		PlayerPrefs.SetInt("Difficulty", Levels[currentLevel].Difficulty);
		LoadingScreen.Instance.ShowLoadingScreen();
		StartCoroutine(loadlevel());
	}
	
	/// <summary>
	/// The session's first level becomes the scene to load, and each of its levels is stored under
	/// CurrentSessionLevel0, CurrentSessionLevel1 and so on, so its Levels list must not be empty.
	/// GameState 2 marks a career session.
	/// </summary>
	public void PlaySession() {
		PlayerPrefs.SetInt("LastPlayedSession", currentSession);
		PlayerPrefs.SetInt("GameState", 2);
		Account.instance.currentSession = Sessions[currentSession].session;
		PlayerPrefs.SetString("selectedLevel", "Level"+Account.instance.currentSession.Levels[0]);
		
		for(int i=0; i<Account.instance.currentSession.Levels.Count; i++) {
			PlayerPrefs.SetInt("CurrentSessionLevel"+i, Account.instance.currentSession.Levels[i]);
		}
		PlayerPrefs.SetInt("CurrentSessionCurrentLevel", Account.instance.currentSession.currentLevel);
		PlayerPrefs.SetInt("PlayerPlacement", Account.instance.currentSession.currentPlacement);
		PlayerPrefs.SetInt("SessionIndex", Account.instance.currentSession.index);
		PlayerPrefs.SetInt("ThisSession", Sessions[currentSession].thisSession);
		
		PlayerPrefs.SetInt("Reward", Sessions[currentSession].Reward);
		PlayerPrefs.SetInt("Difficulty", Sessions[currentSession].Difficulty);
		LoadingScreen.Instance.ShowLoadingScreen();
		StartCoroutine(loadlevel());
	}
	
	/// <summary>
	/// Saves first so account changes made in the menus are written before the scene changes, then
	/// yields on the async load of Stadium.
	/// </summary>
	private IEnumerator loadlevel() {
		Account.instance.Save();
		AsyncOperation async = Application.LoadLevelAsync("Stadium");
		yield return async;
	}
	
	/// <summary>
	/// Fills the three carousel sprites around the given index, wrapping at both ends: with 10
	/// levels, index 0 shows 9 on the left and 1 on the right, and index 9 shows 0 on the right.
	/// With one level all three show it.
	/// </summary>
	public void SetLevels (int _currentLevel) {
		
		int previous;
		int next;
		
		if(_currentLevel-1<0) {
			previous = Levels.Count-1;
		} else {
			previous = _currentLevel-1;
		}
		
		if(_currentLevel+1==Levels.Count) {
			next = 0;
		} else {
			next  = _currentLevel+1;
		}
		
		CurrentLevelSprite.SpriteName = Levels[_currentLevel].SpriteName;
		PreviousLevelSprite.SpriteName = Levels[previous].SpriteName;
		NextLevelSprite.SpriteName = Levels[next].SpriteName;
		
		// Updated before the labels so NextLevel, PreviousLevel and PlayLevel work from the entry
		// now displayed.
		currentLevel = _currentLevel;
		
		LevelName.Text = Levels[currentLevel].LevelName.Insert(5, " ");
		LevelLocked.IsVisible = !Levels[currentLevel].Unlocked;
		if(Levels[currentLevel].Unlocked) {
			LevelObjectives.Text = "Reward: "+Account.instance.ConvertMoney(Levels[currentLevel].Reward);
		} else {
			LevelObjectives.Text = "Complete the last level";	
		}
		// Locked entries are still shown, but their play button is disabled.
		LevelPlayButton.IsEnabled = Levels[currentLevel].Unlocked;
		
	}
	
	/// <summary>
	/// Same wrap rule as SetLevels: stepping past the last index returns to 0.
	/// </summary>
	public void NextLevel() {
		int next;
		
		if(currentLevel+1==Levels.Count) {
			next = 0;
		} else {
			next  = currentLevel+1;
		}
		
		SetLevels(next);
		
	}
	
	public void PreviousLevel() {
		int previous;
		
		if(currentLevel-1<0) {
			previous = Levels.Count-1;
		} else {
			previous = currentLevel-1;
		}
		
		SetLevels(previous);
	}
	
	/// <summary>
	/// Session carousel, with the same wrapping rules as SetLevels.
	/// </summary>
	public void SetSessions (int _currentSession) {
		
		int previous;
		int next;
		
		if(_currentSession-1<0) {
			previous = Sessions.Count-1;
		} else {
			previous = _currentSession-1;
		}
		
		if(_currentSession+1==Sessions.Count) {
			next = 0;
		} else {
			next  = _currentSession+1;
		}
		
		CurrentSessionSprite.SpriteName = Sessions[_currentSession].SpriteName;
		PreviousSessionSprite.SpriteName = Sessions[previous].SpriteName;
		NextSessionSprite.SpriteName = Sessions[next].SpriteName;
		
		currentSession = _currentSession;
		
		SessionName.Text = Sessions[currentSession].LevelName.Insert(7, " ");
		SessionLocked.IsVisible = !Sessions[currentSession].Unlocked;
		if(Sessions[currentSession].Unlocked) {
			SessionObjectives.Text = "Reward: "+Account.instance.ConvertMoney(Sessions[currentSession].Reward);
		} else {
			SessionObjectives.Text = "Complete the last Session";	
		}
		SessionPlayButton.IsEnabled = Sessions[currentSession].Unlocked;
		
	}
	
	public void NextSession() {
		int next;
		
		if(currentSession+1==Sessions.Count) {
			next = 0;
		} else {
			next  = currentSession+1;
		}
		
		SetSessions(next);
		
	}
	
	public void PreviousSession() {
		int previous;
		
		if(currentSession-1<0) {
			previous = Sessions.Count-1;
		} else {
			previous = currentSession-1;
		}
		
		SetSessions(previous);
	}
	
}
