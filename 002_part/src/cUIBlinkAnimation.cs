/*
 * Toggles this GUITexture with separate show and hide durations. It destroys the object after
 * m_BlinkCount show-to-hide changes. If it starts hidden, it waits a hide period first; a count of
 * zero destroys it on the first Update.
 */
using UnityEngine;

public class cUIBlinkAnimation : MonoBehaviour
{
	private GUITexture m_GUITexture;
	public float m_ShowTime;
	public float m_HideTime;
	public int m_BlinkCount;
	
	private float m_TimeCnt = 0f;
	private int m_CurBlinkCount = 0;
	private bool m_Show = true;

	void Awake()
	{
		m_GUITexture = GetComponent<GUITexture>();
		if (m_GUITexture.enabled)
			m_Show = true;
		else
			m_Show = false;
	}

	void Update()
	{
		m_TimeCnt += Time.deltaTime;
		if (m_Show)
		{
			if (m_TimeCnt > m_ShowTime)
			{
				m_Show = false;
				m_GUITexture.enabled = false;
				m_TimeCnt = 0f;
				m_CurBlinkCount++;
			}
		}
		else
		{
			if (m_TimeCnt > m_HideTime)
			{
				m_Show = true;
				m_GUITexture.enabled = true;
				m_TimeCnt = 0f;
			}
		}
			
		if (m_CurBlinkCount == m_BlinkCount)
			Destroy(gameObject);
	}
}
