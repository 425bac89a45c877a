/*
 * Draws a shop or inventory info panel for one selected entry: a name label, power and speed bars
 * with their totals, a signed change against what is equipped now, a price row, and a
 * remaining-time or quantity row. The Set methods fill the private fields from client state and
 * shop data, and OnGUI reads only those fields on each repaint to draw everything with digit
 * textures. Each Set method resets the price, timer, common-item and unavailable flags, so the
 * last call fully decides what is shown. The enable and disable medal methods switch a separate
 * layout mode that persists across Set calls. FixedUpdate only blinks the name label while the
 * no-info state is active.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class cItemInfoUI : MonoBehaviour
{
	public GUIText		m_ItemName;
	
	/// <summary>
	/// Current total power after the item ratio is applied; OnGUI draws it as a bar and as centred
	/// digits.
	/// </summary>
	int					m_Power;
	/// <summary>
	/// Full-scale value of the power bar: a total of 500 fills 500/1000 of the 112-pixel bar, so 56
	/// pixels.
	/// </summary>
	int					m_MaxPower = 1000;

	int					m_Speed;
	int					m_MaxSpeed = 1000;

	/// <summary>
	/// Signed change the selected entry would make to power, as new total minus current total, both
	/// after the ratio; zero hides the change digits.
	/// </summary>
	int					m_AddPower;
	int					m_AddSpeed;
	
	/// <summary>
	/// Coin price, or a marker: -1 draws the base-equipment text, -2 draws the free text, and -3
	/// (or any other negative) leaves the price row empty.
	/// </summary>
	int					m_ConPrice;
	/// <summary>
	/// Cash price in whole currency units. OnGUI converts it to won or to cents; exactly 0 hands
	/// the price row to m_ConPrice instead.
	/// </summary>
	float				m_CashPrice;
	/// <summary>
	/// Cashpoint price. Any positive value takes precedence over both the coin price and the cash
	/// price in the price row.
	/// </summary>
	int					m_CashpointPrice;

	public GUITexture	m_Outline;
	public GUITexture	m_Condition;
	public GUITexture	m_Level;

	public cInputButton m_DetailBtn;
	
	/// <summary>
	/// Digit textures indexed 0 to 9 by digit value, plus extra glyphs at 10, 11 and 12 that OnGUI
	/// draws around prices.
	/// </summary>
	public Texture2D[]	m_WhiteText;
	/// <summary>
	/// Yellow digits are used for a positive change; index 10 is drawn in front of the digits.
	/// </summary>
	public Texture2D[]	m_YellowText;
	/// <summary>
	/// Blue digits are used for a negative change; index 10 is drawn in front of the digits.
	/// </summary>
	public Texture2D[]	m_BlueText;
	public Texture2D[]	m_ConText;
	public Texture2D	m_CashpointText;
	public Texture2D[]	m_CashpointNumText;

	public Texture2D	m_StatBGTex;
	public Texture2D	m_PowerBGTex;
	public Texture2D	m_SpeedBGTex;

	Texture2D			m_BaseEquipText;
	Texture2D			m_FreeText;
	
	/// <summary>
	/// When true, OnGUI skips the stat bars and the change digits and moves the price row 15 pixels
	/// higher. Only enableMedalInfo and disableMedalInfo change it.
	/// </summary>
	bool				m_MedalInfo;
	public GUITexture[] m_DisableInMedal;

	public GUITexture	m_PriceGT;

	/// <summary>
	/// Top-left anchor of the panel in GUI pixels, from the origin at the top of the screen. Start
	/// sets it, and OnGUI sets it again on every repaint so the panel follows the transform.
	/// </summary>
	Vector2				m_InitPos;
	GUITexture			m_BG;

	/// <summary>
	/// Set only by SetNoInfo and SetMedalNoInfo. It makes FixedUpdate blink the grey name label.
	/// </summary>
	bool				m_NoInfo;
	float				m_TimeCnt;

	Texture2D			m_CommonItemTexture;
	Texture2D			m_HoursLeftTexture;
	Texture2D			m_DaysLeftTexture;
	Texture2D			m_EaLeftTexture;
	Texture2D			m_UnavailableTexture;

	bool				m_IsCommonItem;
	int					m_HoursLeft;
	int					m_DaysLeft;
	int					m_EaLeft;
	bool				m_Unavailable;

	/// <summary>
	/// Loads every texture that OnGUI needs. The free-text variant is chosen once here from the
	/// event state, so a later change to that event is not seen until the component starts again.
	/// </summary>
	void Start()
	{
		m_BG = GetComponent<GUITexture>();
		float x = transform.position.x;
		float y = transform.position.y;

		// transform.position is a 0 to 1 viewport fraction with y pointing up, while
		// Graphics.DrawTexture inside OnGUI uses pixels with y pointing down, so y is flipped and
		// the inset is added. Example: y = 0.3 on a 1000-pixel-high screen with inset y 20 gives
		// 700 - 20 = 680.
		m_InitPos = new Vector2(Screen.width * x + m_BG.pixelInset.x, Screen.height * (1.0f - y) - m_BG.pixelInset.y);

        if ( cDeviceManager.Language == LanguageType.GUK )
        {
            // Moves the name label 2 pixels on y for this language only.
            m_ItemName.pixelOffset -= new Vector2( 0, 2 );
        }

		m_BaseEquipText = cResourcesManager.getInventoryBaseEquipTexture();
		if(cClientInfo.instance.isEventAvailable(GameEventType.FreebabyEvent))
		{
			m_FreeText = cResourcesManager.getInventoryFreeBabiesTexture();
		}
		else
		{
			m_FreeText = cResourcesManager.getInventoryFreeTexture();
		}
		m_CashpointText = cResourcesManager.getCashPointTextTexture();
		// Loads ten digit textures, so the array can be indexed by digit value 0 to 9 in the
		// cashpoint price loop.
		m_CashpointNumText = new Texture2D[10];
		for(int i = 0; i<10; ++i)
		{
			m_CashpointNumText[i] = cResourcesManager.getCashPointNumTexture(i);
		}

		m_CommonItemTexture = cResourcesManager.getInventoryCommonItemTexture();
		m_HoursLeftTexture = cResourcesManager.getInventoryRemainHoursTexture();
		m_DaysLeftTexture = cResourcesManager.getInventoryRemainDaysTexture();
		m_EaLeftTexture = cResourcesManager.getInventoryRemainEaTexture();
		m_UnavailableTexture = cResourcesManager.getInventoryUnavailableTexture();
	}
	/// <summary>
	/// Blinks the name while m_NoInfo is set. sec is the tenths digit of real time, so the label
	/// turns opaque when it reaches 9 and transparent when it reaches 4. That gives about half a
	/// second of each, and the blink does not depend on frame rate.
	/// </summary>
	void FixedUpdate()
	{
		if(m_NoInfo)
		{
			m_TimeCnt += Time.deltaTime;
			int sec = (int)(Time.realtimeSinceStartup * 10) % 10;
			if(sec == 9)
			{
				m_ItemName.material.color = new Color(0.6f,0.6f,0.6f);
				m_TimeCnt = 0.0f;
			}
			else if(sec == 4)
			{
				m_ItemName.material.color = new Color(0.6f,0.6f,0.6f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Graphics.DrawTexture inside OnGUI must run only during Repaint, and the early return also
	/// keeps layout and input events from drawing a second time.
	/// </summary>
	void OnGUI ()
	{
		if(Event.current.type != EventType.Repaint)
		{
			return;
		}
		// set pos
		float x = transform.position.x;
		float y = transform.position.y;
		
		m_InitPos = new Vector2(Screen.width * x + m_BG.pixelInset.x, Screen.height * (1.0f - y) - m_BG.pixelInset.y);
		
		int index1000;
		int index100;
		int index10;
		int index;
		float width;
		float offsetX;

		// Stats block, skipped in medal mode. The power row sits 50 pixels above the anchor and
		// the speed row 35 pixels above it. Each row has a bar, digits centred at x + 102, and an
		// optional change at x + 158 to x + 176.
		if(!m_MedalInfo)
		{
			// Bar fill ratios include the change, so the bar previews the total after the change.
			// A total above the maximum gives a ratio over 1, and the bar then runs past the
			// 112-pixel background.
			float powerWidth = (float)(m_Power + m_AddPower) / m_MaxPower;
			float speedWidth = (float)(m_Speed + m_AddSpeed) / m_MaxSpeed;
			// power speed bg
			Graphics.DrawTexture(new Rect(m_InitPos.x + 46, m_InitPos.y - 50, 112, 14), m_StatBGTex);
			Graphics.DrawTexture(new Rect(m_InitPos.x + 46, m_InitPos.y - 35, 112, 14), m_StatBGTex);
			
			// The source rect crops the texture to the same fraction as the width, so a partly
			// filled bar shows the left part of the texture without stretching it.
			Graphics.DrawTexture(new Rect(m_InitPos.x + 46, m_InitPos.y - 50, 112 * powerWidth, 14), m_PowerBGTex, new Rect(0,0,powerWidth,1), 0, 0, 0, 0);
			Graphics.DrawTexture(new Rect(m_InitPos.x + 46, m_InitPos.y - 35, 112 * speedWidth, 14), m_SpeedBGTex, new Rect(0,0,speedWidth,1), 0, 0, 0, 0);
			
			// Splits the total into four digits. Anything from the fifth digit up is dropped by %
			// 10, so 12345 displays as 2345. Example: 345 gives 0, 3, 4, 5.
			index1000 = ((int)((m_AddPower + m_Power) / 1000.0f) % 10);
			index100 = ((int)((m_AddPower + m_Power) / 100.0f) % 10);
			index10 = ((int)((m_AddPower + m_Power) / 10.0f) % 10);
			index = ((m_AddPower + m_Power) % 10);
			width = 0.0f;
			offsetX = 0.0f;
			// Leading zeros are left out of the width sum. For 345 only the 3, 4 and 5 widths are
			// added, and the ones digit is always added, so 0 still shows as a single 0.
			if( index1000 != 0 )
			{
				width += m_WhiteText[index1000].width;
			}
			if( index100 != 0 || index1000 != 0)
			{
				width += m_WhiteText[index100].width;
			}
			if( index10 != 0 || index100 != 0 || index1000 != 0)
			{
				width += m_WhiteText[index10].width;
			}
			width += m_WhiteText[index].width;
			// Half of the total width is subtracted from x + 102 below, which centres the drawn
			// number on that point.
			width *= 0.5f;
			
			if( index1000 != 0 )
			{
				Debug.Log("index1000 : " + index1000);
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 49, m_WhiteText[index1000].width, m_WhiteText[index1000].height), m_WhiteText[index1000]);
				offsetX += m_WhiteText[index1000].width;
			}
			if( index100 != 0 || index1000 != 0 )
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 49, m_WhiteText[index100].width, m_WhiteText[index100].height), m_WhiteText[index100]);
				offsetX += m_WhiteText[index100].width;
			}
			if( index10 != 0 || index100 != 0 || index1000 != 0 )
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 49, m_WhiteText[index10].width, m_WhiteText[index10].height), m_WhiteText[index10]);
				offsetX += m_WhiteText[index10].width;
			}
			Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 49, m_WhiteText[index].width, m_WhiteText[index].height), m_WhiteText[index]);
			
			// The speed total is laid out the same way as power, 15 pixels lower.
			index1000 = ((int)((m_AddSpeed + m_Speed) / 1000.0f) % 10);
			index100 = ((int)((m_AddSpeed + m_Speed) / 100.0f) % 10);
			index10 = ((int)((m_AddSpeed + m_Speed) / 10.0f) % 10);
			index = ((m_AddSpeed + m_Speed) % 10);
			width = 0.0f;
			offsetX = 0.0f;
			if( index1000 != 0 )
			{
				width += m_WhiteText[index1000].width;
			}
			if( index100 != 0 || index1000 != 0)
			{
				width += m_WhiteText[index100].width;
			}
			if( index10 != 0 || index100 != 0 || index1000 != 0)
			{
				width += m_WhiteText[index10].width;
			}
			width += m_WhiteText[index].width;
			width *= 0.5f;
			
			if( index1000 != 0 )
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width, m_InitPos.y - 34, m_WhiteText[index1000].width, m_WhiteText[index1000].height), m_WhiteText[index1000]);
				offsetX += m_WhiteText[index1000].width;
			}
			if( index100 != 0 || index1000 != 0 )
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 34, m_WhiteText[index100].width, m_WhiteText[index100].height), m_WhiteText[index100]);
				offsetX += m_WhiteText[index100].width;
			}
			if( index10 != 0 || index100 != 0 || index1000 != 0 )
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 34, m_WhiteText[index10].width, m_WhiteText[index10].height), m_WhiteText[index10]);
				offsetX += m_WhiteText[index10].width;
			}
			Graphics.DrawTexture(new Rect(m_InitPos.x + 102 - width + offsetX, m_InitPos.y - 34, m_WhiteText[index].width, m_WhiteText[index].height), m_WhiteText[index]);
			
			// A negative power change is drawn in blue and a positive one in yellow, with a zero
			// change drawing nothing. Only three digits of the absolute value are kept, so 1234
			// shows as 234.
			if(m_AddPower < 0)
			{
				index100 = ((int)(Mathf.Abs(m_AddPower) / 100.0f) % 10);
				index10 = ((int)(Mathf.Abs(m_AddPower) / 10.0f) % 10);
				index = (Mathf.Abs(m_AddPower) % 10);
				width = 0.0f;
				offsetX = 0.0f;
				if( index100 != 0 )
				{
					width += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0)
				{
					width += m_BlueText[index10].width;
				}
				width += m_BlueText[index].width;
				width *= 0.5f;
				
				// The extra glyph at index 10 is drawn at x + 158, and the digits are centred on x
				// + 176 to its right.
				Graphics.DrawTexture(new Rect(m_InitPos.x + 158, m_InitPos.y - 49, m_BlueText[10].width, m_BlueText[10].height), m_BlueText[10]);
				if( index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_BlueText[index100].width, m_BlueText[index100].height), m_BlueText[index100]);
					offsetX += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_BlueText[index10].width, m_BlueText[index10].height), m_BlueText[index10]);
					offsetX += m_BlueText[index10].width;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_BlueText[index].width, m_BlueText[index].height), m_BlueText[index]);
			}
			else if(m_AddPower > 0)
			{
				index100 = ((int)(Mathf.Abs(m_AddPower) / 100.0f) % 10);
				index10 = ((int)(Mathf.Abs(m_AddPower) / 10.0f) % 10);
				index = (Mathf.Abs(m_AddPower) % 10);
				width = 0.0f;
				offsetX = 0.0f;
				if( index100 != 0 )
				{
					width += m_YellowText[index100].width;
				}
				if( index10 != 0 || index100 != 0)
				{
					width += m_YellowText[index10].width;
				}
				width += m_YellowText[index].width;
				width *= 0.5f;
				
				Graphics.DrawTexture(new Rect(m_InitPos.x + 158, m_InitPos.y - 49, m_YellowText[10].width, m_YellowText[10].height), m_YellowText[10]);
				if( index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_YellowText[index100].width, m_YellowText[index100].height), m_YellowText[index100]);
					offsetX += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_YellowText[index10].width, m_YellowText[index10].height), m_YellowText[index10]);
					offsetX += m_BlueText[index10].width;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 49, m_YellowText[index].width, m_YellowText[index].height), m_YellowText[index]);
			}
			
			// The speed change is laid out like the power change, on the speed row.
			if(m_AddSpeed < 0)
			{
				index100 = ((int)(Mathf.Abs(m_AddSpeed) / 100.0f) % 10);
				index10 = ((int)(Mathf.Abs(m_AddSpeed) / 10.0f) % 10);
				index = (Mathf.Abs(m_AddSpeed) % 10);
				width = 0.0f;
				offsetX = 0.0f;
				if( index100 != 0 )
				{
					width += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0)
				{
					width += m_BlueText[index10].width;
				}
				width += m_BlueText[index].width;
				width *= 0.5f;
				
				Graphics.DrawTexture(new Rect(m_InitPos.x + 158, m_InitPos.y - 34, m_BlueText[10].width, m_BlueText[10].height), m_BlueText[10]);
				if( index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_BlueText[index100].width, m_BlueText[index100].height), m_BlueText[index100]);
					offsetX += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_BlueText[index10].width, m_BlueText[index10].height), m_BlueText[index10]);
					offsetX += m_BlueText[index10].width;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_BlueText[index].width, m_BlueText[index].height), m_BlueText[index]);
			}
			else if(m_AddSpeed > 0)
			{
				index100 = ((int)(Mathf.Abs(m_AddSpeed) / 100.0f) % 10);
				index10 = ((int)(Mathf.Abs(m_AddSpeed) / 10.0f) % 10);
				index = (Mathf.Abs(m_AddSpeed) % 10);
				width = 0.0f;
				offsetX = 0.0f;
				if( index100 != 0 )
				{
					width += m_YellowText[index100].width;
				}
				if( index10 != 0 || index100 != 0)
				{
					width += m_YellowText[index10].width;
				}
				width += m_YellowText[index].width;
				width *= 0.5f;
				
				Graphics.DrawTexture(new Rect(m_InitPos.x + 158, m_InitPos.y - 34, m_YellowText[10].width, m_YellowText[10].height), m_YellowText[10]);
				if( index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_YellowText[index100].width, m_YellowText[index100].height), m_YellowText[index100]);
					offsetX += m_BlueText[index100].width;
				}
				if( index10 != 0 || index100 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_YellowText[index10].width, m_YellowText[index10].height), m_YellowText[index10]);
					offsetX += m_BlueText[index10].width;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - width + offsetX, m_InitPos.y - 34, m_YellowText[index].width, m_YellowText[index].height), m_YellowText[index]);
			}
		}

		// Price row, 19 pixels above the anchor, chosen in this order: unavailable text, then a
		// cashpoint price, then the coin price or a marker when the cash price is zero, then the
		// cash price.
		if(m_Unavailable)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 51, m_InitPos.y - 19, 113, 13), m_UnavailableTexture);
		}
		else if( m_CashpointPrice > 0)
		{
			// Digit count is 1 + floor(log10). Example: 250 gives log10 = 2.39, so 3 digits, and
			// the loop then reads 250/100 % 10 = 2, then 5, then 0.
			int digitCount = 1 + (int)Mathf.Log10( (float)m_CashpointPrice );
			
			index1000 = ((int)(m_CashpointPrice / 1000.0f) % 10);
			index100 = ((int)(m_CashpointPrice / 100.0f) % 10);
			index10 = ((int)(m_CashpointPrice / 10.0f) % 10);
			index = (m_CashpointPrice % 10);
			
			// Cashpoint and coin glyphs are drawn at 70% of their texture size, so offsets advance
			// by the scaled widths.
			float ratio = 0.7f;
			
			offsetX = 0.0f;
			Graphics.DrawTexture(new Rect(m_InitPos.x + 51, m_InitPos.y - 19, m_CashpointText.width * ratio, m_CashpointText.height * ratio), m_CashpointText);
			offsetX += m_CashpointText.width * ratio;
			// Leaves a 2-pixel gap between the currency glyph and the first digit.
			offsetX += 2;
			for(int i=0; i<digitCount; ++i) 
			{
				int currentIndex = ( m_CashpointPrice / (int)Mathf.Pow(10, digitCount-i-1) ) % 10;
				Graphics.DrawTexture(new Rect(m_InitPos.x + 51 + offsetX, m_InitPos.y - 19, m_CashpointNumText[currentIndex].width * ratio, m_CashpointNumText[currentIndex].height * ratio), m_CashpointNumText[currentIndex]);
				offsetX += m_CashpointNumText[currentIndex].width * ratio;
			}
		}
		else if(m_CashPrice == 0.0f)
		{
			// A coin price of 0 or more is drawn like the cashpoint price, with m_ConText[10] in
			// front and the digits taken from m_ConText.
			if(m_ConPrice >= 0)
			{
				int digitCount = 1 + (int)Mathf.Log10( (float)m_ConPrice );
				
				index1000 = ((int)(m_ConPrice / 1000.0f) % 10);
				index100 = ((int)(m_ConPrice / 100.0f) % 10);
				index10 = ((int)(m_ConPrice / 10.0f) % 10);
				index = (m_ConPrice % 10);
				
				float ratio = 0.7f;
				
				offsetX = 0.0f;
				Graphics.DrawTexture(new Rect(m_InitPos.x + 51, m_InitPos.y - 19, m_ConText[10].width * ratio, m_ConText[10].height * ratio), m_ConText[10]);
				offsetX += m_ConText[10].width * ratio;
				offsetX += 2;
				for(int i=0; i<digitCount; ++i) 
				{
					int currentIndex = ( m_ConPrice / (int)Mathf.Pow(10, digitCount-i-1) ) % 10;
					Graphics.DrawTexture(new Rect(m_InitPos.x + 51 + offsetX, m_InitPos.y - 19, m_ConText[currentIndex].width * ratio, m_ConText[currentIndex].height * ratio), m_ConText[currentIndex]);
					offsetX += m_ConText[currentIndex].width * ratio;
				}
			}
			else if(m_ConPrice == -1)
			{
				Graphics.DrawTexture(new Rect(m_InitPos.x + 51, m_InitPos.y - 19, 113, 13), m_BaseEquipText);
			}
			else if(m_ConPrice == -2)
			{
				// In the StartMenu2 scene only the left quarter of the free texture is drawn, at a
				// quarter of the 113-pixel width. The source rect crops the texture so it is not
				// squeezed.
				float widthRatio = 1.0f;
				if(Application.loadedLevelName == "StartMenu2")
				{
					widthRatio = 1.0f / 4.0f;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 51, m_InitPos.y - 19, widthRatio * 113, 13), m_FreeText, new Rect(0.0f, 0.0f, widthRatio, 1.0f), 0, 0, 0, 0);
			}
		}
		else
		{
			// Cash price branch. The Korean build converts the price with getKoreaWonPrice and
			// draws whole won with glyph 12 in front. Other builds draw cents.
			if( cClientInfo.isKoreanVersion() )
			{
				int wonPrice = cShopItem.instance.getKoreaWonPrice(m_CashPrice);
				int digitCount = 1 + (int)Mathf.Log10( (float)wonPrice );
				offsetX = 0.0f;
				
				// Moves 15 pixels higher in medal mode, matching the price GUITexture that
				// enableMedalInfo raises by 15 pixels.
				float verticalOffset = 20.0f;
				if(m_MedalInfo)
				{
					verticalOffset += 15;
				}
				
				Graphics.DrawTexture(new Rect(m_InitPos.x  + 55, m_InitPos.y - verticalOffset, m_WhiteText[12].width, m_WhiteText[12].height), m_WhiteText[12]);
				for(int i=0; i<digitCount; ++i) 
				{
					int currentIndex = ( wonPrice / (int)Mathf.Pow(10, digitCount-i-1) ) % 10;
					Graphics.DrawTexture(new Rect(m_InitPos.x + 67 + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[currentIndex].width, m_WhiteText[currentIndex].height), m_WhiteText[currentIndex]);
					offsetX += m_WhiteText[currentIndex].width;
				}
			}
			else
			{
				// Ceiling to whole cents absorbs float error, so 1.99 gives 199 even if the
				// product is a little below it. Digits are then 0, 1, 9, 9.
				int centPrice = Mathf.CeilToInt(m_CashPrice * 100);
				index1000 = ((int)(centPrice / 1000.0f) % 10);
				index100 = ((int)(centPrice / 100.0f) % 10);
				index10 = ((int)(centPrice / 10.0f) % 10);
				index = (centPrice % 10);
				width = 0.0f;
				offsetX = 0.0f;
				
				float verticalOffset = 20.0f;
				if(m_MedalInfo)
				{
					verticalOffset += 15;
				}
				
				// Draw order is glyph 10, then an optional thousands digit, the hundreds digit
				// (always drawn), glyph 11, then the tens and ones digits. For 199 that is glyph
				// 10, 1, glyph 11, 9, 9, and 0.99 shows a leading 0. Amounts of 100.00 or more
				// lose their top digit.
				Graphics.DrawTexture(new Rect(m_InitPos.x  + 55, m_InitPos.y - verticalOffset, m_WhiteText[10].width, m_WhiteText[10].height), m_WhiteText[10]);
				if( index1000 != 0 )
				{
					Graphics.DrawTexture(new Rect(m_InitPos.x + 65 - width + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[index1000].width, m_WhiteText[index1000].height), m_WhiteText[index1000]);
					offsetX += m_WhiteText[index1000].width;
				}
				Graphics.DrawTexture(new Rect(m_InitPos.x + 65 - width + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[index100].width, m_WhiteText[index100].height), m_WhiteText[index100]);
				offsetX += m_WhiteText[index100].width;
				Graphics.DrawTexture(new Rect(m_InitPos.x + 65 - width + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[11].width, m_WhiteText[11].height), m_WhiteText[11]);
				offsetX += m_WhiteText[11].width;
				Graphics.DrawTexture(new Rect(m_InitPos.x + 65 - width + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[index10].width, m_WhiteText[index10].height), m_WhiteText[index10]);
				offsetX += m_WhiteText[index10].width;
				Graphics.DrawTexture(new Rect(m_InitPos.x + 65 - width + offsetX, m_InitPos.y - verticalOffset, m_WhiteText[index].width, m_WhiteText[index].height), m_WhiteText[index]);
			}
		}

		// The common-item text is drawn after the price, on the same row, 14 pixels further right.
		if(m_IsCommonItem)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 65, m_InitPos.y - 19, 113, 13), m_CommonItemTexture);
		}

		// At most one counter is shown, in this order of priority: days, then hours, then
		// quantity. A counter of zero or less is ignored, and -1 marks that none applies.
		int timeNumber = -1;
		Texture2D remainTimeTexture = null;
		
		if(m_DaysLeft > 0)
		{
			timeNumber = m_DaysLeft;
			remainTimeTexture = m_DaysLeftTexture;
		}
		else if(m_HoursLeft > 0)
		{
			timeNumber = m_HoursLeft;
			remainTimeTexture = m_HoursLeftTexture;
		}
		else if(m_EaLeft > 0)
		{
			timeNumber = m_EaLeft;
			remainTimeTexture = m_EaLeftTexture;
		}
		if(timeNumber != -1)
		{
			// The first pass sums the digit widths so that the second pass can right-align the
			// number against the suffix texture at x + 176. Example: 12 days gives 2 digits that
			// end where the days texture begins.
			int digitCount = 1 + (int)Mathf.Log10( (float)timeNumber );
			width = 0.0f;
			offsetX = 0.0f;
			int currentIndex = 0;
			for(int i=0; i<digitCount; ++i) 
			{
				currentIndex = ( timeNumber / (int)Mathf.Pow(10, digitCount-i-1) ) % 10;
				width += m_WhiteText[currentIndex].width;
			}
			for(int i=0; i<digitCount; ++i) 
			{
				currentIndex = ( timeNumber / (int)Mathf.Pow(10, digitCount-i-1) ) % 10;
				GUI.DrawTexture(new Rect(m_InitPos.x + 176 - remainTimeTexture.width - width + offsetX, m_InitPos.y - 19, m_WhiteText[currentIndex].width, m_WhiteText[currentIndex].height), m_WhiteText[currentIndex]);
				offsetX += m_WhiteText[currentIndex].width;
			}
			Graphics.DrawTexture(new Rect(m_InitPos.x + 176 - remainTimeTexture.width, m_InitPos.y - 19, remainTimeTexture.width, remainTimeTexture.height), remainTimeTexture);
		}
	}

	/// <summary>
	/// Previews a single part. The current total is base stats plus mission and item bonuses, the
	/// equipped package, and every equipped part. The new total is the same but drops parts in the
	/// selected part's slot and adds the selected part. Both totals are scaled by the item ratios
	/// before they are subtracted.
	/// </summary>
	public void SetItemInfo(cPartsInfo info)
	{
		List<int> parts = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];

		int baseP = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int baseS = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

		baseP += cClientInfo.instance.MissionPower;
		baseS += cClientInfo.instance.MissionSpeed;

		baseP += cClientInfo.instance.ItemPowerPlus;
		baseS += cClientInfo.instance.ItemSpeedPlus;

		cShopItem.pkgInfo_s pkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		// An id of -1 means no package is equipped. The package is added before newP copies baseP,
		// so it counts in both totals.
		if( pkg.id != -1 )
		{
			baseP += pkg.power;
			baseS += pkg.speed;
		}
		
		int newP = baseP;
		int newS = baseS;
		
		for (int i = 0; i < parts.Count; i++)
		{
			cPartsInfo temp = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, parts[i]);
			// The new total drops any equipped part of the same type. HAIR and HAT count as one
			// slot, so a hat removes hair and hair removes a hat.
			if(info.type != temp.type)
			{
				if(!(info.type == partsType_e.HAIR && temp.type == partsType_e.HAT) && !(info.type == partsType_e.HAT && temp.type == partsType_e.HAIR))
				{
					newP += temp.power;
					newS += temp.speed;
				}
			}
			// Every equipped part counts in the current total, including the one being replaced.
			baseP += temp.power;
			baseS += temp.speed;
		}
		newP += info.power;
		newS += info.speed;

		// Rebuilds the label from info.name one element at a time, starting from empty.
		m_ItemName.text = string.Empty;
		for(int i = 0 ; i < info.name.Length ; ++i)
		{
			m_ItemName.text += info.name[i];
		}

		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		// The ratio is applied to each total and then truncated. Example: totals 300 and 315 at
		// ratio 1.5 give 450 and 472, so the change is +22.
		baseP = (int)(baseP * cClientInfo.instance.ItemPowerRatio);
		baseS = (int)(baseS * cClientInfo.instance.ItemSpeedRatio);
		newP = (int)(newP * cClientInfo.instance.ItemPowerRatio);
		newS = (int)(newS * cClientInfo.instance.ItemSpeedRatio);

		m_AddPower = newP - baseP;
		m_AddSpeed = newS - baseS;
		m_Power = baseP;
		m_Speed = baseS;
		m_ConPrice = info.conPrice;
		m_CashPrice = info.cashPrice;
		// Parts never show a cashpoint price. It is cleared so that the coin or cash price decides
		// the price row.
		m_CashpointPrice = 0;

		// A winLimit of 0 hides the condition and level badges. Any other value shows them, with
		// the level texture chosen by that value.
		if(info.winLimit == 0)
		{
			m_Condition.enabled = false;
			m_Level.enabled = false;
		}
		else
		{
			m_Condition.enabled = true;
			m_Level.enabled = true;
			m_Level.texture = cResourcesManager.getLevelTextures(info.winLimit);
		}

		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}
	/// <summary>
	/// Shows the current baby's totals with no change, a grey blinking placeholder name, and an
	/// empty price row. m_ConPrice -3 with a zero cash price matches no branch in OnGUI.
	/// </summary>
	public void SetNoInfo()
	{
		List<int> parts = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		
		int baseP = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int baseS = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

		baseP += cClientInfo.instance.MissionPower;
		baseS += cClientInfo.instance.MissionSpeed;

		baseP += cClientInfo.instance.ItemPowerPlus;
		baseS += cClientInfo.instance.ItemSpeedPlus;

		cShopItem.pkgInfo_s pkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		if( pkg.id != -1 )
		{
			baseP += pkg.power;
			baseS += pkg.speed;
		}

		for (int i = 0; i < parts.Count; i++)
		{
			cPartsInfo temp = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, parts[i]);
			
			baseP += temp.power;
			baseS += temp.speed;

		}
		m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence131);
		m_ItemName.material.color = new Color(0.6f,0.6f,0.6f);
		
		m_NoInfo = true;
		
		baseP = (int)(baseP * cClientInfo.instance.ItemPowerRatio);
		baseS = (int)(baseS * cClientInfo.instance.ItemSpeedRatio);

		m_Power = baseP;
		m_Speed = baseS;
		m_AddPower = 0;
		m_AddSpeed = 0;
		m_ConPrice = -3;
		m_CashPrice = 0.0f;
		m_CashpointPrice = 0;
		m_Condition.enabled = false;
		m_Level.enabled = false;
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}
	/// <summary>
	/// Previews switching to babyWho. The current total uses the active baby's base stats, package
	/// and parts. The new total uses babyWho's own base stats, package and parts with the same
	/// mission and item bonuses. Choosing the active baby gives a change of 0.
	/// </summary>
	public void SetBabyInfo(int babyWho)
	{
		List<int> parts = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		
		int baseP = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int baseS = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

		baseP += cClientInfo.instance.MissionPower;
		baseS += cClientInfo.instance.MissionSpeed;
		
		baseP += cClientInfo.instance.ItemPowerPlus;
		baseS += cClientInfo.instance.ItemSpeedPlus;

		cShopItem.pkgInfo_s pkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		if( pkg.id != -1 )
		{
			baseP += pkg.power;
			baseS += pkg.speed;
		}

		for (int i = 0; i < parts.Count; i++)
		{
			cPartsInfo temp = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, parts[i]);
			
			baseP += temp.power;
			baseS += temp.speed;
			
		}
		
		int newP = 0;
		int newS = 0;
		
		if(cClientInfo.instance.BabyWho != babyWho)
		{
			newP = cShopItem.instance.getBabyBasePower(babyWho);
			newS = cShopItem.instance.getBabyBaseSpeed(babyWho);

			newP += cClientInfo.instance.MissionPower;
			newS += cClientInfo.instance.MissionSpeed;
			
			newP += cClientInfo.instance.ItemPowerPlus;
			newS += cClientInfo.instance.ItemSpeedPlus;
			
			cShopItem.pkgInfo_s temppkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[babyWho]);
			if( temppkg.id != -1 )
			{
				newP += temppkg.power;
				newS += temppkg.speed;
			}
			
			parts = cClientInfo.instance.Equip[babyWho];
			for (int i = 0; i < parts.Count; i++)
			{
				cPartsInfo temp = cShopItem.instance.GetPartsInfo(babyWho, parts[i]);
				newP += temp.power;
				newS += temp.speed;
				
			}
		}
		else
		{
			newP = baseP;
			newS = baseS;
		}
								
		baseP = (int)(baseP * cClientInfo.instance.ItemPowerRatio);
		baseS = (int)(baseS * cClientInfo.instance.ItemSpeedRatio);
		newP = (int)(newP * cClientInfo.instance.ItemPowerRatio);
		newS = (int)(newS * cClientInfo.instance.ItemSpeedRatio);

		m_Power = baseP;
		m_Speed = baseS;
		m_AddPower = newP - baseP;
		m_AddSpeed = newS - baseS;
		
		m_ConPrice = cShopItem.instance.getBabyConPrice(babyWho);
		m_CashPrice = cShopItem.instance.getBabyCashPrice(babyWho);
		m_CashpointPrice = 0;
		// Without a free baby owned, the coin price becomes the free marker. OnGUI shows it only
		// when the cash price is zero, which the 0.99 check below arranges for that price.
		if(!cClientInfo.instance.HaveFreeBaby())
		{
			m_ConPrice = -2;
		}
		// Only indexes 0 to 5 set a name. Any other value leaves the label text from the previous
		// call, although the colour is still reset.
		switch(babyWho)
		{
		case 0:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence133);
			
			break;
		case 1:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence134);
			break;
		case 2:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence135);
			break;
		case 3:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence136);
			break;
		case 4:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence137);
			break;
		case 5:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence138);
			break;
		}
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;

		if(!cClientInfo.instance.HaveFreeBaby() && m_CashPrice == 0.99f)
		{
			m_CashPrice = 0.0f;
			m_ConPrice = -2;
		}
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}

	/// <summary>
	/// Previews equipping a package. newP copies the base before the current package is added, so
	/// the new total leaves the current package out. Each equipped part stays only if the package's
	/// limit flag for its slot is false, and the new package's own stats are then added.
	/// </summary>
	public void SetPackageInfo(cShopItem.pkgInfo_s pkg)
	{
		List<int> parts = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		
		int baseP = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int baseS = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);

		baseP += cClientInfo.instance.MissionPower;
		baseS += cClientInfo.instance.MissionSpeed;

		baseP += cClientInfo.instance.ItemPowerPlus;
		baseS += cClientInfo.instance.ItemSpeedPlus;

		int newP = baseP;
		int newS = baseS;

		cShopItem.pkgInfo_s originpkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		if( originpkg.id != -1 )
		{
			baseP += originpkg.power;
			baseS += originpkg.speed;
		}
		
		for (int i = 0; i < parts.Count; i++)
		{
			cPartsInfo temp = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, parts[i]);

			// Slot types missing from this switch are kept in the current total but dropped from
			// the new total.
			switch(temp.type)
			{
			// HAIR and HAT are both dropped by headLimit.
			case partsType_e.HAIR:
			case partsType_e.HAT:
				if(pkg.headLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.SHIRTS:
				if(pkg.shirtsLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.GLOVES:
				if(pkg.glovesLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.PANTS:
				if(pkg.pantsLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.SHOES:
				if(pkg.shoesLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.NECKLACE:
				if(pkg.necklaceLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			case partsType_e.GLASSES:
				if(pkg.glassesLimit == false)
				{
					newP += temp.power; newS += temp.speed;
				}
				break;
			}
			baseP += temp.power;
			baseS += temp.speed;
		}
		newP += pkg.power;
		newS += pkg.speed;

		m_ItemName.text = string.Empty;
		for(int i = 0 ; i < pkg.name.Length ; ++i)
		{
			m_ItemName.text += pkg.name[i];
		}
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		baseP = (int)(baseP * cClientInfo.instance.ItemPowerRatio);
		baseS = (int)(baseS * cClientInfo.instance.ItemSpeedRatio);
		newP = (int)(newP * cClientInfo.instance.ItemPowerRatio);
		newS = (int)(newS * cClientInfo.instance.ItemSpeedRatio);

		m_Power = baseP;
		m_Speed = baseS;
		m_AddPower = newP - baseP;
		m_AddSpeed = newS - baseS;
		m_ConPrice = pkg.conPrice;
		m_CashPrice = pkg.cashPrice;
		m_CashpointPrice = 0;

		// A positive commonID marks a common item, takes the cashpoint price from that item and
		// shows the detail button. Because the price is positive, OnGUI draws it instead of the
		// coin or cash price.
		if(0 < pkg.commonID)
		{
			m_IsCommonItem = true;
			cShopItem.itemInfo_s commonInfo = cShopItem.instance.GetItemInfo(pkg.commonID);
			m_CashpointPrice = commonInfo.CashpointPrice;
			m_DetailBtn.gameObject.active = true;
		}
		else
		{
			m_IsCommonItem = false;
			m_DetailBtn.gameObject.active = false;
		}

		// Same badge rule as SetItemInfo, keyed on levelLimit.
		if(pkg.levelLimit == 0)
		{
			m_Condition.enabled = false;
			m_Level.enabled = false;
		}
		else
		{
			m_Condition.enabled = true;
			m_Level.enabled = true;
			m_Level.texture = cResourcesManager.getLevelTextures(pkg.levelLimit);
		}
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
	}

	/// <summary>
	/// Clears the panel to a blank, non-blinking state with zero totals and an empty price row.
	/// m_AddPower and m_AddSpeed are not changed here.
	/// </summary>
	public void SetFirstBabyNoInfo()
	{
		
		m_ItemName.text = string.Empty;
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		m_Power = 0;
		m_Speed = 0;
		m_ConPrice = -3;
		m_CashPrice = 0.0f;
		m_CashpointPrice = 0;

		m_Condition.enabled = false;
		m_Level.enabled = false;
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}
	/// <summary>
	/// Shows babyWho's own stats with no package, parts or change, and 10 subtracted from base
	/// power before the bonuses and the ratio are applied.
	/// </summary>
	public void SetFirstBabyInfo(int babyWho)
	{
		int basePower = cShopItem.instance.getBabyBasePower(babyWho);
		int baseSpeed = cShopItem.instance.getBabyBaseSpeed(babyWho);
		
		basePower -= 10;

		basePower += cClientInfo.instance.MissionPower;
		baseSpeed += cClientInfo.instance.MissionSpeed;
		
		basePower += cClientInfo.instance.ItemPowerPlus;
		baseSpeed += cClientInfo.instance.ItemSpeedPlus;
		
		basePower = (int)(basePower * cClientInfo.instance.ItemPowerRatio);
		baseSpeed = (int)(baseSpeed * cClientInfo.instance.ItemSpeedRatio);
		
		m_Power = basePower;
		m_Speed = baseSpeed;
		m_AddPower = 0;
		m_AddSpeed = 0;
		
		m_ConPrice = cShopItem.instance.getBabyConPrice(babyWho);
		m_CashPrice = cShopItem.instance.getBabyCashPrice(babyWho);
		m_CashpointPrice = 0;
		// Babies 0 to 3 always get the free marker, which is drawn when their cash price is zero.
		// Babies 4 and 5 keep their coin price.
		switch(babyWho)
		{
		case 0:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence133);
			m_ConPrice = -2;
			break;
		case 1:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence134);
			m_ConPrice = -2;
			break;
		case 2:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence135);
			m_ConPrice = -2;
			break;
		case 3:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence136);
			m_ConPrice = -2;
			break;
		case 4:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence137);
			break;
		case 5:
			m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence138);
			break;
		}
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		m_Condition.enabled = false;
		m_Level.enabled = false;
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}

	/// <summary>
	/// Grey blinking placeholder for the medal list, with zero stats and an empty price row.
	/// </summary>
	public void SetMedalNoInfo()
	{
		m_ItemName.text = cTextManager.instance.GetString(gameString_e.Sentence131);
		m_ItemName.material.color = new Color(0.6f,0.6f,0.6f);
		
		m_NoInfo = true;
		
		m_Power = 0;
		m_Speed = 0;
		m_ConPrice = -3;
		m_CashPrice = 0.0f;
		m_CashpointPrice = 0;
		m_Condition.enabled = false;
		m_Level.enabled = false;
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}

	/// <summary>
	/// The name is the medal amount followed by a localised word, with " x2" added while the cash
	/// event is on. Only the cash price is set, so the row shows the medal's price through the cash
	/// branch.
	/// </summary>
	public void SetMedalInfo(int index)
	{
		m_ItemName.text = cShopItem.instance.getMedalValue(index).ToString() + " " + cTextManager.instance.GetString(gameString_e.Sentence139);
		if(cClientInfo.instance.isCashEventOn())
		{
			m_ItemName.text += " x2";
		}
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		m_Power = 0;
		m_Speed = 0;
		m_ConPrice = -3;
		m_CashPrice = cShopItem.instance.getMedalPrice(index);
		m_CashpointPrice = 0;
		m_Condition.enabled = false;
		m_Level.enabled = false;
		
		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		m_DetailBtn.gameObject.active = false;
	}

	/// <summary>
	/// Medal mode hides every GUITexture in m_DisableInMedal and raises the price GUITexture to a y
	/// inset of 75. OnGUI matches this by skipping the stats and drawing the price 15 pixels
	/// higher.
	/// </summary>
	public void enableMedalInfo()
	{
		m_MedalInfo = true;
		foreach (GUITexture texture in m_DisableInMedal)
		{
			texture.enabled = false;
		}
		m_PriceGT.pixelInset = new Rect(m_PriceGT.pixelInset.x, 75, m_PriceGT.pixelInset.width, m_PriceGT.pixelInset.height);
	}

	/// <summary>
	/// Undoes enableMedalInfo: shows the listed GUITextures again and puts the price inset back at
	/// 60.
	/// </summary>
	public void disableMedalInfo()
	{
		m_MedalInfo = false;
		foreach (GUITexture texture in m_DisableInMedal)
		{
			texture.enabled = true;
		}
		m_PriceGT.pixelInset = new Rect(m_PriceGT.pixelInset.x, 60, m_PriceGT.pixelInset.width, m_PriceGT.pixelInset.height);
	}

	/// <summary>
	/// Previews a shop item. A common_package works like SetPackageInfo, using the package that
	/// GetCommonPackageID returns. Any other type starts the new total from the full current total.
	/// Power and speed parameters then add flat stats, and bonus parameters add a percentage to the
	/// ratio. Ownership decides which counter or unavailable flag is shown.
	/// </summary>
	public void SetSpecialItemInfo(cShopItem.itemInfo_s info)
	{
		List<int> parts = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
		
		int baseP = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int baseS = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
		
		baseP += cClientInfo.instance.MissionPower;
		baseS += cClientInfo.instance.MissionSpeed;
		
		baseP += cClientInfo.instance.ItemPowerPlus;
		baseS += cClientInfo.instance.ItemSpeedPlus;

		int newP = 0;
		int newS = 0;
		
		// Only common_package seeds the new total before the current package is added, so only
		// that type leaves the current package out.
		if(info.ItemType == ItemType.common_package)
		{
			newP = baseP;
			newS = baseS;
		}
		
		cShopItem.pkgInfo_s originpkg =cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		if( originpkg.id != -1 )
		{
			baseP += originpkg.power;
			baseS += originpkg.speed;
		}
		
		cShopItem.pkgInfo_s pkg = cShopItem.instance.GetPackageInfo(cShopItem.instance.GetCommonPackageID(info.ID, cClientInfo.instance.BabyWho));
		for (int i = 0; i < parts.Count; i++)
		{
			cPartsInfo temp = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, parts[i]);

			if(info.ItemType == ItemType.common_package)
			{
				switch(temp.type)
				{
				case partsType_e.HAIR:
				case partsType_e.HAT:
					if(pkg.headLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.SHIRTS:
					if(pkg.shirtsLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.GLOVES:
					if(pkg.glovesLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.PANTS:
					if(pkg.pantsLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.SHOES:
					if(pkg.shoesLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.NECKLACE:
					if(pkg.necklaceLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				case partsType_e.GLASSES:
					if(pkg.glassesLimit == false)
					{
						newP += temp.power; newS += temp.speed;
					}
					break;
				}
			}
			baseP += temp.power;
			baseS += temp.speed;
		}
		if(info.ItemType == ItemType.common_package)
		{
			newP += pkg.power;
			newS += pkg.speed;
		}
		else
		{
			// Other item types start from the full current total, including the equipped package
			// and all parts.
			newP = baseP;
			newS = baseS;
		}

		m_ItemName.text = info.name;
		if(info.ItemType == ItemType.charge_medal && cClientInfo.instance.isCashEventOn())
		{
			m_ItemName.text += " x2";
		}
		m_ItemName.material.color = Color.black;
		
		m_NoInfo = false;
		
		// The current total uses the plain ratio, while the new total uses the ratio raised by any
		// bonus parameters, so a bonus shows up as a positive change.
		baseP = (int)(baseP * cClientInfo.instance.ItemPowerRatio);
		baseS = (int)(baseS * cClientInfo.instance.ItemSpeedRatio);
		float powerRatio = cClientInfo.instance.ItemPowerRatio;
		float speedRatio = cClientInfo.instance.ItemSpeedRatio;
		foreach(cShopItem.itemParameter param in info.Parameters)
		{
			switch(param.Type)
			{
			case ItemParameterType.power:
				newP += (int)param.Value;
				break;
			case ItemParameterType.speed:
				newS += (int)param.Value;
				break;
			case ItemParameterType.power_bonus:
				// A bonus value is a percentage added to the ratio. Example: ratio 1.0 with a
				// power_bonus of 20 gives 1.2, so a total of 400 becomes 480 and shows a change of
				// +80.
				powerRatio += (int)param.Value / 100.0f;
				break;
			case ItemParameterType.speed_bonus:
				speedRatio += (int)param.Value / 100.0f;
				break;
			}
		}
		newP = (int)(newP * powerRatio);
		newS = (int)(newS * speedRatio);

		m_Power = baseP;
		m_Speed = baseS;
		m_AddPower = newP - baseP;
		m_AddSpeed = newS - baseS;
		// MedalPrice feeds the coin-price slot, and a positive CashpointPrice overrides both other
		// prices in OnGUI.
		m_ConPrice = info.MedalPrice;
		m_CashPrice = info.CashPrice;
		m_CashpointPrice = info.CashpointPrice;
		
		m_Condition.enabled = false;
		m_Level.enabled = false;

		m_IsCommonItem = false;
		m_HoursLeft = 0;
		m_DaysLeft = 0;
		m_EaLeft = 0;
		m_Unavailable = false;
		if(info.ItemType == ItemType.common_package)
		{
			m_IsCommonItem = true;
		}
		if(cClientInfo.instance.HasItem(info.ID))
		{
			// An owned, equipped item other than a package already counts in the current total, so
			// its change is zeroed.
			if(cClientInfo.instance.isEquippedItem(info.ID) && info.ItemType != ItemType.common_package)
			{
				m_AddPower = 0;
				m_AddSpeed = 0;
			}
			foreach(cShopItem.itemParameter param in info.Parameters)
			{
				switch(param.Type)
				{
				case ItemParameterType.quantity:
					// A quantity parameter shows the owned count as the quantity counter. It is
					// shown only when no day or hour counter is set.
					m_EaLeft = cClientInfo.instance.GetItemQuantity(info.ID);
					break;
				case ItemParameterType.period:
					DateTime boughtDate = cClientInfo.instance.GetItemBoughtDate(info.ID);
					// The end time is the purchase time plus the period in days from the
					// parameter.
					DateTime endDate = boughtDate.AddDays((int)param.Value);
					CobDebug.Log("Bought : " + boughtDate.Year + " " + boughtDate.Day + " " + boughtDate.Hour + " " + boughtDate.Minute + " " + boughtDate.Second);
					DateTime serverTime = cClientInfo.instance.ServerTime;
					CobDebug.Log("Server : " + serverTime.Year + " " + serverTime.Day + " " + serverTime.Hour + " " + serverTime.Minute + " " + serverTime.Second);
					long subTime = endDate.Ticks - serverTime.Ticks;
					CobDebug.Log("Diff : " + subTime);
					
					// Once the end has passed, the days counter shows the full period value from
					// the parameter.
					if(subTime < 0)
					{
						CobDebug.Log("Days : Parmm.Value" );
						m_DaysLeft = (int)param.Value;
					}
					else
					{
						// A DateTime built from the remaining ticks starts at day 1, so Day - 1
						// gives whole days left. Example: 2 days 5 hours remaining gives day 3,
						// hour 5, so days 2 and hours 5.
						DateTime temp = new DateTime(subTime);
						CobDebug.Log("DiffTime : " + temp.Year + " " + temp.Month + " " + temp.Day + " " + temp.Hour + " " + temp.Minute + " " + temp.Second);

						m_DaysLeft = temp.Day - 1;
						m_HoursLeft = temp.Hour;
						
						// Raising a zero hour count to 1 keeps a counter on screen when less than
						// an hour remains and no whole day is left.
						if(m_HoursLeft == 0)
						{
							m_HoursLeft = 1;
						}
					}
					break;
				}
			}
		}
		else
		{
			// An unowned costume_free is marked unavailable when any costume_free is already
			// held, which replaces the price row.
			if(info.ItemType == ItemType.costume_free)
			{
				if(cClientInfo.instance.HasItem(ItemType.costume_free))
				{
					m_Unavailable = true;
				}
			}
		}
		// charge_medal and charge_cashpoint never show the detail button.
		if(info.ItemType == ItemType.charge_medal || info.ItemType == ItemType.charge_cashpoint)
		{
			m_DetailBtn.gameObject.active = false;
		}
		else
		{
			m_DetailBtn.gameObject.active = true;
		}
	}

}
