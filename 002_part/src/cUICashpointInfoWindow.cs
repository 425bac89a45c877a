/*
 * Shows an item's detail popup: its name with an icon button, a description, and a cash-point
 * price drawn from digit textures. Start reads the price, image, name and description from
 * cShopItem for m_ItemID, so m_ItemID must be set before Start runs. OnGUI then lays everything
 * out around m_Rect's x/y, treated as the window's center. It sets the shared GUI.skin label font
 * and alignment before each label.
 */
using UnityEngine;

public class cUICashpointInfoWindow : cUIOKWindow {

	public int m_ItemID;
	int m_CashpointPrice;
    Texture2D m_ItemImage;
	public string m_ItemName;
	public string m_ItemDescription;

	public Texture2D m_CashpointTextTexture;
    public Texture2D [] m_CashPointNumberTextures;

	public Font m_PriceFont;
	public Texture2D m_LineTexture;

	Texture2D m_ItemBGUpTexture;
	Texture2D m_ItemBGDownTexture;
	cCobButton m_ItemBtn;

	public override void Start() {
		base.Start();

        // One texture per decimal digit, indexed by the digit's value 0–9, so the price loops
        // below can use a digit directly as an index.
        m_CashPointNumberTextures = new Texture2D[10];
        for (int i = 0; i < 10; i++)
        {
            m_CashPointNumberTextures[i] = cResourcesManager.getCashPointNumTexture(i);
        }
        m_CashpointTextTexture = cResourcesManager.getCashPointTextTexture();

		cShopItem.itemInfo_s itemInfo = cShopItem.instance.GetItemInfo(m_ItemID);

		m_CashpointPrice = itemInfo.CashpointPrice;
		m_ItemImage = cShopItem.instance.GetSpecialItemShopImage(m_ItemID, cClientInfo.instance.BabyWho);
		m_ItemName = itemInfo.name;
		m_ItemDescription = itemInfo.description;
		m_ItemBGUpTexture = cResourcesManager.getItemBGUp();
		m_ItemBGDownTexture = cResourcesManager.getItemBGDown();

		// This is only the starting position; OnGUI moves the button every frame so it sits beside
		// the centered name.
		m_ItemBtn = new cCobButton(new Rect(m_Rect.x - 100, m_Rect.y - 85, 39, 39), m_ItemBGUpTexture, m_ItemBGDownTexture, m_ItemImage);
	}

	public override void OnGUI() {
		base.OnGUI();

		GUI.skin.label.font = m_PriceFont;
		// The name is measured with the price font, the same font it is drawn in, so the label and
		// the button beside it stay centered on the name's real width.
		Vector2 itemInfoW = GUI.skin.label.CalcSize(new GUIContent(m_ItemName));
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.Label(new Rect(m_Rect.x - itemInfoW.x*0.5f + 7, m_Rect.y - 78, itemInfoW.x, 25), m_ItemName);

		// The button goes 49px left of the name label's left edge (label at -w/2+7, button at
		// -w/2-42).
		m_ItemBtn.SetPosition(new Vector2( m_Rect.x - itemInfoW.x*0.5f - 42, m_Rect.y - 85));
		m_ItemBtn.Draw();

		GUI.DrawTexture(new Rect(m_Rect.x - 120, m_Rect.y - 40, 240, 2), m_LineTexture);

		GUI.skin.label.font = m_CommonFont;
		GUI.Label(new Rect(m_Rect.x - m_Rect.width*0.5f + 16, m_Rect.y - 35, m_Rect.width - 32, 80),m_ItemDescription);

		GUI.skin.label.font = m_PriceFont;

		GUI.skin.label.alignment = TextAnchor.UpperLeft;

		// The price caption sits 2px lower for the GUK language than for the others.
		if(cDeviceManager.Language == LanguageType.GUK){
			GUI.Label( new Rect(m_Rect.x - 55, m_Rect.y + 53, 120, 30), cTextManager.instance.GetString(gameString_e.GTI_ITEM_PRICE));
		}
		else{
			GUI.Label( new Rect(m_Rect.x - 55, m_Rect.y + 51, 120, 30), cTextManager.instance.GetString(gameString_e.GTI_ITEM_PRICE));
		}

		// A zero price draws nothing, and the check below skips negatives, so Log10 only ever sees
		// a positive value.
		if( m_CashpointPrice != 0)
		{
			int disY = -56;
			if ( m_CashpointPrice >= 0 )
			{
				float scale = 0.8f;
				// Digit count, e.g. 350: Log10 gives 2.54, truncated to 2, plus 1 gives 3 digits.
				int iter = (int)Mathf.Log10(m_CashpointPrice) + 1;
				int textIdx = 0;
				float totalW = 0;
				float curXPos = 0;
					
				totalW += m_CashpointTextTexture.width * scale;
				// First pass only measures the row: the marker plus each digit, with digits
				// overlapping by 1px. The sum is halved so the row is centered on m_Rect.x + 25.
				// disY is negative, so the row is drawn 56px below m_Rect.y.
				for( int i=0;i<iter;++i)
				{
					textIdx = (m_CashpointPrice / (int)Mathf.Pow(10,i)) % 10;
					totalW +=  m_CashPointNumberTextures[textIdx].width * scale - 1 ;
				}
                totalW *= 0.5f;
					
				GUI.DrawTexture( new Rect(m_Rect.x + 25 - totalW + curXPos, m_Rect.y - disY, m_CashpointTextTexture.width * scale, m_CashpointTextTexture.height * scale ), m_CashpointTextTexture);
				curXPos += m_CashpointTextTexture.width * scale ;
					
				for( int i=0;i<iter;++i)
				{
					// Second pass draws the most significant digit first, e.g. for 350 it draws
					// 350/100%10=3, then 5, then 0.
					textIdx = (m_CashpointPrice / (int)Mathf.Pow(10,iter-i-1)) % 10;
					GUI.DrawTexture( new Rect( m_Rect.x + 25 - totalW + curXPos , m_Rect.y - disY, m_CashPointNumberTextures[textIdx].width * scale, m_CashPointNumberTextures[textIdx].height * scale), m_CashPointNumberTextures[textIdx]);
					curXPos += m_CashPointNumberTextures[textIdx].width * scale - 1;
				}
			}
				
		}
	}
}
