/*
 * Component that attaches a numeric value and a display flag to its GameObject.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class BonusObjectValue : MonoBehaviour
{
	public float Value;

	public bool displayValue;

	public BonusObjectValue()
	{
	}

	public virtual void Main()
	{
	}
}
