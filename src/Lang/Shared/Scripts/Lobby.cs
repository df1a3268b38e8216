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
		GameObject data = (GameObject)null;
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
		if (((System.Array)slotData).Length > 0)
		{
			float num = 5 * buttonSize.x + 30;
			GUI.BeginGroup(new Rect(Screen.width / 2 - num / 2, 90, num, buttonSize.y + 10), string.Empty, "Box");
			for (int num2 = 0; num2 < ((System.Array)slotData).Length; num2++)
			{
				Vector2 vector = new Vector2(buttonSize.x * num2 + 5 + num2 * 5, 5);
				float num3 = num * pageNumber - pageNumber * 5;
				Rect rect = new Rect(vector.x - num3, vector.y, buttonSize.x, buttonSize.y);
				if (slotData[num2].Icon)
				{
					if (GUI.Button(rect, slotData[num2].Icon) && 2 * num2 + 1 <= PlayerPrefs.GetInt("Level") && slotData[num2].Icon.name != "ComingSoon Logo")
					{
						Application.LoadLevel(slotData[num2].sceneName);
					}
					if (2 * num2 + 1 > PlayerPrefs.GetInt("Level") && slotData[num2].Icon.name != "ComingSoon Logo")
					{
						GUI.Label(new Rect(vector.x - num3 + lockOffset.x, vector.y + lockOffset.y, lockSize.x, lockSize.y), lockTexture);
						if (rect.Contains(Event.current.mousePosition))
						{
							int num4 = 2 * num2 + 1;
							GUI.Label(new Rect(vector.x - num3, vector.y, buttonSize.x, buttonSize.y / 2), RuntimeServices.op_Addition("Level ", num4.ToString()));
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
