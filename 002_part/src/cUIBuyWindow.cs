/*
 * Shows a purchase confirmation for a single item on top of the base yes/no window, with the price
 * built from digit textures. Awake loads the textures, while m_ConPrice, m_CashPrice, m_PriceFont
 * and m_FreeTexture are set from outside. OnGUI draws the caption and buy prompt, then takes one
 * price form: a non-negative m_ConPrice, part of m_FreeTexture for the notSell marker, a
 * whole-number Korean won amount, or m_CashPrice with two digits after a separator.
 */
using UnityEngine;

public class cUIBuyWindow : cUIYesOrNoWindow
{
	#region Public Field
	public int m_ConPrice;
	public float m_CashPrice;
	public Font m_PriceFont;
	public Texture2D m_FreeTexture;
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

		// Thirteen cash textures: 0 to 9 are drawn as digits, 10 and 11 as prefix and separator of
		// the decimal form, and 12 as the prefix of the won form.
		m_CashNumTextures = new  Texture2D[13];
		for(int i=0; i < 13; ++i)
		{
			m_CashNumTextures[i] = cResourcesManager.getCashNumTexture(i);
		}
	}
	
	public override void OnGUI()
	{
		base.OnGUI();
		
		
		GUI.skin.label.font = m_PriceFont;

		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		if( cDeviceManager.Language == LanguageType.GUK)
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y-22, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}
		else
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y-24, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}

		
		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(m_Rect.x - 100,m_Rect.y, 200 , 30 ),  
			cTextManager.instance.GetString(gameString_e.strBuy)
			);
		
		
		if(m_ConPrice != 0)
		{
			// A non-zero m_ConPrice always takes this branch, so the cash forms below apply only
			// when it is zero; a negative value other than the notSell marker draws no price.
			float height = 19;
			
			if( m_ConPrice >= 0)
			{
				float scale = 0.8f;
				// Measure pass: 350 gives num = 3, with widths at scale 0.8 and a 1 px overlap per
				// digit, halved so the row is centred on m_Rect.x + 25.
				int num = (int) Mathf.Log10 ( m_ConPrice )+1; //전체 가격 자리수
				int n = 0;
				float tempConX = 0;
				float blank = 0;
				
				
				tempConX += cResourcesManager.getConTexture().width * scale;
				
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
				
				// Draws the most significant digit first: for 350, 350 / 100 % 10 = 3, then 5,
				// then 0.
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
			else if( m_ConPrice == (int)ShopItemKind.notSell)
			{
				float scale = 0.25f;
				// The source rect keeps only the left quarter of m_FreeTexture's width, drawn 0.25
				// * 113 = 28.25 px wide and 13 px high at m_Rect.x + 25.
				Graphics.DrawTexture(new Rect(m_Rect.x + 25,
				                              m_Rect.y - height + 2 , 
				                              scale * 113, 
												13), m_FreeTexture,
				                     new Rect(0,0,scale,1),0,0,0,0);
			}
			
		}
		else if( cClientInfo.isKoreanVersion() )
		{
			// The won form is a whole number with no separator and no overlap: a converted amount
			// of 1200 gives totalDigitNum = 4 and draws prefix, 1, 2, 0, 0.
			int num = cShopItem.instance.getKoreaWonPrice( m_CashPrice );
			
			int totalDigitNum = 1 + (int)Mathf.Log10(num);
			
			float height = 19;
			float scale = 1.0f;
			int n = 0;
			float tempCashX = 0;
			float blank = 0;
			
			tempCashX += m_CashNumTextures[12].width * scale;
			
			for( int i = 0; i < totalDigitNum; i++ )
			{
				n = num / Mathf.CeilToInt( Mathf.Pow ( 10, i ) ) % 10;
				tempCashX += m_CashNumTextures[n].width * scale;
			} 
			
			tempCashX*=0.5f;
			
			GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
					                         m_Rect.y - height, 
					                         m_CashNumTextures[12].width*scale, 
					                         m_CashNumTextures[12].height*scale), m_CashNumTextures[12]);
			
			blank += (m_CashNumTextures[12].width* scale);
			
			for( int i = 0; i < totalDigitNum; i++ )
			{
				n = num / Mathf.CeilToInt( Mathf.Pow ( 10, totalDigitNum - i - 1 )) % 10;
				
				GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashX + blank, 
						                         m_Rect.y - height, 
						                         m_CashNumTextures[n].width * scale, 
						                         m_CashNumTextures[n].height * scale), m_CashNumTextures[n]);
				
				blank += m_CashNumTextures[n].width * scale;
			}
		}
		else
		{	
			float scale = 1;
			// Works in hundredths: 4.99 gives 499 and num = 3, drawn as prefix, 4, separator, 9,
			// 9.
			int num = (int) Mathf.Log10 ( m_CashPrice * 100 )+1; //전체 가격 자리수
			int n = 0;
			float tempCashX = 0;
			float blank = 0;
			float height = 19;
			
			
			tempCashX += m_CashNumTextures[10].width * scale;
            tempCashX += m_CashNumTextures[11].width * scale;
			
			// A price below 1 has no integer digits, so a zero is measured here and drawn below
			// together with the separator: 0.99 reads prefix, 0, separator, 9, 9.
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

			blank += (m_CashNumTextures[10].width*scale);
			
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
				
				// Puts the separator before the last two digits. It never fires when num is below
				// 3, which happens only for prices below 1, and those are handled above.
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
	}
	#endregion
}
