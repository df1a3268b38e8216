/*
 * Serializable settings for one reel symbol: sprite, animation frames and rate, kind and frequency
 * tier.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class IconInfo
{

	[Serializable]
	public enum IconType
	{

		Normal,

		Bonus,

		Scatter,

		Wild,
	}

	[Serializable]
	public enum Frequency
	{

		MostCommon,

		Common,

		LessCommon,

		Rare,
	}

	public string Name;

	public Sprite sprite;

	public Sprite[] spriteAnimation;

	public float animatedFramesPerSecond;

	public IconInfo.IconType iconType;

	public IconInfo.Frequency frequency;

	/// <summary>
	/// Range bounds only the Unity inspector sliders; these four limits widen from 0–5 to 0–1000.
	/// </summary>
	[Range(0f, 5f)]
	public float xTwo;

	[Range(0f, 50f)]
	public float xThree;

	[Range(0f, 250f)]
	public float xFour;

	[Range(0f, 1000f)]
	public float xFive;
}
