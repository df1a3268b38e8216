/*
 * Shows amounts over the pick game. SetLabelStr stores the next text, and ShowLabel puts the next
 * unused label at a screen point seen through the bonus camera. After all labels are used,
 * ShowLabel does nothing until ResetAllSlots hides them and starts over.
 */
using UnityEngine;
using System.Collections;

public class UIBonus : MonoBehaviour
{
	public Camera bonusCamera;
	public TextMesh[] labels;
	private string labelStr;
	private int nextLabel = 0;
	
	public void SetLabelStr (float value)
	{
		labelStr = value.ToString();
	}
	
	public void ShowLabel (Vector3 position)
	{
		if (nextLabel < labels.Length)
		{
			// With this camera's ray, the origin is the world point under the screen position; the
			// label keeps its own z.
			Vector3 point = bonusCamera.ScreenPointToRay(position).origin;
			point.z = labels[nextLabel].transform.position.z;
			labels[nextLabel].transform.position = point;
			labels[nextLabel].text = labelStr;
			labels[nextLabel].gameObject.SetActive(true);
			nextLabel++;
		}
	}
	
	public void ResetAllSlots ()
	{
		foreach (TextMesh label in labels)
			label.gameObject.SetActive(false);
		nextLabel = 0;
	}
}
