/*
 * Serializable inspector entry binding a sprite object to one of nine button functions, from
 * spinning to returning to the lobby.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class ButtonInfo
{
	[Serializable]
	public enum FunctionType
	{

		Spin,

		DecreaseLines,

		IncreaseLines,

		DecreaseBet,

		IncreaseBet,

		PayTable,

		MaxBet,

		Settings,

		Lobby,
	}

	public GameObject sprite;

	public ButtonInfo.FunctionType functionType;
}
