/*
 * Serializable inspector pairing of a scene object with a hidden opacity value.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class BonusItemInfo
{
	public GameObject @object;

	[HideInInspector()]
	public float valueOpacity;
}
