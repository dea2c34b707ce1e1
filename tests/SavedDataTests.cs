/*
 * Checks GlobalBase's saved data and PersistentData. MyPrefs values, achievements, pro stats and
 * iCloud storage are written, then read back after Scenes.Reboot restarts the game over the same
 * stored prefs. Boot instead resets the host first, so each test starts empty. Other tests cover
 * the pro-stat rings, a full reset, the upsell guard during transitions, the iCloud version
 * counter, and PersistentData's object and int-array stores.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
	[Fact]
	public void SettingsStatsAndPurchasesComeBackOnTheNextBoot()
	{
		GlobalBase GB = Scenes.Boot();
		GB.MyPrefs_SetInt("Options_Music", 40);
		GB.MyPrefs_SetInt("Options_Render", 0);
		GB.MyPrefs_SetInt("Stats_GamesPlayed", 12);
		// Key suffixes map to array slots in different ways. LeagueScoreSaved3 fills
		// LeaguePoints[2] and Location2Locked fills LocationLocked[1]. IAPGained2 and Opponent_HS5
		// keep their indices (2 and 5). Unset league points read -1.
		GB.MyPrefs_SetInt("LeagueScoreSaved3", 900);
		GB.MyPrefs_SetInt("Location2Locked", 0);
		GB.MyPrefs_SetInt("IAPGained2", 1);
		GB.MyPrefs_SetInt("Opponent_HS5", 99);
		GB.MyPrefs_SetString("Opponent_Name5", "Zed");

		GB = Scenes.Reboot();

		Assert.Equal(40, GB.Options_Music);
		Assert.Equal(0, GB.Options_Render);
		Assert.Equal(12, GB.Stats_GamesPlayed);
		Assert.Equal(900, GB.LeaguePoints[2]);
		Assert.Equal(-1, GB.LeaguePoints[3]);
		Assert.Equal(0, GB.LocationLocked[1]);
		Assert.True(GB.IAPGained[2]);
		Assert.False(GB.IAPGained[3]);
		Assert.Equal(99, GB.OpponentHighScores[5]);
		Assert.Equal("Zed", GB.OpponentNames[5]);
	}

	[Fact]
	public void AKeyNotRegisteredIsStillSavedAndRead()
	{
		GlobalBase GB = Scenes.Boot();

		// An unregistered key has no slot (-1), yet its value is still stored and read back.
		GB.MyPrefs_SetInt("NotAKey", 3);

		Assert.Equal(-1, GB.MyPrefs_CheckIntKey("NotAKey"));
		Assert.Equal(3, GB.MyPrefs_GetInt("NotAKey"));
		Assert.NotEqual(-1, GB.MyPrefs_CheckIntKey("Options_SFX"));
	}

	[Fact]
	public void AnAchievementIsJustGainedOnlyTheFirstTimeAndIsKept()
	{
		GlobalBase GB = Scenes.Boot();
		Assert.False(GB.CheckAchievement(7));

		// SetAchievement raises AchievementJustGained only when the achievement is new; setting 7
		// again leaves the cleared flag false.
		GB.SetAchievement(7);
		Assert.True(GB.AchievementJustGained);
		Assert.True(GB.CheckAchievement(7));
		Assert.False(GB.CheckAchievement(8));

		GB.AchievementJustGained = false;
		GB.SetAchievement(7);
		Assert.False(GB.AchievementJustGained);

		GB = Scenes.Reboot();
		Assert.True(GB.CheckAchievement(7));
	}

	[Fact]
	public void ProStatsRecordLocalAndServerRanksAndComeBackAfterSaving()
	{
		GlobalBase GB = Scenes.Boot();
		GB.Stats_ShotsTaken = 30;
		// League -1 opens a master entry holding the current Stats_ShotsTaken, 30. Last argument 1
		// appends a league score, and 0 records a rank and player total. League 2 ends with scores
		// 500 and 800, rank 7 in both slots and 40 players in slot 1.
		GB.UpdateProStats(-1, 0, 0, 0, 0);
		GB.UpdateProStats(2, 500, 0, 0, 1);
		GB.UpdateProStats(2, 500, 7, 40, 0);
		GB.UpdateProStats(2, 800, 0, 0, 1);

		Assert.Equal(30, GB.PS.Stats_ShotsTaken[0]);
		Assert.Equal(1, GB.PS.MasterCurrentIndex);
		Assert.Equal(new[] { 500, 800 }, new[] { GB.PS.LeagueScores[2, 0], GB.PS.LeagueScores[2, 1] });
		Assert.Equal(7, GB.PS.LeagueRanks[2, 0]);
		Assert.Equal(7, GB.PS.LeagueRanks[2, 1]);
		Assert.Equal(40, GB.PS.LeagueTotalPlayers[2, 1]);
		Assert.Equal(2, GB.PS.PerLeagueCurrentSize[2]);

		// SaveProStats is called before Reboot; the restarted game then shows the same shots,
		// league index and totals.
		GB.SaveProStats();
		GB = Scenes.Reboot();

		Assert.Equal(30, GB.PS.Stats_ShotsTaken[0]);
		Assert.Equal(2, GB.PS.PerLeagueCurrentIndex[2]);
		Assert.Equal(40, GB.PS.LeagueTotalPlayers[2, 1]);
	}

	[Fact]
	public void ProStatsRingsWrapAt256()
	{
		GlobalBase GB = Scenes.Boot();
		// 257 rounds into rings of 256: both indices wrap to 1, sizes stop at 256, and slot 0 is
		// overwritten by the 257th score, 256.
		for (int i = 0; i < 257; i++)
		{
			GB.UpdateProStats(-1, 0, 0, 0, 0);
			GB.UpdateProStats(0, i, 0, 0, 1);
		}

		Assert.Equal(1, GB.PS.MasterCurrentIndex);
		Assert.Equal(256, GB.PS.MasterCurrentSize);
		Assert.Equal(1, GB.PS.PerLeagueCurrentIndex[0]);
		Assert.Equal(256, GB.PS.PerLeagueCurrentSize[0]);
		Assert.Equal(256, GB.PS.LeagueScores[0, 0]);
	}

	[Fact]
	public void ResetAllDataPutsNamesScoresStatsAndPointsBack()
	{
		GlobalBase GB = Scenes.Boot();
		GB.MyPrefs_SetInt("LeagueScoreSaved1", 300);
		GB = Scenes.Reboot();
		GB.OpponentNames[3] = "Changed";
		GB.OpponentHighScores[109] = 1;
		GB.Stats_FoulCount = 9;
		GB.SetAchievement(2);
		GB.UpdateProStats(-1, 0, 0, 0, 0);

		// The reset restores the opponent names and high scores and clears achievements, stats and
		// the pro-stat index. It sets league 1 points to 0 and the rest to -1. The names and
		// CurrentLeagueLevel = -1 are also written back to PlayerPrefs.
		GB.ResetAllData();

		Assert.Equal("Nigel Ashby", GB.OpponentNames[3]);
		Assert.Equal(145, GB.OpponentHighScores[109]);
		Assert.False(GB.CheckAchievement(2));
		Assert.Equal(0, GB.Stats_FoulCount);
		Assert.Equal(0, GB.PS.MasterCurrentIndex);
		Assert.Equal(0, GB.LeaguePoints[0]);
		Assert.Equal(-1, GB.LeaguePoints[1]);
		Assert.Equal("Nigel Ashby", PlayerPrefs.GetString("Opponent_Name3"));
		Assert.Equal(-1, PlayerPrefs.GetInt("CurrentLeagueLevel"));
	}

	[Fact]
	public void FullGameUpsellIsRefusedDuringATransition()
	{
		GlobalBase GB = Scenes.Boot();
		// While a transition runs, the upsell is refused and UpSell stays 0.
		GB.inTransition = true;
		GB.FullGameUpsell();
		Assert.Equal(0, GB.UpSell);

		GB.inTransition = false;
		GB.FullGameUpsell();
		Assert.Equal(1, GB.UpSell);
	}

	[Fact]
	public void EverySavedChangeMovesTheICloudVersionOnOnce()
	{
		GlobalBase GB = Scenes.Boot();
		// A fresh boot saves version 1. One saved change and two frames move it to 2, which is
		// mirrored in slot 0 of the iCloud int storage.
		Assert.Equal(1, GB.iCloudVersionNumber);
		Assert.Equal(1, PlayerPrefs.GetInt("iCloudVersionNumber"));

		GB.MyPrefs_SetString("Opponent_Name1", "Ann");
		Host.Frame();
		Host.Frame();

		Assert.Equal(2, GB.iCloudVersionNumber);
		Assert.Equal(2, GB.MyPrefs_IntStorage_iCloud[0]);
	}

	[Fact]
	public void SavedICloudStorageIsTakenWhenCloseAndFlaggedWhenFarBehind()
	{
		GlobalBase GB = Scenes.Boot();
		// -999 fills the unused slots; slot 0 holds the version.
		int[] storage = Enumerable.Repeat(-999, GB.MyPrefs_IntStorage_iCloud.Length).ToArray();
		storage[0] = 3;
		storage[GB.MyPrefs_CheckIntKey("Options_Music")] = 30;
		GB.SaveData.SetIntArray("IntStorage", storage);

		// Version 3 is close to the local 1, so the stored music volume of 30 is taken. With
		// version 40, the restart raises iCloudMismatch instead.
		GB = Scenes.Reboot();
		Assert.False(GB.iCloudMismatch);
		Assert.Equal(30, GB.Options_Music);

		storage[0] = 40;
		GB.SaveData.SetIntArray("IntStorage", storage);
		GB = Scenes.Reboot();
		Assert.True(GB.iCloudMismatch);
	}

	[Fact]
	public void PersistentDataStoresObjectsUnderTheirOwnKeys()
	{
		GlobalBase GB = Scenes.Boot();
		PersistentData data = GB.SaveData;
		// Loads return null until something has been saved under that key.
		Assert.Null(data.loadEngineData());
		Assert.Null(data.loadRailData());

		data.saveEngineData(new List<int> { 1, 2 });
		data.saveBallsAnimData1(new[] { 3f });
		data.saveBallsAnimData2("balls");
		data.saveRailData(new Dictionary<string, int> { { "red", 4 } });

		Assert.Equal(new List<int> { 1, 2 }, data.loadEngineData());
		Assert.Equal(new[] { 3f }, data.loadBallsAnimData1());
		Assert.Equal("balls", data.loadBallsAnimData2());
		Assert.Equal(4, ((Dictionary<string, int>)data.loadRailData())["red"]);
	}

	[Fact]
	public void IntArraysRoundTripAndBadDataReadsEmpty()
	{
		PersistentData data = Scenes.Boot().SaveData;

		Assert.True(data.SetIntArray("A", 4, -5, 6));
		Assert.Equal(new[] { 4, -5, 6 }, data.GetIntArray("A"));
		// With no values the call returns false and the key reads empty. A stored string with an
		// empty field, "1||2", also reads empty.
		Assert.False(data.SetIntArray("B"));
		Assert.Empty(data.GetIntArray("B"));
		data.SetIntArray("C", 7);
		Assert.Equal(new[] { 7 }, data.GetIntArray("C"));
		PlayerPrefs.SetString("D", "1||2");
		Assert.Empty(data.GetIntArray("D"));
	}
}
