/*
 * Serializable inspector entry binding a TextMesh to one of four shown quantities: line count, bet
 * amount, total bet or total win.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class DisplayInfo
{
	[Serializable]
	public enum FunctionType
	{

		LineCount,

		BetAmount,

		TotalBet,

		TotalWin,
	}

	public TextMesh textObject;

	public DisplayInfo.FunctionType functionType;
}
