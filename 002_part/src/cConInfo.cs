/*
 * Draws two right-aligned numbers with their label textures every repaint: the Con value, and to
 * its left the CashPoint value, both read from cClientInfo. Update clamps each value to zero or
 * more, writes any clamp back to cClientInfo, and counts its digits. OnGUI then lays out digits,
 * labels and gaps leftward from a point that follows this object's transform.
 */
using UnityEngine;

public class cConInfo : MonoBehaviour 
{	
	/// <summary>
	/// Pixel offset added to the transform-scaled screen position in Update; m_Pos is the right
	/// edge where drawing starts.
	/// </summary>
	public Vector2 m_DestPos = new Vector2(446.0f, 295.0f);

	Vector2 m_Pos = new Vector2(446.0f, 295.0f);
	
	public Texture2D[] m_NumTex;
	public Texture2D m_TextTex;
	
	int m_Con;
	int m_Cipher;
	
	public Texture2D[] m_CashPointNumTex;
	public Texture2D m_CashPointTextTex;
	
	int m_CashPoint;
	int m_CashPointCipher;
	
	/// <summary>
	/// Loads the ten cash point digit textures, one per digit 0 to 9, and the cash point label from
	/// cResourcesManager, replacing anything set on the fields. m_NumTex and m_TextTex are not
	/// loaded here.
	/// </summary>
	void Awake()
	{		
			m_CashPointNumTex = new Texture2D[10];
		for (int i = 0 ; i < 10 ; i++)
		{
			 m_CashPointNumTex[i] = cResourcesManager.getCashPointNumTexture(i);
		}
	
		m_CashPointTextTex = cResourcesManager.getCashPointTextTexture();
	}
	
	void Update()
	{
		m_Con = cClientInfo.instance.Con;
		if(m_Con < 0)
		{
			m_Con = 0;
			cClientInfo.instance.Con = 0;
		}
		
		if (m_Con != 0)
		{
			// Digit count is floor(log10)+1, e.g. 345 gives 2.54, then 2, then 3 digits; zero
			// takes the else branch so it still shows one digit.
			m_Cipher = (int) Mathf.Log10(m_Con);
		}
		else
		{
			m_Cipher = 0;
		}
		m_Cipher++;		

		
		m_CashPoint = cClientInfo.instance.CashPoint;
		if(m_CashPoint < 0)
		{
			m_CashPoint = 0;
			cClientInfo.instance.CashPoint = 0;
		}
		
		if (m_CashPoint != 0)
		{
			m_CashPointCipher = (int) Mathf.Log10(m_CashPoint);
		}
		else
		{
			m_CashPointCipher = 0;
		}
		m_CashPointCipher++;
		
		// x scales with screen width and y with negative screen height, so a transform at (0.5,
		// -0.5) on a 480x320 screen places the point 240 right and 160 down from m_DestPos.
		m_Pos = new Vector2(Screen.width * transform.position.x + m_DestPos.x, -Screen.height * transform.position.y + m_DestPos.y);
		
	}
	
	void OnGUI()
	{
		// Drawing only on Repaint events keeps each texture from being drawn once per GUI event in
		// a frame.
		if (Event.current.type != EventType.Repaint)
		{
			return ;
		}		
			int temp = m_Con;
			float size = 0f;
        	for (int i = 0 ; i < m_Cipher ; i++)
	        {
	            int num = temp % 10;
	            // Digits are drawn lowest first, each right edge at m_Pos.x minus size; size grows
	            // by width-1, so neighbours overlap by one pixel.
	            Graphics.DrawTexture(new Rect(m_Pos.x - size - m_NumTex[num].width, m_Pos.y, m_NumTex[num].width, m_NumTex[num].height), m_NumTex[num]);
	            temp /= 10;
				size += m_NumTex[num].width - 1;
	            if (temp == 0)
	            {
	                break;
	            }
	        }		
			// A 2 pixel gap before the label, then 30 more before the cash point group.
			size += 2;
			
	        Graphics.DrawTexture(new Rect(m_Pos.x - size - m_TextTex.width, m_Pos.y, m_TextTex.width, m_TextTex.height), m_TextTex);
			
			
			size += 30;
			
			temp = m_CashPoint;
			for (int i = 0 ; i < m_CashPointCipher ; i++)
	        {
	            int num = temp % 10;
	            Graphics.DrawTexture(new Rect(m_Pos.x - size - m_CashPointNumTex[num].width, m_Pos.y, m_CashPointNumTex[num].width, m_CashPointNumTex[num].height), m_CashPointNumTex[num]);
	            temp /= 10;
				size += m_CashPointNumTex[num].width - 1;
	            if (temp == 0)
	            {
	                break;
	            }
	        }		
			size += 2;
			
	        Graphics.DrawTexture(new Rect(m_Pos.x - size - m_CashPointTextTex.width, m_Pos.y, m_CashPointTextTex.width, m_CashPointTextTex.height), m_CashPointTextTex);
	}
}
