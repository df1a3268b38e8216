/*
 * Starting a mini game is handed to the slot machine by running the machine's BonusFade coroutine
 * on it.
 */
using UnityEngine;
using System.Collections;

public class MiniGamesManager : MonoBehaviour
{
	public VegasSlots slots;
	
	public void StartMiniGame (float bet)
	{
		slots.StartCoroutine(slots.BonusFade());
	}
}
