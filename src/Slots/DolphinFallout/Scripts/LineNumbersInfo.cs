/*
 * Serializable per-reel row choice for a payline: each of its five fields picks the Top, Middle or
 * Bottom row of one reel.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LineNumbersInfo
{

	[Serializable]
	public enum slot
	{

		Top,

		Middle,

		Bottom,
	}

	public LineNumbersInfo.slot firstReel;

	public LineNumbersInfo.slot secondReel;

	public LineNumbersInfo.slot thirdReel;

	public LineNumbersInfo.slot forthReel;

	public LineNumbersInfo.slot fifthReel;
}
