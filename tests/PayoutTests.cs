/*
 * Tests the line payout rules by writing icon IDs straight into the reel strips. Pay fills the
 * three visible rows from space-separated icon names, runs PopulateFaceIcons and CalculatePayout,
 * and returns each line's winningValue. Top and Bottom alternate Orange and Plum, so only the
 * middle row is expected to pay.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The payout rules, on faces set through the public reels: rows are the top, middle and bottom rows of the five reels.
public class PayoutTests : GameTest
{
	const string Top = "Orange Plum Orange Plum Orange", Bottom = "Plum Orange Plum Orange Plum";

	readonly VegasSlots slots;

	public PayoutTests ()
	{
		slots = StartCherryPop();
	}

	float[] Pay (string top, string middle, string bottom)
	{
		string[][] rows = new[] { top, middle, bottom }.Select(r => r.Split(' ')).ToArray();
		for (int reel = 0; reel < 5; reel++)
		{
			SlotInfo[] slot = slots.reelInfo[reel].slotOrder;
			for (int row = 0; row < 3; row++)
				slot[slot.Length - 1 - row].ID = Array.FindIndex(slots.iconInfo, i => i.Name == rows[row][reel]);
		}
		slots.PopulateFaceIcons();
		slots.CalculatePayout();
		return slots.linesInfo.lineInfo.Select(l => l.winningValue).ToArray();
	}

	[Fact]
	public void FromLeftTwoToFiveInARowPayWithWildsStandingIn ()
	{
		Assert.Equal(new float[] { 5, 0, 0, 0, 0, 0, 0, 0, 0 }, Pay(Top, "Cherry Cherry Cherry Lemon Plum", Bottom));
		Assert.Equal(1, Pay(Top, "Cherry Cherry Lemon Lemon Plum", Bottom)[0]);
		// Wild, Cherry, Wild, Cherry counts as four cherries, which pays 20.
		Assert.Equal(20, Pay(Top, "Wild Cherry Wild Cherry Plum", Bottom)[0]);
		Assert.Equal(100, Pay(Top, "Cherry Wild Cherry Cherry Cherry", Bottom)[0]);
		Assert.Equal(1000, Pay(Top, "Wild Wild Wild Wild Wild", Bottom)[0]);
	}

	[Fact]
	public void ASingleIconPaysNothing ()
	{
		Assert.All(Pay(Top, "Cherry Lemon Cherry Lemon Cherry", Bottom), v => Assert.Equal(0, v));
		Assert.False(slots.linesInfo.lineInfo[0].winner);
	}

	[Fact]
	public void FromRightCountsFromTheFifthReel ()
	{
		slots.payoutOrder = PayoutOrder.fromRight;
		// Counted from the right, cherries on reels three to five pay 5, and the same run on the
		// left pays 0.
		Assert.Equal(5, Pay(Top, "Plum Lemon Cherry Cherry Cherry", Bottom)[0]);
		Assert.Equal(20, Pay(Top, "Lemon Cherry Cherry Cherry Wild", Bottom)[0]);
		Assert.Equal(0, Pay(Top, "Cherry Cherry Cherry Lemon Plum", Bottom)[0]);
	}

	[Fact]
	public void ThreeBonusIconsOnAPlayedLineStartTheBonusAndThreeScattersGiveFreeSpins ()
	{
		Pay(Top, "Bonus Lemon Bonus Bonus Plum", Bottom);
		// The three bonus icons need not be adjacent: a lemon sits between them.
		Assert.Equal(3, slots.tempBonusState);
		Assert.True(slots.linesInfo.lineInfo[0].winner);
		// Four scatters, two on the top row and two on the middle row, give a tempScatter of 8 and
		// clear the bonus state.
		Pay("Scatter Plum Orange Plum Scatter", "Cherry Lemon Scatter Lemon Scatter", Bottom);
		Assert.Equal(0, slots.tempBonusState);
		Assert.Equal(8, slots.tempScatter);
	}

	[Fact]
	public void FreeSpinsPlayByThemselvesTakingNothing ()
	{
		// Three scatters here; after about two seconds a free spin starts on its own, taking no
		// coins.
		Pay("Scatter Plum Orange Plum Scatter", "Cherry Lemon Scatter Lemon Plum", Bottom);
		slots.StopReel(4);
		Engine.Frame(Step);
		Assert.Equal("3", Text("Free Spins Count"));
		Wait(2.1f);
		Assert.True(slots.spinning);
		Assert.Equal(1000, Player.coins);
		Assert.Equal("2", Text("Free Spins Count"));
	}
}
