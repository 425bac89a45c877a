/*
 * Shows the selected baby's name and its power and speed, each as a filled bar with the number
 * centred on it. SetInfo, which runs from Start and can be called again, adds the base stats, the
 * equipped package and each equipped part into m_Power and m_Speed. OnGUI works out the position
 * from the transform again on every repaint and draws the bars and digits.
 */
using UnityEngine;
using System.Collections.Generic;

public class cClientInfoUI : MonoBehaviour
{
	public GUIText m_ItemName;
	int m_Power;
	int m_Speed;
	
	public Texture2D[] m_WhiteText;
	public Texture2D m_StatBGTex;
	public Texture2D m_PowerBGTex;
	public Texture2D m_SpeedBGTex;
	
	/// <summary>
	/// The bar ratio is the stat divided by these values.
	/// </summary>
	int m_MaxPower = 100;
	int m_MaxSpeed = 100;
	
	Vector2 m_InitPos;
	GUITexture m_BG;
	Transform m_Transform;
	// Use this for initialization
	void Start()
	{
		m_BG = GetComponent<GUITexture>();
		m_ItemName.material.color = Color.black;
		
        m_Transform = GetComponent<Transform>();
				
        float x = m_Transform.position.x;
        float y = m_Transform.position.y;
		
		// Turns the transform position plus the texture inset into GUI pixels, with y flipped.
		m_InitPos = new Vector2(Screen.width * x + m_BG.pixelInset.x,
							Screen.height * (1.0f - y) - m_BG.pixelInset.y);

		if (cDeviceManager.Language == LanguageType.GUK)
		{
			// For this language the item name is moved down by 2 px.
			m_ItemName.pixelOffset -= new Vector2(0, 2);
		}

		SetInfo();
	}
	
	void OnGUI()
	{
		if (Event.current.type != EventType.repaint)
			return;
		
        float x = m_Transform.position.x;
        float y = m_Transform.position.y;
		
		m_InitPos = new Vector2(Screen.width * x + m_BG.pixelInset.x,
							Screen.height * (1.0f - y) - m_BG.pixelInset.y);
		
		// Example: power 45 gives a ratio of 0.45 and a bar 50.4 px wide. The source rectangle is
		// also 0.45 wide, so the texture is cropped rather than squeezed.
		float powerRatio = (float)m_Power / m_MaxPower;
		float speedRatio = (float) m_Speed / m_MaxSpeed;
		
		// 스텟 창
		Graphics.DrawTexture(new Rect(m_InitPos.x + 50, m_InitPos.y - 45, 112, 14), m_StatBGTex);
		Graphics.DrawTexture(new Rect(m_InitPos.x + 50, m_InitPos.y - 25, 112, 14), m_StatBGTex);
		
		Graphics.DrawTexture(new Rect(m_InitPos.x + 50, m_InitPos.y - 45, 
			112 * powerRatio , 14),
			m_PowerBGTex, 
			new Rect(0, 0, powerRatio, 1), 0, 0, 0, 0);
		
		Graphics.DrawTexture(new Rect(m_InitPos.x + 50, m_InitPos.y - 25, 
			112 * speedRatio, 14),
			m_SpeedBGTex, 
			new Rect(0, 0, speedRatio, 1), 0, 0, 0, 0);
		
		int cipher, num;
		// Splits the value into hundreds, tens and ones. Leading zeros are skipped: tens are drawn
		// when they or the hundreds are non-zero, so 105 shows three digits and 7 shows one.
		cipher = m_Power / 100 % 10;
		num = m_Power / 10 % 10;
		int num2 = m_Power % 10;
		
		float drawSum = 0;
		float sz = 0;
		if (cipher != 0)
			drawSum += m_WhiteText[cipher].width;
		
		if (num != 0 || cipher != 0)
			drawSum += m_WhiteText[num].width;

		drawSum += m_WhiteText[num2].width;
		
		// Half the total digit width is subtracted from x+106, which puts the number in the middle
		// of the 112 px bar that starts at x+50.
		drawSum *= 0.5f;
		if (cipher != 0)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum, m_InitPos.y - 44,
				m_WhiteText[cipher].width, m_WhiteText[cipher].height),
				m_WhiteText[cipher]);
			sz += m_WhiteText[cipher].width;
		}
		
		if (num != 0 || cipher != 0)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum + sz, m_InitPos.y - 44,
				m_WhiteText[num].width, m_WhiteText[num].height),
				m_WhiteText[num]);
			sz += m_WhiteText[num].width;
		}
		
		Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum + sz, m_InitPos.y - 44,
			m_WhiteText[num2].width, m_WhiteText[num2].height),
			m_WhiteText[num2]);
		
		
		// Speed uses the same digit layout as power, 20 px lower.
		cipher = m_Speed / 100 % 10;
		num = m_Speed / 10 % 10;
		num2 = m_Speed % 10;
		
		drawSum = 0;
		sz = 0;
		if (cipher != 0)
			drawSum += m_WhiteText[cipher].width;
		
		if (num != 0 || cipher != 0)
			drawSum += m_WhiteText[num].width;
		
		drawSum += m_WhiteText[num2].width;
		
		drawSum *= 0.5f;
		if (cipher != 0)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum, m_InitPos.y - 24,
				m_WhiteText[cipher].width, m_WhiteText[cipher].height),
				m_WhiteText[cipher]);
			sz += m_WhiteText[cipher].width;
		}
		
		if (num != 0 || cipher != 0)
		{
			Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum + sz, m_InitPos.y - 24,
				m_WhiteText[num].width, m_WhiteText[num].height),
				m_WhiteText[num]);
			sz += m_WhiteText[num].width;
		}
		
		Graphics.DrawTexture(new Rect(m_InitPos.x + 106 - drawSum + sz, m_InitPos.y - 24,
			m_WhiteText[num2].width, m_WhiteText[num2].height),
			m_WhiteText[num2]);
	}
	
	public void SetInfo()
	{
		// BabyWho values 0 to 5 pick a name; any other value leaves the text as it was.
		switch (cClientInfo.instance.BabyWho)
		{
		case 0: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY1); break;
		case 1: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY2); break;
		case 2: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY3); break;
		case 3: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY4); break;
		case 4: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY5); break;
		case 5: m_ItemName.text = cTextManager.instance.GetString(gameString_e.ARCADE_SHOP_BABY6); break;
		}
		
		// Part ids equipped on the current baby.
		List<int> list = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];

		int power = cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
		int speed = cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
		
		cShopItem.pkgInfo_s pkg = cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho]);
		// An id of -1 means no package is equipped, and it adds nothing.
		if (pkg.id != -1)
		{
			power += pkg.power;
			speed += pkg.speed;
		}
		
		for (int i = 0; i < list.Count; ++i)
		{
			// Every equipped part adds its power and speed to the totals.
			cPartsInfo pInfo = cShopItem.instance.GetPartsInfo(cClientInfo.instance.BabyWho, list[i]);
			power += pInfo.power;
			speed += pInfo.speed;
		}

		m_Power = power;
		m_Speed = speed;
	}
}
