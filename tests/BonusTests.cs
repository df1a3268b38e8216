/*
 * Plays the pick-a-bonus game of CherryPop. BonusLanded rigs the reel strips so that bonus icons
 * land on the middle row, recomputes the payout and stops the last reel. The tests then click
 * items through the bonus camera and check the pick count, the sum paid to the player and the
 * return of the reels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BonusTests : GameTest
{
	// Three bonus icons on the middle line, the first line played, then the reels stop.
	static VegasSlots BonusLanded ()
	{
		VegasSlots slots = StartCherryPop();
		int lemon = 1, bonus = 8;
		foreach (ReelInfo reel in slots.reelInfo)
			reel.slotOrder[reel.slotOrder.Length - 2].ID = lemon;
		for (int i = 0; i < 3; i++)
			slots.reelInfo[i].slotOrder[slots.reelInfo[i].slotOrder.Length - 2].ID = bonus;
		slots.PopulateFaceIcons();
		slots.CalculatePayout();
		slots.StopReel(4);
		return slots;
	}

	static void Pick (VegasSlots slots, int item)
	{
		// The items are seen by the bonus camera, not Camera.main, so the click is projected
		// through it.
		Vector3 point = slots.bonusInfo.bonusCamera.WorldToScreenPoint(slots.bonusInfo.bonusItemInfo[item].@object.transform.position);
		Click(point.x, point.y);
	}

	[Fact]
	public void ThreeBonusIconsOpenThePickGameWhichPaysTheSumOfThePicksOnce ()
	{
		VegasSlots slots = BonusLanded();
		Assert.Equal("3", Text("Picks"));
		Assert.False(slots.reelInfo[0].reel.activeSelf);
		Wait(3.2f);
		// A click that hits no item uses no pick.
		Click(512, 700);
		Assert.Equal("3", Text("Picks"));
		float sum = 0;
		foreach (int item in new[] { 0, 2, 4 })
		{
			Pick(slots, item);
			sum += slots.bonusInfo.bonusItemInfo[item].@object.GetComponent<BonusObjectValue>().Value;
		}
		Assert.Equal("0", Text("Picks"));
		Assert.Equal(3, Shown("text Label "));
		Assert.True(sum > 0);
		Wait(5.2f);
		// A first run starts at 1000 coins, so the picks are paid exactly once, and pressing
		// IncreaseBet afterwards must not pay them again.
		Assert.Equal(1000 + sum, Player.coins);
		Assert.True(slots.reelInfo[0].reel.activeSelf);
		Assert.Equal(0, Shown("text Label "));
		Press("IncreaseBet");
		Assert.Equal("2", Text("BetAmount"));
		Assert.Equal(1000 + sum, Player.coins);
	}

	[Fact]
	public void TheHudShowsTheMachineAndPlayerValuesAndTheBonusPart ()
	{
		VegasSlots slots = StartCherryPop(2);
		Press("Spin");
		while (slots.spinning)
			Engine.Frame(Step);
		Engine.Frame(Step);
		Assert.Equal("1", Text("Current Bet"));
		Assert.Equal("9", Text("Lines"));
		Assert.Equal("9", Text("Total Bet"));
		Assert.Equal(Text("TotalWin"), Text("Total Payout"));
		Assert.Equal(Player.coins.ToString("n2"), Text("Player Coins"));
		Assert.Equal("1", Text("Player Level"));
		Assert.Null(GameObject.Find("Bonus Round"));
		slots.StartBonusMiniGame();
		Wait(3.2f);
		Assert.Equal("BONUS ROUND", Text("Bonus Round"));
	}

	[Fact]
	public void EndBonusMiniGameBringsTheReelsAndWinningEffectsBack ()
	{
		VegasSlots slots = BonusLanded();
		slots.EndBonusMiniGame();
		Assert.True(slots.reelInfo.All(r => r.reel.activeSelf));
		Engine.Frame(Step);
		// Only the first line shows, the one BonusLanded played.
		Assert.Equal(1, Shown("line Line 1"));
		Wait(1.1f);
		Assert.Equal(1, Shown("sprite Machine "));
		Press("IncreaseBet");
		Assert.Equal("2", Text("BetAmount"));
	}
}
