/*
 * Serializable lobby slot entry; Lobby draws Icon as the slot's button and loads sceneName when it
 * is clicked.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LevelInfo
{

	public Texture Icon;

	public string sceneName;

	[HideInInspector()]
	public bool Locked;
}
