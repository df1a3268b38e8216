/*
 * Lobby menu that draws a paged row of level buttons and makes sure one persistent UserData object
 * exists. Start waits briefly, spawns the userData prefab only when no clone is found, then loads
 * the CherryPop scene. Buttons are gated on the PlayerPrefs Level value that UserData keeps, and
 * the arrow buttons move between pages 0 and 4.
 */
using System;
using Boo.Lang.Runtime;
using System.Collections;
using UnityEngine;

[Serializable]
[ExecuteInEditMode()]
public class Lobby : MonoBehaviour
{
	public GUISkin menuSkin;

	public GameObject userData;

	public LevelInfo[] slotData;

	public Vector2 buttonSize;

	public Texture lockTexture;

	public Vector2 lockSize;

	public Vector2 lockOffset;

	private int menuNumber;

	private float pageOffset;

	private float pageNumber;

	public Lobby()
	{
	}

	public virtual IEnumerator Start()
	{
		yield return new WaitForSeconds(0.1f);
		GameObject data = null;
		// Instantiated prefab copies carry the (Clone) suffix, so an existing UserData is reused
		// instead of a second one being spawned.
		if (GameObject.Find("UserData(Clone)"))
		{
			data = GameObject.Find("UserData(Clone)");
		}
		if (data == null)
		{
			UnityEngine.Object.Instantiate(userData, transform.position, transform.rotation);
		}
		Application.LoadLevel("CherryPop");
	}

	public virtual void OnGUI()
	{
		GUI.skin = menuSkin;
		if (slotData.Length > 0)
		{
			float groupWidth = 5 * buttonSize.x + 30;
			GUI.BeginGroup(new Rect(Screen.width / 2 - groupWidth / 2, 90, groupWidth, buttonSize.y + 10), string.Empty, "Box");
			for (int i = 0; i < slotData.Length; i++)
			{
				Vector2 buttonPosition = new Vector2(buttonSize.x * i + 5 + i * 5, 5);
				// Each page scrolls by groupWidth minus 5: with buttonSize.x 100, groupWidth is
				// 530 and slot 5 moves from x 530 to x 5 on page 1.
				float pageScroll = groupWidth * pageNumber - pageNumber * 5;
				Rect rect = new Rect(buttonPosition.x - pageScroll, buttonPosition.y, buttonSize.x, buttonSize.y);
				if (slotData[i].Icon)
				{
					// Slot i needs stored level 2i+1, so slot 2 needs level 5.
					if (GUI.Button(rect, slotData[i].Icon) && 2 * i + 1 <= PlayerPrefs.GetInt("Level") && slotData[i].Icon.name != "ComingSoon Logo")
					{
						Application.LoadLevel(slotData[i].sceneName);
					}
					if (2 * i + 1 > PlayerPrefs.GetInt("Level") && slotData[i].Icon.name != "ComingSoon Logo")
					{
						GUI.Label(new Rect(buttonPosition.x - pageScroll + lockOffset.x, buttonPosition.y + lockOffset.y, lockSize.x, lockSize.y), lockTexture);
						if (rect.Contains(Event.current.mousePosition))
						{
							GUI.Label(new Rect(buttonPosition.x - pageScroll, buttonPosition.y, buttonSize.x, buttonSize.y / 2), RuntimeServices.op_Addition("Level ", (2 * i + 1).ToString()));
						}
					}
				}
			}
			GUI.EndGroup();
		}
		if (GUI.Button(new Rect(75, 90, 40, buttonSize.y + 10), "<") && 0 < pageNumber)
		{
			pageNumber--;
		}
		if (GUI.Button(new Rect(Screen.width - 115, 90, 40, buttonSize.y + 10), ">") && pageNumber < 4)
		{
			pageNumber++;
		}
	}

	public virtual void Main()
	{
	}
}
