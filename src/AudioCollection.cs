/*
 * Serializable holder, editable in the Unity inspector, for clips, a repeat interval and a hidden
 * int list.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioCollection
{
	public int repeatInterval;
	public AudioClip[] audioClips;
	[HideInInspector] public List<int> recentlyPlayedSounds = new List<int>();
	
	public AudioCollection(){}
}
