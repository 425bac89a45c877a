/*
 * Shows a purchase confirmation for one shop item priced in cashpoints on top of the base yes/no
 * window. Start must run before the first OnGUI: it loads the digit and label textures, looks up
 * the item by m_ItemID for its price, image, name and description, and builds the icon button.
 * OnGUI then draws the name with the icon beside it, a divider, the description, the price caption
 * and buy prompt, and the price as a row of digit textures.
 */
using UnityEngine;

public class cUIBuyCashpointWindow : cUIYesOrNoWindow 
{
	#region Public Field
	/// <summary>
	/// Must be set before Start runs, since Start reads every item detail from it once.
	/// </summary>
	public int m_ItemID;
	#endregion
	
	
	
	#region private Field
	int m_CashpointPrice;
	Texture2D m_ItemImage;
	public string m_ItemName;
	public string m_ItemDescription;
	public Texture2D m_CashpointTextTexture;	
	public Texture2D[] m_CashPointNumberTextures;
	public Font m_PriceFont;
	public Texture2D m_LineTexture;

	Texture2D m_ItemBGUpTexture;
	Texture2D m_ItemBGDownTexture;
	cCobButton m_ItemBtn;
	
	#endregion

	#region Public Function

	public override void Start ()
	{
		base.Start ();
		
		m_CashPointNumberTextures = new Texture2D[10];
		for(int i=0; i < 10; ++i)
		{
			m_CashPointNumberTextures[i] = cResourcesManager.getCashPointNumTexture(i);
		}
		m_CashpointTextTexture = cResourcesManager.getCashPointTextTexture();

		cShopItem.itemInfo_s item = cShopItem.instance.GetItemInfo( m_ItemID );
		m_CashpointPrice = item.CashpointPrice;
		m_ItemImage = cShopItem.instance.GetSpecialItemShopImage( m_ItemID, cClientInfo.instance.BabyWho);
		m_ItemName = item.name;
		m_ItemDescription = item.description;
		
		m_ItemBGUpTexture = cResourcesManager.getItemBGUp();
		m_ItemBGDownTexture = cResourcesManager.getItemBGDown();
		
		// This starting position is replaced every frame in OnGUI, which places the 39x39 icon
		// beside the centred name.
		m_ItemBtn = new cCobButton(new Rect(m_Rect.x-100,m_Rect.y-100,39,39),
		                           m_ItemBGUpTexture, 
		                           m_ItemBGDownTexture,
		                           m_ItemImage, false 
		                           );
		
	}

	public override void OnGUI()
	{
		base.OnGUI();
		
		GUI.skin.label.font = m_PriceFont;

		Vector2 sizeName = GUI.skin.label.CalcSize(new GUIContent(m_ItemName));
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(m_Rect.x - sizeName.x*0.5f+7,m_Rect.y-93,sizeName.x,25), m_ItemName);
		
		// Keeps the icon 42 px left of the name's left edge, so it follows the measured width of
		// the name.
		m_ItemBtn.SetPosition( new Vector2(m_Rect.x - sizeName.x*0.5f - 42, m_Rect.y - 100) );
		m_ItemBtn.Draw();
		
		// Divide Line
		GUI.DrawTexture(new Rect(m_Rect.x-120,m_Rect.y - 55,240,2),m_LineTexture);

		
		GUI.skin.label.font = m_CommonFont;
		GUI.Label(new Rect(
			m_Rect.x-m_Rect.width*0.5f+5+11,m_Rect.y-50,m_Rect.width-10-22,80),
			m_ItemDescription);
		
		GUI.skin.label.font = m_PriceFont;
		
		
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		if( cDeviceManager.Language == LanguageType.GUK)
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y+38, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}
		else
		{
			GUI.Label(new Rect(m_Rect.x - 55,m_Rect.y+36, 120 , 30 ),
				cTextManager.instance.GetString(gameString_e.strItemPrice));
		}

		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.Label(new Rect(m_Rect.x - 100,m_Rect.y + 60, 200 , 30 ),  
			cTextManager.instance.GetString(gameString_e.strBuy)
			);
		
		
		// A price of zero draws nothing, which also keeps Log10 away from 0; a negative price
		// passes this check but is skipped by the next one.
		if(m_CashpointPrice != 0)
		{
			float height = -41;
			
			if( m_CashpointPrice >= 0)
			{
				float scale = 0.8f;
				int num = (int) Mathf.Log10 ( m_CashpointPrice )+1; //전체 가격 자리수
				int n = 0;
				float tempCashpointX = 0;
				float blank = 0;
				
				
				// First pass only measures: the label width plus each digit width, all scaled by
				// 0.8, with each digit overlapping the next by 1 px; halving the total centres the
				// row on m_Rect.x + 25. Example: a price of 350 gives num = 3.
				tempCashpointX += m_CashpointTextTexture.width * scale;
				
				for (int i = 0; i < num; i++)
				{
					n = (m_CashpointPrice / (int)Mathf.Pow ( 10, i ) % 10);
					tempCashpointX += m_CashPointNumberTextures[n].width*scale-1;
				}
				
				tempCashpointX*=0.5f;
				
				GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashpointX + blank, 
				                         m_Rect.y - height, 
				                         m_CashpointTextTexture.width*scale, 
				                         m_CashpointTextTexture.height*scale), m_CashpointTextTexture);
				
				blank += (m_CashpointTextTexture.width* scale);
				
				
				// Second pass draws from the most significant digit: for 350, i = 0 gives 350 /
				// 100 % 10 = 3, then 5, then 0, each placed at the running offset blank.
				for (int i = 0; i < num; i++)
				{
					n = (m_CashpointPrice / (int)Mathf.Pow ( 10, num - i - 1 ) % 10);
					GUI.DrawTexture(new Rect(m_Rect.x + 25 - tempCashpointX + blank, 
					                         m_Rect.y - height, 
					                         m_CashPointNumberTextures[n].width*scale, 
					                         m_CashPointNumberTextures[n].height*scale), m_CashPointNumberTextures[n]);
					
					
					blank += m_CashPointNumberTextures[n].width*scale-1;
				}
			}
		}
	}
	#endregion
}
