/*
 * Mutes this AudioSource while the client's Effect setting is 0 and restores the remembered volume
 * otherwise. It polls each frame for a change.
 */
using UnityEngine;

public class cSoundController : MonoBehaviour 
{
	private float m_InitVolume;
	private AudioSource m_AudioSource;
	private int m_PrevState;
	void Awake()
	{
		m_AudioSource = GetComponent<AudioSource>();
		m_InitVolume = m_AudioSource.volume;

		if (cClientInfo.instance.Effect == 0)
			m_AudioSource.volume = 0f;
		m_PrevState = cClientInfo.instance.Effect;
	}

	void Update()
	{
		if (m_PrevState != cClientInfo.instance.Effect)
		{
			if (cClientInfo.instance.Effect == 0)
				m_AudioSource.volume = 0f;
			else
				m_AudioSource.volume = m_InitVolume;
			m_PrevState = cClientInfo.instance.Effect;
		}
	}

	/// <summary>
	/// The volume is always stored, but it is applied now only when Effect is exactly 1.
	/// </summary>
	public void SetVolume(float volume)
	{
		m_InitVolume = volume;

		if (cClientInfo.instance.Effect == 1)
			m_AudioSource.volume = m_InitVolume;
	}
}
