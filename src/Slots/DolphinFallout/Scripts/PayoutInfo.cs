/*
 * Serializable pair of an integer payout amount and an integer ID.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class PayoutInfo
{

	public int amount;

	public int ID;
}
