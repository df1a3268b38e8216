/*
 * Serializable description of one payline: its per-reel row pattern, box position, parent object
 * and colour, plus hidden fields for results such as the winning value, winner flag and icon IDs.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LineInfo
{
	public LineNumbersInfo LineNumbers;

	public Vector3 lineBoxPosition;

	public GameObject lineParent;

	public Color thisColor;

	[HideInInspector()]
	public float winningValue;

	[HideInInspector()]
	public bool winner;

	[HideInInspector()]
	public int[] lineNumbers;

	[HideInInspector()]
	public int winningIconID;

	[HideInInspector()]
	public int[] winningIconIDs;
}
