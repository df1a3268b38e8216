/*
 * Each frame, Update sends seven messages to the slots object, named after the setters below. Each
 * setter writes the value it is given into its TextMesh. EnableBonus and DisableBonus show or hide
 * the bonus banner.
 */
using UnityEngine;
using System.Collections;

public class UISlots : MonoBehaviour
{
	public GameObject slots;
	public GameObject bonus;
	public TextMesh currentBetText;
	public TextMesh lineCountText;
	public TextMesh totalBetText;
	public TextMesh totalPayoutText;
	public TextMesh coinsText;
	public TextMesh levelText;
	public TextMesh expBarLevelText;
	
	public void Update ()
	{
		slots.SendMessage("CurrentBet");
		slots.SendMessage("LineCount");
		slots.SendMessage("TotalBet");
		slots.SendMessage("TotalPayout");
		slots.SendMessage("Coins");
		slots.SendMessage("Level");
		slots.SendMessage("ExpBarLevel");
	}
	
	public void CurrentBet (float value)
	{
		currentBetText.text = value.ToString();
	}
	
	public void LineCount (int value)
	{
		lineCountText.text = value.ToString();
	}
	
	public void TotalBet (float value)
	{
		totalBetText.text = value.ToString();
	}
	
	public void TotalPayout (float value)
	{
		totalPayoutText.text = value.ToString();
	}
	
	public void Coins (float value)
	{
		// "n2" adds group separators and two decimals, for example 1234.5 becomes 1,234.50, with
		// separators set by the current culture.
		coinsText.text = value.ToString("n2");
	}
	
	public void Level (int value)
	{
		levelText.text = value.ToString();
	}
	
	public void ExpBarLevel (float value)
	{
		// "p0" multiplies by 100 and rounds to a whole percent: 0.256 shows as 26 with a percent
		// sign.
		expBarLevelText.text = value.ToString("p0");
	}
	
	public void EnableBonus ()
	{
		bonus.SetActive(true);
	}
	
	public void DisableBonus ()
	{
		bonus.SetActive(false);
	}
}
