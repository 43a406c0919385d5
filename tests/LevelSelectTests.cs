/*
 * Drives level select, reached from the garage's Race button, through its three modes: free ride
 * plays one level, career plays one session, and championships play a ladder. The data are
 * Engine's eleven levels and sessions. Number i has difficulty i−1 and a reward of 1000×i for a
 * level or 3000×i for a session, and session i races levels i, i%11+1 and (i+1)%11+1. Each play is
 * checked by what it saves and by its request for the Stadium level.
 */
using UnityEngine;
using Xunit;

public class LevelSelectTests : GameTest {
	
	[Fact]
	public void RaceOpensTheGameModesWithUnlocksInOrderAndTheLastPlayed() {
		// Session4Unlocked is saved but session 3 is not, and the expected result keeps session 4
		// locked behind the locked session 3.
		Prefs("Level2Unlocked=1 Session2Unlocked=1 Session4Unlocked=1 LastPlayedLevel=1 LastPlayedSession=3");
		LevelSelect levelSelect = OpenLevelSelect();
		Assert.True(Shown("GameModeScreen") && Shown("LevelSelect"));
		Assert.False(Shown("CareerScreen") || Shown("ChampionshipScreen") || Shown("FreeRideScreen") || Shown("LoadingScreenSprite") || Shown("GarageUI"));
		Assert.False(Engine.named["Hatchback MenuModel"].activeSelf);
		Assert.Equal(new[] {true, true, false}, levelSelect.Levels.GetRange(0, 3).ConvertAll(l => l.Unlocked));
		Assert.Equal(new[] {true, true, false, false}, levelSelect.Sessions.GetRange(0, 4).ConvertAll(s => s.Unlocked));
		Assert.Equal(1, levelSelect.currentLevel);
		Assert.Equal(3, levelSelect.currentSession);
	}
	
	[Fact]
	public void FreeRideWrapsRoundAndPlaysAnOpenLevel() {
		Prefs("Level2Unlocked=1");
		LevelSelect levelSelect = OpenLevelSelect();
		levelSelect.SelectFreeRide();
		Assert.True(Shown("FreeRideScreen") && !Shown("GameModeScreen"));
		// Stepping back from level 1 wraps to level 11, which is locked.
		levelSelect.PreviousLevel();
		Assert.Equal("Level 11", Text("LevelName"));
		Assert.Equal("Complete the last level", Text("LevelObjectives"));
		Assert.True(Shown("LevelLocked"));
		Assert.False(Control<dfButton>("LevelPlayButton").IsEnabled);
		levelSelect.NextLevel();
		// Two steps on from 11 lead to 1, then to 2, whose reward is 1000×2.
		levelSelect.NextLevel();
		Assert.Equal("Level 2", Text("LevelName"));
		Assert.Equal("Reward: $2,000", Text("LevelObjectives"));
		Assert.False(Shown("LevelLocked"));
		Assert.True(Control<dfButton>("LevelPlayButton").IsEnabled);
		levelSelect.PlayLevel();
		// LastPlayedLevel is the zero-based position 1, and the difficulty is 2−1; free ride
		// leaves money at the 5000 start.
		Assert.Equal(new[] {1, 1, 2000, 1, 5000}, new[] {Saved("LastPlayedLevel"), Saved("GameState"), Saved("Reward"), Saved("Difficulty"), Saved("Money")});
		Assert.Equal("Level2", PlayerPrefs.GetString("selectedLevel"));
		Assert.True(Shown("LoadingScreenSprite"));
		Assert.True(Asked("LoadLevelAsync Stadium"));
		// The request starts with "LoadLevel" and isn't the garage, so Engine ends the run.
		Assert.False(Engine.Frame());
	}
	
	[Fact]
	public void CareerWrapsRoundAndPlaysASession() {
		Prefs("Session2Unlocked=1");
		LevelSelect levelSelect = OpenLevelSelect();
		levelSelect.SelectCareer();
		Assert.True(Shown("CareerScreen") && !Shown("GameModeScreen"));
		levelSelect.PreviousSession();
		Assert.Equal("Session 11", Text("SessionName"));
		Assert.Equal("Complete the last Session", Text("SessionObjectives"));
		Assert.False(Control<dfButton>("SessionPlayButton").IsEnabled);
		levelSelect.NextSession();
		levelSelect.NextSession();
		Assert.Equal("Session 2", Text("SessionName"));
		Assert.Equal("Reward: $6,000", Text("SessionObjectives"));
		levelSelect.PlaySession();
		Assert.Same(levelSelect.Sessions[1].session, Account.instance.currentSession);
		Assert.Equal("Level2", PlayerPrefs.GetString("selectedLevel"));
		// Session 2 races levels 2, 2%11+1 = 3 and 3%11+1 = 4, starts at the first of them, and
		// has index 1, reward 6000 and difficulty 1.
		Assert.Equal(new[] {2, 2, 3, 4, 0, 0, 1, 2, 6000, 1},
			new[] {Saved("GameState"), Saved("CurrentSessionLevel0"), Saved("CurrentSessionLevel1"), Saved("CurrentSessionLevel2"), Saved("CurrentSessionCurrentLevel"),
				Saved("PlayerPlacement"), Saved("SessionIndex"), Saved("ThisSession"), Saved("Reward"), Saved("Difficulty")});
		Assert.True(Asked("LoadLevelAsync Stadium"));
	}
	
	[Fact]
	public void ChampionshipsPlayWhenUnlockedAndLockedOnesDoNothing() {
		LevelSelect levelSelect = OpenLevelSelect();
		levelSelect.SelectChampionship();
		Assert.True(Shown("ChampionshipScreen") && Shown("mediumChampionshipLocked") && Shown("hardChampionshipLocked"));
		Assert.False(Control<dfButton>("mediumChampionshipButton").IsEnabled || Control<dfButton>("hardChampionshipButton").IsEnabled);
		levelSelect.MediumChampionship();
		levelSelect.HardChampionship();
		// Locked championships save nothing, so GameState reads back as Saved's −1 default.
		Assert.Equal(-1, Saved("GameState"));
		Assert.False(Asked("LoadLevelAsync"));
		
		Prefs("MediumChampionshipUnlocked=1 HardChampionshipUnlocked=1");
		levelSelect.SelectChampionship();
		Plays(levelSelect.EasyChampionship, 1, 3, 0, 1);
		Plays(levelSelect.MediumChampionship, 4, 6, 4, 2);
		Plays(levelSelect.HardChampionship, 7, 10, 9, 3);
		Assert.True(Shown("LoadingScreenSprite"));
	}
	
	static void Plays(System.Action championship, int firstLevel, int lastLevel, int difficulty, int number) {
		// Both are cleared first so that each call must set a ladder and ask for the level itself.
		Account.instance.currentLadder = null;
		Application.asked.Clear();
		championship();
		Assert.Equal(Account.GameState.Championship, Account.instance.gameState);
		Assert.NotNull(Account.instance.currentLadder);
		Assert.Equal(new[] {3, 0, difficulty, number}, new[] {Saved("GameState"), Saved("LadderRound"), Saved("Difficulty"), Saved("Championship")});
		// The level's name is "Level" followed by its number, so Substring(5) leaves the number:
		// "Level7" gives 7.
		Assert.InRange(int.Parse(PlayerPrefs.GetString("selectedLevel").Substring(5)), firstLevel, lastLevel);
		Assert.True(Asked("LoadLevelAsync Stadium"));
	}
}
