/*
 * Animates a two-part "ready" graphic. Both halves grow from nothing, overshoot and settle back to
 * full size. After setSplit they slide apart and the object destroys itself. Start plays the ready
 * clip and zeroes both insets, and FixedUpdate rebuilds both insets every step from the scale
 * ratio and the split offset.
 */
using UnityEngine;

public class cReadyUI : MonoBehaviour
{
	public GUITexture m_LeftImage;
	public GUITexture m_RightImage;

	public Vector2 m_TextureSize = new Vector2(168f, 105f);
	
	private Vector2 m_CurSize = new Vector2(0f, 0f);
	private int m_ProcessIndex = 1;

	private float m_ScaleRatio;
	private bool m_SplitOn;
	private float m_SplitTime = 1f;
	private float m_SplitSpeed = 35f;
	private float m_SplitPosX;
	
	public AudioClip m_ReadySound;
	public AudioClip m_GoSound;

	void Start ()
	{
		// Play Effect Sound
		cSoundManager.instance.playSound(m_ReadySound);
		
		// Scale Animation initialize size
		m_LeftImage.pixelInset = new Rect(m_LeftImage.pixelInset.x, m_LeftImage.pixelInset.y, 0f, 0f);
		m_RightImage.pixelInset = new Rect(m_RightImage.pixelInset.x, m_RightImage.pixelInset.y, 0f, 0f);
	}

	void FixedUpdate ()
	{
		// Scale Animation
		switch (m_ProcessIndex)
		{
		// Stage 1 adds 0.08 per step, passing 1 on step 13 (1.04), then snaps to 1.3 so stage 2
		// shrinks by 0.03 down to exactly 1. No case exists for 3, so the ratio then stays put.
		case 1:
			m_ScaleRatio += 0.08f;
			if (1f < m_ScaleRatio)
			{
				m_ProcessIndex++;
				m_ScaleRatio = 1.3f;
			}
			break;
		case 2:
			m_ScaleRatio -= 0.03f;
			if (1f >= m_ScaleRatio)
			{
				m_ProcessIndex++;
				m_ScaleRatio = 1f;
			}
			break;
		}
		// Calcuate size with ratio
		m_CurSize = m_TextureSize * m_ScaleRatio;
		
		// Speed between two ready texture 
		if (m_SplitOn)
		{
			// The go clip plays only on the first split step, while the offset is still zero; it
			// grows by 35 each step after.
			if (m_SplitPosX == 0f)
				cSoundManager.instance.playSound(m_GoSound);
			m_SplitPosX += m_SplitSpeed;
			m_SplitTime -= Time.deltaTime;
			if (0f > m_SplitTime)
				Destroy(gameObject);
		}
		
		// Update Pixel Inset
		m_LeftImage.pixelInset = new Rect(-m_CurSize.x - m_SplitPosX, -m_CurSize.y / 2f, m_CurSize.x, m_CurSize.y);
		m_RightImage.pixelInset = new Rect(m_SplitPosX, -m_CurSize.y / 2f, m_CurSize.x, m_CurSize.y);
	}
	
	public void setSplit ()
	{
		m_SplitOn = true;
	}
}
