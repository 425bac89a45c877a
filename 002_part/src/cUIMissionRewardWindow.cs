/*
 * Shows the reward for one mission on top of the OK dialog from cUIOKWindow: a title string chosen
 * from the mission id, a line describing the reward kind, and the reward itself as a skill icon
 * and name, a row of digit images, or a score label. Start caches textures for m_MissionId,
 * FixedUpdate blinks a completed stamp between two textures, and OnGUI reads the mission's Reward
 * from cMissionManager twice, once for the description and once for the value, with the same
 * branch order both times. m_MissionId must be set before Start and be a valid index into
 * cMissionManager.instance.m_Mission.
 */
using UnityEngine;

internal class cUIMissionRewardWindow : cUIOKWindow
{
	/// <summary>
	/// Ids into gameString_e passed to cTextManager; the three *_TITLE values are bases that OnGUI
	/// offsets by the mission id.
	/// </summary>
	const int			MISSION_TITLE = 68;
	const int			DASH_TITLE = 177;
	const int			SPEED_TITLE = 295;
	const int			SKILL_NAME_DASH = 59;
	const int			SKILL_NAME_DASH_ATTACK = 60;
	const int			DASH = 61;
	const int			DASH_ATTACK = 62;
	const int			CON = 63;
	const int			SKILL_NAME_TAUNT = 122;
	const int			TAUNT = 123;
	const int			AWARD_SCORE = 277;
	const int			AWARD_SCORE_PER = 278;
	const int			AWARD_SCORE_VALUE = 279;
	const int			AWARD_SCORE_PER_VALUE = 280;

	public int			m_MissionId;

	public Font			m_RewardFont;
	public Font			m_DescriptionFont;

	public Texture2D		m_LineTexture;
	public Texture2D		m_CompletedTexture1;
	public Texture2D		m_CompletedTexture2;

	/// <summary>
	/// Stamp texture currently shown; FixedUpdate alternates it between m_CompletedTexture1 and
	/// m_CompletedTexture2.
	/// </summary>
	Texture2D			m_CompletedTexture;
	/// <summary>
	/// Counts fixed steps within one blink cycle and goes back to 0 on the ninth.
	/// </summary>
	int					m_FrameCnt;

	Texture2D			m_MissionSubjectTexture;
	Texture2D			m_MissionBonusGiftTexture;

	public override void Start()
	{
		base.Start();
		// Starts on the first stamp frame so OnGUI has a texture before the first FixedUpdate.
		m_CompletedTexture = m_CompletedTexture1;
		m_MissionSubjectTexture = cResourcesManager.getMissionSubjectTexture(m_MissionId);
		m_MissionBonusGiftTexture = cResourcesManager.getMissionBonusGiftTexture();
	}

	public override void FixedUpdate()
	{
		base.FixedUpdate();

		// Counts 1 to 4 keep the first texture, 5 to 8 show the second, and 9 switches back and
		// resets to 0, so the first frame lasts five steps (9, 1, 2, 3, 4) and the second four.
		m_FrameCnt ++;
		if(8 < m_FrameCnt)
		{
			m_CompletedTexture = m_CompletedTexture1;
			m_FrameCnt = 0;
		}
		else if(4 < m_FrameCnt)
		{
			m_CompletedTexture = m_CompletedTexture2;
		}
	}

