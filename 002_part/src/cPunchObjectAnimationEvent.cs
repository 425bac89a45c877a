/*
 * Swaps the skinned mesh's material texture to a hit texture and plays sounds through
 * cSoundManager. Its methods have no callers here and match Unity animation event callbacks.
 */
using UnityEngine;

public class cPunchObjectAnimationEvent : MonoBehaviour {
	public SkinnedMeshRenderer		m_Renderer;
	public Texture2D				m_HitTexture;
	public AudioClip				m_HitSound;
	private	Material				m_Material;
	// Use this for initialization
	void Start () {
		m_Material = m_Renderer.material;
	}
	
	void SetHitTexture()
	{
		m_Material.mainTexture = m_HitTexture;
	}
	void PlayHitSound()
	{
		cSoundManager.instance.playSound(m_HitSound);
	}
	void PlaySound(AudioClip audio)
	{
		cSoundManager.instance.playSound(audio);
	}
}
