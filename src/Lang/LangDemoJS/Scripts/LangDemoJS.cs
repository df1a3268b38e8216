/*
 * Empty MonoBehaviour component with no fields and an empty Main method.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class LangDemoJS : MonoBehaviour
{
	public LangDemoJS()
	{
	}

	public virtual void Main()
	{
	}
}