	public override void OnGUI()
	{
		base.OnGUI();
		// The stamp is drawn near the window's upper edge only for missions in the client's
		// cleared set.
		if(cClientInfo.instance.ClearMission.Contains(m_MissionId))
		{
			GUI.DrawTexture(new Rect(m_Rect.x + m_Rect.width * 0.5f - 60, m_Rect.y - m_Rect.height * 0.5f - 20, 87, 67), m_CompletedTexture);
		}
		// Skipped when the resource lookup gave no texture for this mission.
		if(null != m_MissionSubjectTexture)
		{
			GUI.DrawTexture(new Rect(m_Rect.x - 76, m_Rect.y - 100, 152, 37), m_MissionSubjectTexture);
		}

		// These settings change the shared GUI.skin, so they stay in effect for later labels until
		// changed again; 0x64/255 gives a mid grey.
		GUI.skin.label.font = m_DescriptionFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		GUI.skin.label.normal.textColor = new Color(0x64 / 255f, 0x64 / 255f, 0x64 / 255f);

		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		// Mission ids fall into three ranges, each with its own base string: id 70 gives
		// SPEED_TITLE + 4 = 299, id 45 gives DASH_TITLE + 5 = 182, and id 10 gives MISSION_TITLE +
		// 10 = 78.
		if(66 <= m_MissionId)
		{
			GUI.Label(new Rect(m_Rect.x - 90, m_Rect.y - 65, 180, 35), cTextManager.instance.GetString((gameString_e)(SPEED_TITLE + (m_MissionId - 66))));
		}
		else if(40 <= m_MissionId)
		{
			GUI.Label(new Rect(m_Rect.x - 90, m_Rect.y - 65, 180, 35), cTextManager.instance.GetString((gameString_e)(DASH_TITLE + (m_MissionId - 40))));
		}
		else
		{
			GUI.Label(new Rect(m_Rect.x - 90, m_Rect.y - 65, 180, 35), cTextManager.instance.GetString((gameString_e)(MISSION_TITLE + m_MissionId)));
		}
		GUI.DrawTexture(new Rect(m_Rect.x - 115, m_Rect.y - 30, 230, 2), m_LineTexture);

		GUI.skin.label.alignment = TextAnchor.UpperCenter;
		string	str;
		// Reward encodes its kind by value: -1, -2 and -3 are skills, a positive value is an
		// amount shown as digits, below -20000 is one score award and the remaining values
		// another; the value branches further down test in the same order, so both chains must
		// change together.
		if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -1)
		{
			str = cTextManager.instance.GetString((gameString_e)DASH);
		}
		else if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -2)
		{
			str = cTextManager.instance.GetString((gameString_e)DASH_ATTACK);
		}
		else if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -3)
		{
			str = cTextManager.instance.GetString((gameString_e)TAUNT);
		}
		else if(0 < cMissionManager.instance.m_Mission[m_MissionId].Reward)
		{
			str = cTextManager.instance.GetString((gameString_e)CON);
		}
		else if(-20000 > cMissionManager.instance.m_Mission[m_MissionId].Reward)
		{
			str = cTextManager.instance.GetString((gameString_e)AWARD_SCORE_PER);
		}
		else
		{
			str = cTextManager.instance.GetString((gameString_e)AWARD_SCORE);
		}

		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.normal.textColor = Color.black;
		GUI.skin.label.font = m_CommonFont;
		// Full window width centred on m_Rect.x, in m_CommonFont and black.
		GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y - 25, m_Rect.width, 60), str);

		GUI.DrawTexture(new Rect(m_Rect.x - 36, m_Rect.y + 45, 72, 13), m_MissionBonusGiftTexture);

		Texture2D	texture;
		float iconOffsetX = 0f;

		GUI.skin.label.font = m_RewardFont;
		GUI.skin.label.alignment = TextAnchor.UpperCenter;

		// Each skill branch draws a 26-pixel icon left of centre by its own offset, with the skill
		// name label beside it.
		if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -1)
		{
			texture = cResourcesManager.getMissionDashTexture();
			str = cTextManager.instance.GetString((gameString_e)SKILL_NAME_DASH);
			iconOffsetX = 35;
			GUI.DrawTexture(new Rect(m_Rect.x - iconOffsetX, m_Rect.y + 65, 26, 26), texture);
			GUI.Label(new Rect(m_Rect.x - 120 + 15, m_Rect.y + 68, 240, 30), str);
		}
		else if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -2)
		{
			texture = cResourcesManager.getMissionDashAttackTexture();
			str = cTextManager.instance.GetString((gameString_e)SKILL_NAME_DASH_ATTACK);
			iconOffsetX = 55;
			GUI.DrawTexture(new Rect(m_Rect.x - iconOffsetX, m_Rect.y + 65, 26, 26), texture);
			GUI.Label(new Rect(m_Rect.x - 120 + 15, m_Rect.y + 68, 240, 30), str);
		}
		else if(cMissionManager.instance.m_Mission[m_MissionId].Reward == -3)
		{
			texture = cResourcesManager.getMissionTauntTexture();
			str = cTextManager.instance.GetString((gameString_e)SKILL_NAME_TAUNT);
			iconOffsetX = 40;
			GUI.DrawTexture(new Rect(m_Rect.x - iconOffsetX, m_Rect.y + 65, 26, 26), texture);
			GUI.Label(new Rect(m_Rect.x - 120 + 15, m_Rect.y + 68, 240, 30), str);
		}
		else if(0 < cMissionManager.instance.m_Mission[m_MissionId].Reward)
		{
			// Digit count from log10: Reward 250 gives about 2.4, truncated to 2, plus 1 = 3
			// digits; Reward is positive here, so log10 is defined.
			int	numbers = (int) Mathf.Log10(cMissionManager.instance.m_Mission[m_MissionId].Reward) + 1;

			int	digit = 0;

			float	width = 0;
			float	drawnWidth = 0;

			// Total width is the con image plus one pixel plus each digit image less two pixels,
			// since digits overlap by two when drawn; halving it centres the row on m_Rect.x.
			width += cResourcesManager.getConTexture().width + 1;	// con
			for(int i = 0; i < numbers; i ++)						// reward
			{
				// Digits are read least significant first here only to sum their widths, where
				// order does not matter.
				digit = cMissionManager.instance.m_Mission[m_MissionId].Reward / (int) Mathf.Pow(10, i) % 10;
				width += cResourcesManager.getConNumTextures(digit).width - 2;
			}
			width *= 0.5f;

			GUI.DrawTexture(new Rect( m_Rect.x - width + drawnWidth,
									m_Rect.y + 68,
									cResourcesManager.getConTexture().width,
									cResourcesManager.getConTexture().height), cResourcesManager.getConTexture());
			drawnWidth += cResourcesManager.getConTexture().width;

			// Drawn most significant first: for 250, i = 0 gives 250 / 100 % 10 = 2, then 5, then
			// 0, each placed drawnWidth past the row's left edge.
			for(int i = 0; i < numbers; i ++)
			{
				digit = cMissionManager.instance.m_Mission[m_MissionId].Reward / (int) Mathf.Pow(10, numbers - i - 1) % 10;

				GUI.DrawTexture( new Rect(	m_Rect.x - width + drawnWidth,
											m_Rect.y + 68,
											cResourcesManager.getConNumTextures(digit).width,
											cResourcesManager.getConNumTextures(digit).height), cResourcesManager.getConNumTextures(digit) );
				drawnWidth += cResourcesManager.getConNumTextures(digit).width - 2;
			}
		}
		else if(-20000 > cMissionManager.instance.m_Mission[m_MissionId].Reward)
		{
			// The amount is recovered as -(Reward + 20000), so Reward -20050 shows the string
			// followed by " +50".
			str = cTextManager.instance.GetString((gameString_e)AWARD_SCORE_PER_VALUE) +
								" +" + ((cMissionManager.instance.m_Mission[m_MissionId].Reward + 20000) * -1).ToString();
			GUI.Label(new Rect(m_Rect.x - 120, m_Rect.y + 68, 240, 30), str);
		}
		else
		{
			// Remaining values use an offset of 10000: Reward -10030 shows the string followed by
			// " +30".
			str = cTextManager.instance.GetString((gameString_e)AWARD_SCORE_VALUE) +
								" +" + ((cMissionManager.instance.m_Mission[m_MissionId].Reward + 10000) * -1).ToString();
			GUI.Label(new Rect(m_Rect.x - 120, m_Rect.y + 68, 240, 30), str);
		}
	}
}
