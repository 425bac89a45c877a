/*
 * Shows a recorded time as two whole-second digits and two hundredths digits on one side of the
 * screen. Callers push values through Time. While StopTime is true, further sets are ignored,
 * which freezes the shown value.
 */
using UnityEngine;

public class cTimeRecordUI : MonoBehaviour
{
	public GUITexture m_Num10;
	public GUITexture m_Num1;
	public GUITexture m_NumPoint10;
	public GUITexture m_NumPoint1;
	public GUITexture m_Sec;
	public GUITexture m_Point;
	
	public Texture2D[] m_NumberTexture;
	
	public bool m_isLeft;
	private int m_xPos = 116;
	private float m_CurTime;
	private bool m_StopTime;
	
	void Start()
	{
		// Side only changes the base x; each element keeps its own y and size at a fixed offset
		// from it.
		if (m_isLeft) m_xPos = 116;
		else	m_xPos = 290;
		
		m_Num10.pixelInset = new Rect(m_xPos, m_Num10.pixelInset.y, m_Num10.pixelInset.width, m_Num10.pixelInset.height);
		m_Num1.pixelInset = new Rect(m_xPos + 14, m_Num1.pixelInset.y, m_Num1.pixelInset.width, m_Num1.pixelInset.height);
		m_Point.pixelInset = new Rect(m_xPos + 28, m_Point.pixelInset.y, m_Point.pixelInset.width, m_Point.pixelInset.height);
		m_NumPoint10.pixelInset = new Rect(m_xPos + 34, m_NumPoint10.pixelInset.y, m_NumPoint10.pixelInset.width, m_NumPoint10.pixelInset.height);
		m_NumPoint1.pixelInset = new Rect(m_xPos + 42, m_NumPoint1.pixelInset.y, m_NumPoint1.pixelInset.width, m_NumPoint1.pixelInset.height);
		m_Sec.pixelInset = new Rect(m_xPos + 54, m_Sec.pixelInset.y, m_Sec.pixelInset.width, m_Sec.pixelInset.height);

	}

	void Update()
	{
		// Time is scaled to hundredths and truncated, so 12.345 becomes 1234 and shows 1, 2, 3, 4.
		// The tens digit is hidden when zero, so 5.67 shows without a leading 0. At 100 seconds or
		// more only the last four digits appear.
		int curTime = (int)(m_CurTime * 100f);
		m_Num10.texture = m_NumberTexture[(curTime / 1000) % 10];
		m_Num1.texture = m_NumberTexture[(curTime / 100) % 10];
		m_NumPoint10.texture = m_NumberTexture[(curTime / 10) % 10];
		m_NumPoint1.texture = m_NumberTexture[curTime % 10];
		
		if ((curTime / 1000) % 10 == 0)
			m_Num10.enabled = false;
		else
			m_Num10.enabled = true;
	}

	public float Time
	{
		set
		{
			if (false == m_StopTime)
				m_CurTime = value;
		}
	}

	public bool StopTime
	{
		get { return m_StopTime; }
		set { m_StopTime  = value; }
	}
}
