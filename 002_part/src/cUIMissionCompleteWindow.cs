/*
 * Shows the mission-complete panel: the mission's title image and stage name, a blinking complete
 * banner, and the reward decoded from the mission's Reward value. Start loads the textures once.
 * FixedUpdate toggles the banner. OnGUI reads cMissionManager's entry for m_MissionId on every
 * pass to pick how the reward appears: a skill icon with text, a row of digit images, a cash
 * amount or a point amount.
 */
using UnityEngine;

class cUIMissionCompleteWindow : cUIOKWindow
{
	public Font					m_DescriptionFont;
	public Font					m_RewardFont;
    public  int                 m_MissionId;
    public Texture2D            m_LineTexture;

    /// <summary>
    /// Counts fixed steps toward the next banner toggle.
    /// </summary>
    private int                 m_FrameCnt;
    private bool                m_ShowComplete  =   true;


    private Texture2D           m_MissionSubject;
    private Texture2D           m_CompleteTexture;
    private Texture2D           m_BonusGiftTexture;   
    private Texture2D           m_ConTexture;
    /// <summary>
    /// Digit images 0 to 9, indexed by digit value when a numeric reward is drawn.
    /// </summary>
    private Texture2D[]         m_ConNumTextures;
    private Texture2D           m_RewardTexture;


