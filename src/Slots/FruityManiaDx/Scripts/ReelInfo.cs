/*
 * Serializable reel entry: its GameObject, slot order, spinning flag and hidden target position.
 */
using System;
using UnityEngine;

[Serializable]
public class ReelInfo
{

	public GameObject reel;

	public SlotInfo[] slotOrder;

	public bool spinning;

	[HideInInspector()]
	public float targetPosition;
}
