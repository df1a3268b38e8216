/*
 * Serializable bundle of bonus-round references: text, background, parent, amount text and camera,
 * plus item entries, winning amounts and sprites to fade.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class BonusInfo
{
	public GameObject bonusText;

	public GameObject bonusBackground;

	public GameObject bonusInfoParent;

	public TextMesh bonusAmountText;

	public Camera bonusCamera;

	public BonusItemInfo[] bonusItemInfo;

	public float[] winningAmounts;

	public SpriteRenderer[] fadeObjects;
}