    public  override    void    Start()
    {
        base.Start();

        m_MissionSubject    =   cResourcesManager.getMissionSubjectTexture(m_MissionId);
        m_CompleteTexture   =   cResourcesManager.getMissionCompletedTexture();
        m_BonusGiftTexture  =   cResourcesManager.getMissionBonusGiftTexture();
        
        m_ConTexture        =   cResourcesManager.getConTexture();
        m_ConNumTextures    =   new Texture2D[10];

        for (int i = 0; i < 10; ++i) m_ConNumTextures[i] = cResourcesManager.getConNumTextures(i);


        // Only the three skill reward types get an icon. For any other reward m_RewardTexture
        // stays null, and OnGUI never draws it.
        if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_DASH)
        {
            m_RewardTexture =   cResourcesManager.getMissionDashTexture();
        }

        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_HAVE_COUNTER)
        {
            m_RewardTexture =   cResourcesManager.getMissionDashAttackTexture();
        }

        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_TAUNT)
        {
            m_RewardTexture =   cResourcesManager.getMissionTauntTexture();
        }
    }

    public  override    void    FixedUpdate()
    {
        base.FixedUpdate();

        ++m_FrameCnt;

        // The count must exceed 20, so the banner flips every 21 fixed steps: it is shown for 21
        // steps, then hidden for 21.
        if (m_FrameCnt > 20)
        {
            m_ShowComplete  =   !m_ShowComplete;
            m_FrameCnt  =   0;
        }
    }

    public  override    void    OnGUI()
    {
        base.OnGUI();

        if (null != m_MissionSubject)
        {
            GUI.DrawTexture(new Rect(m_Rect.x - 76.0f, m_Rect.y - 100.0f, 152.0f, 37.0f), m_MissionSubject);
        }

        // These label settings stay on the shared skin for the rest of this GUI pass.
        GUI.skin.label.font     =   m_DescriptionFont;
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        GUI.skin.label.normal.textColor = new Color(100.0f / 255.0f, 100f / 255.0f, 100.0f / 255.0f);

        GUI.skin.label.alignment = TextAnchor.MiddleCenter;
        // Mission ids map onto three runs of string ids. For example, id 70 gives s_ex0 + 4, id 45
        // gives s_stage10 + 5 and id 3 gives s_stage1 + 3.
        if(m_MissionId >= 66)
            GUI.Label(new Rect(m_Rect.x - 90.0f, m_Rect.y - 65.0f, 180.0f, 35.0f), cTextManager.instance.GetString(gameString_e.s_ex0 + (m_MissionId - 66)));  
        else if(m_MissionId >= 40)
            GUI.Label(new Rect(m_Rect.x - 90.0f, m_Rect.y - 65.0f, 180.0f, 35.0f), cTextManager.instance.GetString(gameString_e.s_stage10 + (m_MissionId - 40)));
        else
            GUI.Label(new Rect(m_Rect.x - 90.0f, m_Rect.y - 65.0f, 180.0f, 35.0f), cTextManager.instance.GetString(gameString_e.s_stage1 + m_MissionId));        
        
        GUI.DrawTexture(new Rect(m_Rect.x - 115.0f, m_Rect.y - 30.0f, 230.0f, 2.0f), m_LineTexture);        

        GUI.skin.label.alignment        =   TextAnchor.UpperCenter;

        string  RewardText;
        // The skill reward types are checked before the sign tests, so a value matching one of
        // them never reaches the numeric cases below.
        if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_DASH) 
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_reward_dash);
        }

        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_HAVE_COUNTER)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_reward_dashAttack);
        }
        
        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_TAUNT)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_reward_taunt);
        }
        
        else if (0 < cMissionManager.instance.m_Mission[m_MissionId].Reward)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_inGameReward);
        }
        else if(-20000 > cMissionManager.instance.m_Mission[m_MissionId].Reward)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_reimbursement);
        }
        else
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_grade);
        }



        GUI.skin.label.alignment    =   TextAnchor.MiddleCenter;
        // Black text applies to the reward labels drawn below.
        GUI.skin.label.normal.textColor = new Color(0.0f, 0.0f,0.0f);

        if (true == m_ShowComplete)
        {
            GUI.DrawTexture(new Rect(m_Rect.x - 99.0f, m_Rect.y - 5.0f, 197.0f, 25.0f), m_CompleteTexture);
        }

        GUI.DrawTexture(new Rect(m_Rect.x - 36.0f, m_Rect.y + 45.0f, 72.0f, 13.0f), m_BonusGiftTexture);


        // Offset is the per-skill distance of the icon left of center. Each skill label is
        // centered 15 px right of the window point.
        float   Offset  =   0.0f;
        
        GUI.skin.label.font =   m_RewardFont;
        GUI.skin.label.alignment    =   TextAnchor.UpperCenter;

        if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_DASH)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_moveDashing);
            Offset          =       35.0f;
            

            GUI.DrawTexture(new Rect(m_Rect.x - Offset, m_Rect.y + 65.0f, 26.0f, 26.0f), m_RewardTexture);
            GUI.Label(new Rect(m_Rect.x - 120.0f + 15.0f, m_Rect.y + 68.0f, 240.0f, 30.0f), RewardText);
        }

        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_HAVE_COUNTER)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_counterAttack);
            Offset          =       55.0f;

            GUI.DrawTexture(new Rect(m_Rect.x - Offset, m_Rect.y + 65.0f, 26.0f, 26.0f), m_RewardTexture);
            GUI.Label(new Rect(m_Rect.x - 120.0f + 15.0f, m_Rect.y + 68.0f, 240.0f, 30.0f), RewardText);
        }
        
        else if (cMissionManager.instance.m_Mission[m_MissionId].Reward == (int)eMissionRewardType.MRT_CAN_TAUNT)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_taunt);
            Offset          =       40.0f;

            GUI.DrawTexture(new Rect(m_Rect.x - Offset, m_Rect.y + 65.0f, 26.0f, 26.0f), m_RewardTexture);
            GUI.Label(new Rect(m_Rect.x - 120.0f + 15.0f, m_Rect.y + 68.0f, 240.0f, 30.0f), RewardText);        
        }

        else if (0 < cMissionManager.instance.m_Mission[m_MissionId].Reward)
        {
            // Digit count of a positive reward: 345 gives floor(2.54) + 1 = 3.
            int     NumOfNum    =   (int)Mathf.Log10(cMissionManager.instance.m_Mission[m_MissionId].Reward) + 1;
            int     Num         =   0;
            float   HalfWidth   =   0.0f;

            // Sums the currency icon plus 1 px, then per digit a digit width less 2 px. Each pass
            // adds the width of the texture Num holds before the pass updates it, starting with
            // digit 0's texture. The total is then halved.
            HalfWidth       +=      m_ConTexture.width + 1.0f;

            for (int i = 0; i < NumOfNum; ++i)
            {
                HalfWidth       +=  m_ConNumTextures[Num].width - 2.0f;
                Num             =   cMissionManager.instance.m_Mission[m_MissionId].Reward / (int)(Mathf.Pow(10.0f, i)) % 10;
            }
            HalfWidth       *=      0.5f;

            // The row starts HalfWidth left of center. Offset is still 0 here, because only the
            // skill branches set it.
            GUI.DrawTexture(new Rect(m_Rect.x - HalfWidth + Offset, m_Rect.y + 68.0f, m_ConTexture.width, m_ConTexture.height), m_ConTexture);

            Offset          +=      m_ConTexture.width;

            // Digits are drawn most significant first. For 345, i = 0, 1, 2 picks 345/100%10 = 3,
            // 345/10%10 = 4 and 345/1%10 = 5. Each digit advances the pen by its width less 2 px,
            // so neighbouring digits overlap slightly.
            for (int i = 0; i < NumOfNum; ++i)
            {
                Num         =   cMissionManager.instance.m_Mission[m_MissionId].Reward / (int)(Mathf.Pow(10.0f, NumOfNum - i - 1)) % 10;
                GUI.DrawTexture(new Rect(m_Rect.x - HalfWidth + Offset, m_Rect.y + 68.0f, m_ConNumTextures[Num].width, m_ConNumTextures[Num].height), m_ConNumTextures[Num]);
                Offset      +=  m_ConNumTextures[Num].width - 2.0f;
            }
        }
        else if (-20000 > cMissionManager.instance.m_Mission[m_MissionId].Reward)
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_cash) + " +";
            // Rewards below -20000 encode cash as -(Reward + 20000), so -20150 shows 150.
            RewardText      +=      ((cMissionManager.instance.m_Mission[m_MissionId].Reward + 20000) *-1).ToString();
            GUI.Label(new Rect(m_Rect.x - 120.0f, m_Rect.y + 68.0f, 240.0f, 30.0f), RewardText);
        }
        else
        {
            RewardText      =       cTextManager.instance.GetString(gameString_e.s_point) + " +";
            // The remaining values from -20000 to 0 encode points as -(Reward + 10000), so -10300
            // shows 300.
            RewardText      +=      ((cMissionManager.instance.m_Mission[m_MissionId].Reward + 10000) * -1).ToString();
            GUI.Label(new Rect(m_Rect.x - 120.0f, m_Rect.y + 68.0f, 240.0f, 30.0f), RewardText);
        }
    }
}
