/*
 * Shows a gift popup: a subject, a description, an optional con price, an optional cash-point
 * price and an optional baby name. Awake loads both currency markers and their 0–9 digit sets, and
 * OnGUI draws from them. A price of 0 hides that price row, and m_BabyWho of -1 hides the name.
 * Both price rows use the same 19px-above-center position and the same centering on m_Rect.x + 25.
 */
using UnityEngine;

public class cUIGiftWindow : cUIOKWindow {

    public int m_ConPrice = 0;
    public int m_BabyWho;
    public int m_CashpointPrice = 0;

    public Font m_PriceFont;

    Texture2D m_ConTexture;
    Texture2D[] m_ConNumTextures;

    Texture2D m_CashpointTexture;
    Texture2D[] m_CashpointNumTextures;

    /// <summary>
    /// Textures load in Awake, which runs before Start and any OnGUI, so the arrays are filled
    /// before the first draw.
    /// </summary>
    void Awake()
    {
        m_ConTexture = cResourcesManager.getConTexture();

        m_ConNumTextures = new Texture2D[10];
        for (int i = 0; i < 10; ++i)
        {
            m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);
        }

        m_CashpointTexture = cResourcesManager.getCashPointTextTexture();
        m_CashpointNumTextures = new Texture2D[10];
        for (int i = 0; i < 10; ++i)
        {
            m_CashpointNumTextures[i] = cResourcesManager.getCashPointNumTexture(i);
        }
    }

    public string m_GiftSubject;
    public string m_GiftDescription;

        public override void OnGUI() {
        base.OnGUI();

        GUI.skin.label.font = m_PriceFont;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        // The subject sits 2px lower for the GUK language.
        if(cDeviceManager.Language == LanguageType.GUK){
		    GUI.Label( new Rect(m_Rect.x - 55, m_Rect.y - 22, 120, 30), m_GiftSubject);
        }
        else{
            GUI.Label( new Rect(m_Rect.x - 55, m_Rect.y - 24, 120, 30), m_GiftSubject);
        }

		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.Label(new Rect(m_Rect.x - 100, m_Rect.y, 200, 30), m_GiftDescription);

        // Zero skips the row and the check below skips negatives, so Log10 only sees positive
        // values.
        if (m_ConPrice != 0)
        {
            int disY = 19;
            if (m_ConPrice >= 0)
            {
                float scale = 0.8f;
                // Digit count, e.g. 1200: Log10 gives 3.08, truncated to 3, plus 1 gives 4.
                int iter = (int)Mathf.Log10(m_ConPrice) + 1;
                int textIdx = 0;
                float totalW = 0;
                float curXPos = 0;

                // Row width is the marker plus each digit less a 1px overlap, halved for
                // centering. Example at scale 0.8: a 20px marker and three 10px digits give 16 +
                // 3*(8-1) = 37, halved to 18.5, so the row starts at x+6.5.
                totalW += m_ConTexture.width * scale;
                for (int i = 0; i < iter; ++i)
                {
                    textIdx = (m_ConPrice / (int)Mathf.Pow(10, i)) % 10;
                    totalW += m_ConNumTextures[textIdx].width * scale - 1;
                }
                totalW *= 0.5f;

                GUI.DrawTexture(new Rect(m_Rect.x + 25 - totalW + curXPos, m_Rect.y - disY, m_ConTexture.width * scale, m_ConTexture.height * scale), m_ConTexture);
                curXPos += m_ConTexture.width * scale;

                for (int i = 0; i < iter; ++i)
                {
                    // Digits are taken from the most significant one down, e.g. 1200 yields 1, 2,
                    // 0, 0.
                    textIdx = (m_ConPrice / (int)Mathf.Pow(10, iter - i - 1)) % 10;
                    GUI.DrawTexture(new Rect(m_Rect.x + 25 - totalW + curXPos, m_Rect.y - disY, m_ConNumTextures[textIdx].width * scale, m_ConNumTextures[textIdx].height * scale), m_ConNumTextures[textIdx]);
                    curXPos += m_ConNumTextures[textIdx].width * scale - 1;
                }
            }
        }

        // Same two-pass measure-then-draw layout as the con price, using the cash-point marker and
        // digits.
        if(m_CashpointPrice != 0)
        {
            int disY = 19;
            if (m_CashpointPrice >= 0)
            {
                float scale = 0.8f;
                int iter = (int)Mathf.Log10(m_CashpointPrice) + 1;
                int textIdx = 0;
                float totalW = 0;
                float curXPos = 0;
                
                totalW += m_CashpointTexture.width * scale;
                for (int i = 0; i < iter; ++i)
                {
                    textIdx = (m_CashpointPrice / (int)Mathf.Pow(10, i)) % 10;
                    totalW += m_CashpointNumTextures[textIdx].width * scale - 1;
                }
                totalW *= 0.5f;
                
                GUI.DrawTexture(new Rect(m_Rect.x + 25 - totalW + curXPos, m_Rect.y - disY, m_CashpointTexture.width * scale, m_CashpointTexture.height * scale), m_CashpointTexture);
                curXPos += m_CashpointTexture.width * scale;
                
                for (int i = 0; i < iter; ++i)
                {
                    textIdx = (m_CashpointPrice / (int)Mathf.Pow(10, iter - i - 1)) % 10;
                    GUI.DrawTexture(new Rect(m_Rect.x + 25 - totalW + curXPos, m_Rect.y - disY, m_CashpointNumTextures[textIdx].width * scale, m_CashpointNumTextures[textIdx].height * scale), m_CashpointNumTextures[textIdx]);
                    curXPos += m_CashpointNumTextures[textIdx].width * scale - 1;
                }
            }

        }

        // The string id is GTI_BABY_COB plus m_BabyWho: 0 gives GTI_BABY_COB itself, and each
        // higher value gives the following enum entry.
        if (m_BabyWho != -1)
        {
            GUI.skin.label.font = m_PriceFont;
            if (cDeviceManager.Language == LanguageType.GUK)
            {
                GUI.Label(new Rect(m_Rect.x - 25, m_Rect.y - 22, 120, 30), cTextManager.instance.GetString((gameString_e.GTI_BABY_COB + m_BabyWho)));
            }
            else
            {
                GUI.Label(new Rect(m_Rect.x - 25, m_Rect.y - 24, 120, 30), cTextManager.instance.GetString((gameString_e.GTI_BABY_COB + m_BabyWho)));
            }
        }
	}
}
