/*
 * Draws two left-aligned counters from textures: a Con count, and a cash point count 23 pixels
 * above it. Awake loads the cash point digit and label textures from cResourcesManager. Each
 * frame, Update reads both values from cClientInfo.instance, counts their digits and finds the
 * screen anchor. OnGUI then draws a label texture followed by one texture per digit.
 */
using UnityEngine;

public class cConInfoLeftAlign : MonoBehaviour
{
	//”»’èƒeƒNƒXƒ`ƒƒ
	public Texture2D[]		m_NumTex;
	public Texture2D		m_TextTex;
	public Texture2D[]		m_CashPointNumTex;
	public Texture2D		m_CashPointTextTex;

	public Vector2			m_DestPos	= new Vector2(446,295);

	Vector2					m_Pos		= new Vector2(0,0);

	int						m_Con;
	/// <summary>
	/// Number of decimal digits to draw for m_Con. It is at least 1, so zero shows as a single 0.
	/// </summary>
	int						m_Cipher;
	int						m_CashPoint;
	int						m_CashPointCipher;

	void Awake()
	{
		m_CashPointNumTex	= new Texture2D[10];
		for( int i = 0 ; i < 10 ; i ++ )
		{
			m_CashPointNumTex[i]	= cResourcesManager.getCashPointNumTexture( i );
		}

		m_CashPointTextTex		= cResourcesManager.getCashPointTextTexture();
	}

	void Update()
	{
		m_Con	= cClientInfo.instance.Con;

		if( m_Con != 0 )
		{
			// The digit count is floor(log10)+1. For example, 305 gives 2.48, which truncates to 2
			// and becomes 3 after the increment.
			m_Cipher = (int)(Mathf.Log10( m_Con ));
		}
		else
		{
			m_Cipher = 0;
		}
		m_Cipher ++;

		//CashPoint
		m_CashPoint = cClientInfo.instance.CashPoint;

		if( m_CashPoint < 0 )
		{
			m_CashPoint		= 0;
			// The clamp is written back to the shared client info, so a negative cash point is
			// reset there too.
			cClientInfo.instance.CashPoint	= 0;
		}

		if( m_CashPoint != 0 )
		{
			m_CashPointCipher = (int)(Mathf.Log10( m_CashPoint ));
		}
		else
		{
			m_CashPointCipher	= 0;
		}
		m_CashPointCipher ++;

		// transform.position x and y act as fractions of the screen width and height. Y is negated
		// because GUI coordinates grow downward.
		m_Pos	= new Vector2( Screen.width * transform.position.x + m_DestPos.x , -Screen.height * transform.position.y + m_DestPos.y	);
	}
	
	void OnGUI()
	{
		if(Event.current.type != EventType.Repaint) 
		{
			return;
		}

		//ƒRƒCƒ“•\¦
		int		value		= m_Con;
		float	SetPx		= 0;

		//•¶Žš+ƒRƒCƒ“Žc‚è’P
		Graphics.DrawTexture( new Rect(m_Pos.x+SetPx, m_Pos.y, m_TextTex.width, m_TextTex.height), m_TextTex );

		// Leaves a 2 pixel gap after the label.
		SetPx	+= 2;
		SetPx	+= m_TextTex.width;

		//¬”‚ÌŠÛ‚ß”»“»
		for( int i = 0 ; i < m_Cipher ; i++ )
		{
			//Œ…‚ÌŒˆ’è
			int Val	= ( value/(int)Mathf.Pow(10,m_Cipher-i-1) ) % 10;

			// Digits are taken from the most significant first. For 305: 305/100%10=3, then
			// 305/10%10=0, then 305/1%10=5.
			Graphics.DrawTexture ( new Rect(m_Pos.x+SetPx, m_Pos.y, m_NumTex[Val].width, m_NumTex[Val].height), m_NumTex[Val] );
			// Each digit advances by its width minus one, so neighbouring digits overlap by one
			// pixel.
			SetPx	+= m_NumTex[Val].width - 1;

			//0‚È‚ç‚Îƒ‹[ƒv‚©‚ö‚È‚©
			if( value == 0 )
			{
				break;
			}
		}
	
		//ƒLƒƒƒbƒVƒ…ƒ|ƒCƒ“ƒgƒRƒCƒ“•\¦
		float SetY	= -23;

		// The cash point row repeats the same layout, shifted up by SetY.
		value		= m_CashPoint;
		SetPx		= 0;

		//•¶Žš+ƒRƒCƒ“Žc‚è’P
		Graphics.DrawTexture( new Rect(m_Pos.x+SetPx, m_Pos.y+SetY, m_CashPointTextTex.width, m_CashPointTextTex.height), m_CashPointTextTex );

		SetPx	+= 2;
		SetPx	+= m_CashPointTextTex.width;

		//¬”‚ÌŠÛ‚ß”»“»
		for( int i = 0 ; i < m_CashPointCipher ; i++ )
		{
			//Œ…‚ÌŒˆ’è
			int Val	= ( value/(int)Mathf.Pow(10,m_CashPointCipher-i-1) ) % 10;

			Graphics.DrawTexture ( new Rect(m_Pos.x+SetPx, m_Pos.y+SetY, m_CashPointNumTex[Val].width, m_CashPointNumTex[Val].height), m_CashPointNumTex[Val] );
			SetPx	+= m_CashPointNumTex[Val].width - 1;

			//0‚È‚ç‚Îƒ‹[ƒv‚©‚ö‚È‚©
			if( value == 0 )
			{
				break;
			}
		}
	}
}
