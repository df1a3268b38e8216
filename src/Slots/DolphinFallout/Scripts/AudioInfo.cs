/*
 * Serializable inspector entry pairing an audio clip with a name and a volume from 0 to 100.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class AudioInfo
{

	public string clipName;

	[Range(0f, 100f)]
	public float audioVolume;

	public AudioClip audioClip;
}
