/*
 * Pulses a GUITexture button while its cInputButton reports pressed or ForceAnimation is set.
 * FixedUpdate bounces m_CurScale geometrically between about m_MinSize and m_MaxSize. Update
 * applies that scale to m_InitRect around the rect's centre. When neither condition holds, Update
 * restores the original rect and scale.
 */
using UnityEngine;

public class cButtonAnimation : MonoBehaviour {
	
	cInputButton m_Input;	
	GUITexture m_ButtonTexture;
	public Rect m_InitRect;
	
	
	public float m_MaxSize = 1.1f;
	public float m_MinSize = 0.9f;
	public float m_IncRatio = 1.03f;
	public float m_DecRatio = 0.97f;

	private float m_CurScale = 1.0f;
	
	private bool m_Inc = false;
	
	private bool m_ForceAnimation = false;

	public bool ForceAnimation {
		get { return m_ForceAnimation; }
		set { m_ForceAnimation = value; }
	}
	
	private void Awake()
	{
		m_Input = GetComponent<cInputButton>();
		m_ButtonTexture = GetComponent<GUITexture>();
		m_InitRect = new Rect(m_ButtonTexture.pixelInset);
	}
	
	public void SetInitRect()
	{
		m_CurScale = 1.0f;
		m_ButtonTexture.pixelInset = m_InitRect;
		m_Inc = false;
	}
	
	/// <summary>
	/// Recaptures the current inset as the base rect, copies it to the input button's GT and has
	/// the button reset its rect, so drawing and hit area stay aligned.
	/// </summary>
	public void ResetInitRect()
	{
		m_InitRect = new Rect(m_ButtonTexture.pixelInset);
		
		if (m_Input != null) {
			m_Input.GT.pixelInset = new Rect(m_InitRect);
			m_Input.ResetButtonRect();
		}
	}

	private void Update() {
		if (m_Input.ButtonState || m_ForceAnimation) {
			// Example: a 100×50 rect at scale 1.1 becomes 110×55 and shifts by -5 in x and -2.5 in
			// y, keeping its centre.
			Vector2 fixSize = new Vector2(m_InitRect.width * m_CurScale,m_InitRect.height * m_CurScale);
			Vector2 diff = new Vector2(fixSize.x - m_InitRect.width, fixSize.y - m_InitRect.height);
			m_ButtonTexture.pixelInset = new Rect(m_InitRect.x - diff.x * 0.5f,m_InitRect.y - diff.y * 0.5f,fixSize.x, fixSize.y);
		}
		else {
			SetInitRect();
		}
	}

	private void FixedUpdate() {
		if (!m_Input.ButtonState && !m_ForceAnimation) return;
		if (m_Inc) {
			m_CurScale *= m_IncRatio;
			// The scale passes the limit by one step before reversing, e.g. 1.09 × 1.03 ≈ 1.12.
			if (m_CurScale > m_MaxSize) m_Inc = false;
		}
		else {
			m_CurScale *= m_DecRatio;
			if (m_CurScale < m_MinSize) m_Inc = true;
		}
	}
}
