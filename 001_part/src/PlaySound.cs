/*
 * Destroys this GameObject after its non-looping AudioSource has played and then stopped.
 */
using System;
using UnityEngine;

[Serializable]
public class PlaySound : MonoBehaviour
{
	public bool played;

	public AudioSource audioClip;

	public virtual void Awake()
	{
		audioClip = GetComponent<AudioSource>();
	}

	public virtual void Update()
	{
		if (!audioClip.loop)
		{
			if (audioClip.isPlaying)
			{
				// The played flag stops the object from being destroyed before playback begins.
				played = true;
			}
			if (!audioClip.isPlaying && played)
			{
				Destroy(this.gameObject);
			}
		}
	}

	public virtual void Main()
	{
	}
}
