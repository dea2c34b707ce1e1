/*
 * Boots the game through Scenes.Boot and checks the global data it builds: names, locks, purchases
 * and the jump to level 1. A separate test steps the boot scene frame by frame to show the front
 * end is not loaded early.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void BootBuildsTheGameDataAndLoadsTheFrontEnd()
	{
		GlobalBase GB = Scenes.Boot();

		Assert.Equal(1, Application.loadedLevel);
		Assert.True(GB.audioManager);
		Assert.False(GlobalBase.bPaid);
		Assert.Equal(0, GB.LoggedIntoGPGS);
		Assert.Equal(128, GB.OpponentNames.Length);
		Assert.Equal("THE OLD MILL", GB.LocationNames[3]);
		Assert.Equal("THE HERO", GB.AchievementNames[21]);
		Assert.Equal(7, GB.appcount);
		Assert.Equal("VENUE2UNLOCK", GB._IAPData[6].ProductID);
		Assert.Equal(22050, Scenes.ENGINE_GetAudioSampleLength(5));
		Assert.Equal(145, GB.OpponentHighScores[109]);
	}

	[Fact]
	public void PurchasesStartUnboughtButTheFullGame()
	{
		GlobalBase GB = Scenes.Boot();

		Assert.True(GB.IAPGained[0]);
		Assert.True(GB.IAPGained.Skip(1).All(gained => !gained));
		Assert.Equal(1, GB.LocationLocked[1]);
	}

	[Fact]
	public void LevelOneIsNotLoadedBeforeASecondHasPassed()
	{
		Host.Reset();
		BootScene.Register();
		Host.LoadScene(0);
		// 0.9 s rounds to 54 frames of 1/60 s, which is still short of the one-second wait.
		Host.Run(0.9f);

		Assert.Equal(0, Application.loadedLevel);
	}
}
