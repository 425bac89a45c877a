/*
 * Shows a purchase confirmation for a package on top of the base yes/no window: a price built from
 * digit textures, then the textures in m_TexList as the package contents. Awake loads the textures
 * the price needs, while m_TexList, m_ConPrice, m_CashPrice and m_PriceFont are set from outside.
 * OnGUI takes one price path: m_ConPrice when it is non-zero, otherwise m_CashPrice, drawn with
 * two digits after a separator texture.
 */
using UnityEngine;
using System.Collections.Generic;

public class cUIBuyPackageWindow : cUIYesOrNoWindow 
{
	#region Public Field
	public List<Texture2D>		m_TexList;
	public int m_ConPrice;
	public float m_CashPrice;
	public Font m_PriceFont;
	#endregion
	
	
	
	#region private Field
	Texture2D m_ConTexture;
	Texture2D[] m_ConNumTextures;
	Texture2D[] m_CashNumTextures;
	#endregion

	#region Public Function

	void Awake () 
	{
		m_ConTexture = cResourcesManager.getConTexture();

		m_ConNumTextures = new Texture2D[10];
		for(int i=0; i < 10; ++i)
		{
			m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);
		}

		// Twelve cash textures: indices 0 to 9 are drawn as digits, 10 as a leading prefix and 11
		// as the separator before the last two digits.
		m_CashNumTextures = new  Texture2D[12];
		for(int i=0; i < 12; ++i)
		{
			m_CashNumTextures[i] = cResourcesManager.getCashNumTexture(i);
		}
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		
		GUI.skin.label.font = m_PriceFont;

		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		// The price caption sits 2 px lower for LanguageType.GUK than for other languages.
		if( cDeviceManager.Language == LanguageType.GUK)
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y-52, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}
		else
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y-54, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}

		
		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(m_Rect.x - 100,m_Rect.y-30, 200 , 30 ),  
			cTextManager.instance.GetString(gameString_e.strBuy));
		
		
		// Measure, then draw: widths at scale 0.8 with a 1 px overlap per digit, halved so the row
		// is centred on m_Rect.x + 25. Example: 350 gives num = 3, drawn as 3, 5, 0.
		if(m_ConPrice != 0)
		{
			float scale = 0.8f;
			int num = (int) Mathf.Log10 ( m_ConPrice )+1; //전체 가격 자리수
			int n = 0;
			float tempConX = 0;
			float blank = 0;
			float height = 49;
			
			
			tempConX += m_ConTexture.width * scale;
			
			for (int i = 0; i < num; i++)
			{
				n = (m_ConPrice / (int)Mathf.Pow ( 10, i ) % 10);
				tempConX += m_ConNumTextures[n].width*scale-1;
			}
			
			tempConX*=0.5f;
			
			GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempConX + blank, 
			                         m_Rect.y - height, 
			                         m_ConTexture.width*scale, 
			                         m_ConTexture.height*scale), m_ConTexture);
			
			blank += (m_ConTexture.width* scale);

			for (int i = 0; i < num; i++)
			{
				n = (m_ConPrice / (int)Mathf.Pow ( 10, num - i - 1 ) % 10);
			GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempConX + blank, 
						         m_Rect.y - height, 
						         m_ConNumTextures[n].width*scale, 
						         m_ConNumTextures[n].height*scale), m_ConNumTextures[n]);
				

				blank += m_ConNumTextures[n].width*scale-1;
			}

		}
		else
		{
			
			float scale = 1;
			// Works in hundredths: 4.99 becomes 499, so num = 3; 0.99 becomes 99, so num = 2.
			int num = (int) Mathf.Log10 ( m_CashPrice * 100 )+1; //전체 가격 자리수
			int n = 0;
			float tempCashX = 0;
			float blank = 0;
			float height = 49;
			
			
			// The prefix and one separator are always measured, plus a leading zero when the price
			// is below 1, which matches exactly what the drawing below emits.
			tempCashX += m_CashNumTextures[10].width * scale;
			tempCashX += m_CashNumTextures[11].width * scale;
			
			if(m_CashPrice < 1)
			{
				tempCashX += m_CashNumTextures[0].width * scale;
			}
			
			for (int i = 0; i < num; i++)
			{
				n = (Mathf.CeilToInt(m_CashPrice * 100) / Mathf.CeilToInt(Mathf.Pow ( 10, i )) % 10);
				tempCashX += m_CashNumTextures[n].width*scale;
			}
			
			
			tempCashX*=0.5f;
			
			GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
			                         m_Rect.y - height, 
			                         m_CashNumTextures[10].width*scale, 
			                         m_CashNumTextures[10].height*scale), m_CashNumTextures[10]);

			blank += (m_CashNumTextures[10].width* scale);
			
			// Below 1 there are no integer digits, so a zero and the separator are drawn before
			// the digits; 0.99 reads prefix, 0, separator, 9, 9.
			if(m_CashPrice < 1)
			{
				GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
				                         m_Rect.y - height, 
				                         m_CashNumTextures[0].width*scale, 
				                         m_CashNumTextures[0].height*scale), m_CashNumTextures[0]);
				
				blank += m_CashNumTextures[0].width*scale;

				
				GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
				                         m_Rect.y - height, 
				                         m_CashNumTextures[11].width*scale, 
				                         m_CashNumTextures[11].height*scale), m_CashNumTextures[11]);
				
				blank += m_CashNumTextures[11].width*scale;
			}

			for (int i = 0; i < num; i++)
			{
				n = (Mathf.CeilToInt(m_CashPrice * 100) / Mathf.CeilToInt(Mathf.Pow ( 10, num - i - 1)) % 10);
			GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
						         m_Rect.y - height, 
						         m_CashNumTextures[n].width*scale, 
						         m_CashNumTextures[n].height*scale), m_CashNumTextures[n]);
				

				blank += m_CashNumTextures[n].width*scale;

				// Places the separator after digit num - 3, before the last two digits: 499 draws
				// 4, separator, 9, 9. For num below 3 this never matches, so the below-1 case
				// above draws the separator instead.
				if(i == num-3)
				{
					GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
					                         m_Rect.y - height, 
					                         m_CashNumTextures[11].width*scale, 
					                         m_CashNumTextures[11].height*scale), m_CashNumTextures[11]);
					
					blank += m_CashNumTextures[11].width*scale;
				}
			}
		}
		
		
		
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.normal.textColor = new Color(100.0f/255,100.0f/255,100.0f/255);
		GUI.Label(new Rect(m_Rect.x - 100,m_Rect.y+5, 200 , 30 ),
			cTextManager.instance.GetString(gameString_e.strWorthList));
		
		GUI.skin.label.normal.textColor = Color.black;
		
		// Contents row width: each texture at half size plus a 2 px gap, minus the trailing gap,
		// halved to centre on m_Rect.x. Example: widths 80 and 60 give 40 + 2 + 30 + 2 - 2 = 72,
		// so the row starts 36 px left of centre and the second icon 42 px further right.
		float addX = 0;
		
		for (int i = 0; i < m_TexList.Count; i++)
		{
			addX += m_TexList[i].width * 0.5f;
            addX += 2; 
		}
        addX -= 2;
        
		addX*=0.5f;
		
		
		float tempX = 0;
		
		for (int i = 0; i < m_TexList.Count; i++)
		{
			GUI.DrawTexture(new Rect(m_Rect.x - addX + tempX , 
			                         m_Rect.y + 25, 
			                         m_TexList[i].width * 0.5f, 
			                         m_TexList[i].height * 0.5f), m_TexList[i]);
			
			tempX += m_TexList[i].width * 0.5f;
            tempX += 2; 
		}

		// An empty list draws nothing in the loops above, so a light gray placeholder text is
		// shown instead.
		if(m_TexList.Count == 0)
		{
			GUI.skin.label.normal.textColor = new Color(180.0f/255,180.0f/255,180.0f/255);
			GUI.skin.label.font = cFontManager.instance.Font14Bold;

			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(new Rect(m_Rect.x - 100,m_Rect.y+25, 200 , 30 ),
				cTextManager.instance.GetString(gameString_e.strNothing));
		}
		

		
	}
	#endregion
}
