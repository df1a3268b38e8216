/*
 * Tests the start of play. The Lobby makes a single player and opens CherryPop after a short
 * delay, and its paged menu opens only unlocked machines. The profile is created fresh or loaded
 * from PlayerPrefs and levels up, the machine builds its reels from the saved bet and lines, and
 * the Lobby button returns with the same player. Nothing is saved unless a test sets PlayerPrefs
 * first.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void TheLobbyMakesOnePlayerAndOpensCherryPopAfterATenthOfASecond ()
	{
		StartLobby();
		Wait(0.05f);
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Null(GameObject.FindWithTag("Player"));
		Wait(0.1f);
		Assert.Equal("CherryPop", Application.loadedLevelName);
		Assert.Equal("UserData(Clone)", GameObject.FindWithTag("Player").name);
		// Loading the Lobby again must not make a second player: only one Coins text shows.
		StartLobby();
		Wait(0.2f);
		Assert.Equal("CherryPop", Application.loadedLevelName);
		Assert.Equal(1, Shown("text Coins "));
	}

	[Fact]
	public void TheLobbyMenuOpensOnlyUnlockedMachinesAndPagesFromZeroToFour ()
	{
		StartCherryPop();
		StartLobby();
		// A deltaTime of 0 keeps Engine.time still, so the Lobby's timed switch to CherryPop
		// cannot fire while its menu is clicked.
		Click(350, 600, 0);
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Equal(1, Shown("label \"Level 3\""));
		Click(95, 600, 0);
		Assert.Equal(1, Shown("button \"CherryPop\" at 127,95"));
		for (int i = 0; i < 6; i++)
			Click(929, 600, 0);
		// Six presses right reach only page 4, moving the button from 127 to −2973, which is 4 ×
		// 775.
		Assert.Equal(1, Shown("button \"CherryPop\" at -2973,95"));
		for (int i = 0; i < 4; i++)
			Click(95, 600, 0);
		Click(200, 600, 0);
		Assert.Equal("CherryPop", Application.loadedLevelName);
	}

	[Fact]
	public void AFirstRunStartsTheProfileWhichLevelsUpAndRollsCoinsUp ()
	{
		StartCherryPop();
		UserData player = Player;
		Assert.Equal("1,000.00", Text("Coins"));
		Assert.Equal("1", Text("Level"));
		Assert.Equal("0 / 1,000", Text("Experience"));
		// 1000 experience raises level 1 to 2 and sets the next threshold to 2000.
		player.AddExperience(1000);
		Assert.Equal(2, PlayerPrefs.GetInt("Level"));
		Assert.Equal(2000, PlayerPrefs.GetFloat("ExperienceToLevel"));
		Assert.Equal("1,000 / 2,000", Text("Experience"));
		// Coins roll up from 1000 to 1030 over about three seconds; after one second fluxCoins
		// lies between 1005 and 1015.
		player.AddCoins(30, true, 1);
		Wait(1);
		Assert.InRange(player.fluxCoins, 1005, 1015);
		Assert.True(player.audio.isPlaying);
		Wait(2.2f);
		Assert.Equal(1030, player.fluxCoins);
		Assert.Equal("1,030.00", Text("Coins"));
		Assert.Equal(1030, PlayerPrefs.GetFloat("Coins"));
	}

	[Fact]
	public void ALaterRunLoadsTheSavedProfile ()
	{
		// An expBarLevel of 0.5 is (3000 − 2000) / (4000 − 2000).
		PlayerPrefs.SetFloat("Coins", 250);
		PlayerPrefs.SetInt("Level", 3);
		PlayerPrefs.SetFloat("Experience", 3000);
		PlayerPrefs.SetFloat("LastLevelExperience", 2000);
		PlayerPrefs.SetFloat("ExperienceToLevel", 4000);
		StartCherryPop();
		Assert.Equal("250.00", Text("Coins"));
		Assert.Equal("3", Text("Level"));
		Assert.Equal(0.5f, Player.expBarLevel);
	}

	[Fact]
	public void TheMachineSetsUpFiveReelsWithSavedBetAndLines ()
	{
		PlayerPrefs.SetInt("currentBet", 5);
		PlayerPrefs.SetInt("lineCount", 4);
		VegasSlots slots = StartCherryPop();
		Assert.Equal(5, slots.reelInfo.Length);
		for (int i = 0; i < 5; i++)
			Assert.Equal(slots.iconsPerReel + i * slots.iconsPerReelDifference, slots.reelInfo[i].slotOrder.Length);
		int faces = 0;
		foreach (IconInfo icon in slots.iconInfo)
			faces += Shown("sprite " + icon.Name + " ");
		// 15 faces are 5 reels × 3 visible rows.
		Assert.Equal(15, faces);
		Assert.Contains(slots.reelInfo.SelectMany(r => r.slotOrder), s => s.ID == slots.iconInfo.Length - 1);
		Assert.Equal("4", Text("LineCount"));
		Assert.Equal("5", Text("BetAmount"));
		// 4 lines × bet 5 = 20.
		Assert.Equal("20", Text("TotalBet"));
		Assert.Equal(1, Shown("text Coins \"1,000.00\""));
	}

	[Fact]
	public void TheLobbyButtonGoesBackToTheLobbyKeepingThePlayer ()
	{
		StartCherryPop();
		UserData player = Player;
		player.AddCoins(5, false, 1);
		Press("Lobby");
		Assert.Equal("Lobby", Application.loadedLevelName);
		Assert.Same(player, Player);
		Assert.Equal(1005, Player.coins);
	}
}
