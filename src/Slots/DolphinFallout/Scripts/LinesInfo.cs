/*
 * Serializable group of payline entries that share one texture, shader and line width.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class LinesInfo
{
	public Texture lineBlock;

	public Shader lineShader;

	public float lineWidth;

	public LineInfo[] lineInfo;
}
