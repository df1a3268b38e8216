/*
 * Plays CherryPop through its on-screen buttons: each test presses named objects where Camera.main
 * shows them, then reads TextMesh texts and Engine.Show. The tests cover line and bet wrapping,
 * spin cost and payout, refusal, max bet, the pay table and taps.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SlotTests : GameTest
{
	[Fact]
	public void LineButtonsWrapBetweenOneAndAllLinesAndShowThePlayedLines ()
	{
		StartCherryPop();
		// One IncreaseLines from the start gives 1, so it wraps past the top, and DecreaseLines
		// from 1 gives 9.
		Press("IncreaseLines");
		Assert.Equal("1", Text("LineCount"));
		Assert.Equal(1, Shown("line "));
		Press("DecreaseLines");
		Assert.Equal("9", Text("LineCount"));
		Press("DecreaseLines");
		Assert.Equal("8", Text("LineCount"));
		Assert.Equal(8, Shown("line "));
	}

	[Fact]
	public void BetButtonsWrapBetweenTheFirstBetAndMaxBet ()
	{
		// From a saved currentBet of 0, DecreaseBet wraps to 50 (450 is 9 lines × 50) and
		// IncreaseBet wraps back to 0.1.
		PlayerPrefs.SetInt("currentBet", 0);
		StartCherryPop();
		Press("DecreaseBet");
		Assert.Equal("50", Text("BetAmount"));
		Assert.Equal("450", Text("TotalBet"));
		Press("IncreaseBet");
		Assert.Equal("0.1", Text("BetAmount"));
	}

	[Fact]
	public void ASpinTakesLinesTimesBetAndPaysTheWinningLinesWhenTheReelsStop ()
	{
		VegasSlots slots = StartCherryPop(2);
		Press("Spin");
		// Two presses still take only 9 coins (9 lines × bet 1), so a press while the reels spin
		// costs nothing.
		Press("Spin");
		Assert.True(slots.spinning);
		Assert.Equal(991, Player.coins);
		Assert.Equal(9, Player.experience);
		float win = slots.linesInfo.lineInfo.Sum(l => l.winningValue);
		Assert.True(win > 0);
		while (slots.spinning)
			Engine.Frame(Step);
		Assert.Equal(991 + win, Player.coins);
		Assert.Equal(win.ToString(), Text("TotalWin"));
		Assert.True(Shown("line ") > 0);
		Wait(0.3f);
		Assert.Contains(Engine.Show(), s => s.Contains(" Lit at "));
	}

	[Fact]
	public void ASpinWithTooFewCoinsIsRefusedAndTakesNothing ()
	{
		VegasSlots slots = StartCherryPop();
		Player.coins = 8;
		Press("Spin");
		Assert.False(slots.spinning);
		Assert.Equal(8, Player.coins);
		Assert.Equal(0, Player.experience);
	}

	[Fact]
	public void MaxBetPlaysAllLinesAtTheHighestBet ()
	{
		VegasSlots slots = StartCherryPop();
		Press("DecreaseLines");
		Press("MaxBet");
		Assert.True(slots.spinning);
		// MaxBet restores 9 lines after DecreaseLines and bets 50 on each: 1000 − 450.
		Assert.Equal(1000 - 9 * 50, Player.coins);
		Assert.Equal("9", Text("LineCount"));
		Assert.Equal("50", Text("BetAmount"));
	}

	[Fact]
	public void ThePayTableShowsEveryIconsPaysAndAClickHidesItPressingNothing ()
	{
		StartCherryPop();
		Press("PayTable");
		Assert.Equal(1, Shown("label \"Cherry: 2 x1, 3 x5, 4 x20, 5 x100\""));
		Assert.Equal(9, Shown("label "));
		Press("IncreaseBet");
		Assert.Equal(0, Shown("label "));
		Assert.Equal("1", Text("BetAmount"));
	}

	[Fact]
	public void EveryTapPressesOnce ()
	{
		StartCherryPop();
		Vector3 point = OnScreen("IncreaseBet");
		for (int i = 0; i < 2; i++)
		{
			// A tap spans two frames and only its began frame clicks, so two taps step the bet
			// twice, from 1 through 2 to 5.
			Engine.Tap(point.x, point.y);
			Wait(2 * Step);
		}
		Assert.Equal("5", Text("BetAmount"));
	}
}
