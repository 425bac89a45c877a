/*
 * Shows a friend-request card on the yes/no window, with the same plate, level icon, flag, name
 * and delete flow as the offline card. Everything is drawn 25px higher, and the request message
 * takes the place of the status line. Start needs m_Info set first to derive level, level texture
 * and flag. The delete button takes input only after the slide-in ends. A full press swaps this
 * window for a "DELETE_FRIEND" confirmation.
 */
using UnityEngine;

public class cUIFriendOnWindow : cUIYesOrNoWindow {

    public Texture2D m_GrayVertex;
    public Texture2D m_GrayBottom;
    public Font m_FriendFont;

    public cNetworkClient.friendInfo_s m_Info;

    public Texture2D m_DeleteRivalTex;
    cCobButton m_DeleteRivalBtn;

    /// <summary>
    /// -1 means not yet computed; OnGUI computes it if it is still -1.
    /// </summary>
    int m_Level = -1;
	Texture2D m_LevelTexture;

    Texture2D m_CountryTexture;
    
    public override void Start()
    {
        base.Start();

        // Start places the button at +60, but processIn/processOut move it to +45, so after the
        // first slide tick it sits 15px further left.
        m_DeleteRivalBtn = new cCobButton(new Rect(m_Rect.x + 60, m_Rect.y - 65, 54, 23), m_DeleteRivalTex, m_DeleteRivalTex, string.Empty);

        m_Level = cClientInfo.instance.GetLevelByExp(m_Info.exp);

        m_LevelTexture = cResourcesManager.getLevelTextures(m_Level);

        m_CountryTexture = cResourcesManager.getCountryTexture(m_Info.country);
    }

    public override void Update()
    {
        base.Update();

        if (m_Type == processType_e.pt_inEnd)
        {
            // The rect spans the window with y flipped from GUI (top-down) to screen (bottom-up)
            // coordinates, as GetInputState is given.
            Rect rectInput = new Rect(m_Rect.x-m_Rect.width*0.5f, Screen.height - (m_Rect.y + m_Rect.height * 0.5f), m_Rect.width, m_Rect.height);

            cInputManager.InputState inputInfo = cInputManager.instance.GetInputState(rectInput);

            m_DeleteRivalBtn.process(inputInfo.Position, inputInfo.State, inputInfo.Down, inputInfo.Up);
        }
        else
        {
            // Outside pt_inEnd the button sees no touch, so presses during the slide are ignored.
            m_DeleteRivalBtn.process(Vector2.zero, false, false, false);
        }

        // Both flags set means a completed tap. The reset below stops the confirmation window from
        // being created again on the next frame.
        if (m_DeleteRivalBtn.ButtonDown && m_DeleteRivalBtn.ButtonUp)
        {
            cWindowManager.instance.DestroyCurWindow();
            cWindowManager.instance.CreateYesOrNoWindow("DELETE_FRIEND", new Rect(240, 160, 310, 150),cTextManager.instance.GetString(gameString_e.GTI_FRIEND_DIVISION) + " : " + m_Info.name + "\n" + cTextManager.instance.GetString(gameString_e.GTI_DELETE_FRIEND_QUESTION));
            
            m_DeleteRivalBtn.ResetUpDown();
        }
    }

    public override void FixedUpdate()
    {
        // base.FixedUpdate is not called; this switch drives the slide and removes the GameObject
        // once pt_outEnd is reached.
        switch (m_Type)
        {
            case processType_e.pt_in:
                processIn();
                break;
            case processType_e.pt_inEnd:
                break;
            case processType_e.pt_out:
                processOut();
                break;
            case processType_e.pt_outEnd:
                DestroyImmediate(this.gameObject);
                break;
        }

        ButtonFixedProcess();

        m_DeleteRivalBtn.fixedProcess();
    }

    public override void processIn()
    {
        base.processIn();

        m_DeleteRivalBtn.SetPosition(new Vector2(m_Rect.x + 45, m_Rect.y - 65));
    }

    public override void processOut()
    {
        base.processOut();

        m_DeleteRivalBtn.SetPosition(new Vector2(m_Rect.x + 45, m_Rect.y - 65));
    }

	public override void OnGUI() {
        if (m_Level == -1)
        {
            m_Level = cClientInfo.instance.GetLevelByExp(m_Info.exp);
        }

		base.OnGUI();
		
        // Mirrored corner pieces and a flipped strip make a 200x40 plate spanning y-55..y-15, 25px
        // above the offline card's plate.
        GUI.DrawTexture(new Rect(m_Rect.x - 100, m_Rect.y - 35, 20, 20), m_GrayVertex);
        GUI.DrawTexture(new Rect(m_Rect.x - 100, m_Rect.y - 35,  20,-20), m_GrayVertex);

        GUI.DrawTexture(new Rect(m_Rect.x - 80, m_Rect.y - 35, 160,-20), m_GrayBottom);
        GUI.DrawTexture(new Rect(m_Rect.x - 80, m_Rect.y - 35, 160, 20), m_GrayBottom);

		GUI.DrawTexture(new Rect(m_Rect.x +100, m_Rect.y - 35, -20,-20), m_GrayVertex);
	    GUI.DrawTexture(new Rect(m_Rect.x +100, m_Rect.y - 35, -20, 20), m_GrayVertex);

        GUI.DrawTexture(new Rect(m_Rect.x - 90, m_Rect.y - 45, 18, 18), m_LevelTexture);

        GUI.DrawTexture(new Rect(m_Rect.x + 65, m_Rect.y - 43, 24, 16), m_CountryTexture);

        GUI.skin.label.font = m_FriendFont;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.Label(new Rect(m_Rect.x - 70, m_Rect.y - 45, 160 , 30),m_Info.name);

        // The delete button is drawn before the font and alignment switch, so only the message
        // below uses the common font.
        GUI.skin.label.alignment = TextAnchor.UpperCenter;
        m_DeleteRivalBtn.Draw();
		GUI.skin.label.font = m_CommonFont;
        GUI.Label(new Rect(m_Rect.x-m_Rect.width*0.5f,m_Rect.y+ 5, m_Rect.width, 60), cTextManager.instance.GetString(gameString_e.GTI_NEW_FRIEND_REQUEST));
	}
}
