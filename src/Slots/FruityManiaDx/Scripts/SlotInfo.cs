/*
 * Serializable record of one reel slot: id, its GameObject, size, and animation flags.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class SlotInfo
{

	public int ID;

	public GameObject sprite;

	public Vector2 size;

	public bool canAnimate;

	public bool animating;
}
