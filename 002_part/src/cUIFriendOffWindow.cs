/*
 * Shows a friend card with level icon, country flag, name and a status line, plus a delete button.
 * Start derives the level from m_Info.exp and loads textures, so m_Info must be set before Start.
 * Update feeds input to the button only after the slide-in has finished. A full press closes this
 * window and opens a "DELETE_FRIEND" yes/no confirmation. FixedUpdate runs its own slide state
 * machine instead of calling base.FixedUpdate, and ticks the button as well.
 */
using UnityEngine;

public class cUIFriendOffWindow : cUIOKWindow {

    public Texture2D m_GrayVertex;
    public Texture2D m_GrayBottom;
    public Font m_FriendFont;

    public cNetworkClient.friendInfo_s m_Info;

    public Texture2D m_DeleteRivalTex;
    cCobButton m_DeleteRivalBtn;

    /// <summary>
    /// -1 means the level is not yet computed; OnGUI fills it in if it is still -1 when drawing
    /// starts.
    /// </summary>
    int m_Level = -1;
	Texture2D m_LevelTexture;

    Texture2D m_CountryTexture;
    
    public override void Start()
    {
        base.Start();

        m_DeleteRivalBtn = new cCobButton(new Rect(m_Rect.x + 45, m_Rect.y - 40, 54, 23), m_DeleteRivalTex, m_DeleteRivalTex, string.Empty);

        m_Level = cClientInfo.instance.GetLevelByExp(m_Info.exp);

        m_LevelTexture = cResourcesManager.getLevelTextures(m_Level);

        m_CountryTexture = cResourcesManager.getCountryTexture(m_Info.country);
    }

    public override void Update()
    {
        base.Update();

        if (m_Type == processType_e.pt_inEnd)
        {
            // Left edge from the center; the y value is Screen.height minus the window's bottom
            // edge, turning top-down GUI coordinates into bottom-up screen coordinates for
            // GetInputState.
            Rect rectInput = new Rect(m_Rect.x-m_Rect.width*0.5f, Screen.height - (m_Rect.y + m_Rect.height * 0.5f), m_Rect.width, m_Rect.height);

            cInputManager.InputState inputInfo = cInputManager.instance.GetInputState(rectInput);

            m_DeleteRivalBtn.process(inputInfo.Position, inputInfo.State, inputInfo.Down, inputInfo.Up);
        }
        else
        {
            // While sliding, the button gets a neutral no-touch state, so it cannot fire
            // mid-animation.
            m_DeleteRivalBtn.process(Vector2.zero, false, false, false);
        }

        // Down and Up both set marks a finished press-and-release. ResetUpDown clears them so the
        // same press does not fire again next frame.
        if (m_DeleteRivalBtn.ButtonDown && m_DeleteRivalBtn.ButtonUp)
        {
            cWindowManager.instance.DestroyCurWindow();
            // The confirmation text joins the division label, " : ", the friend's name, a newline
            // and the delete question.
            cWindowManager.instance.CreateYesOrNoWindow("DELETE_FRIEND", new Rect(240, 160, 310, 150),cTextManager.instance.GetString(gameString_e.GTI_FRIEND_DIVISION) + " : " + m_Info.name + "\n" + cTextManager.instance.GetString(gameString_e.GTI_DELETE_FRIEND_QUESTION));
            
            m_DeleteRivalBtn.ResetUpDown();
        }
    }

    public override void FixedUpdate()
    {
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
                // Once the slide-out has ended, the whole GameObject is removed at once.
                DestroyImmediate(this.gameObject);
                break;
        }

        ButtonFixedProcess();

        m_DeleteRivalBtn.fixedProcess();
    }

    public override void processIn()
    {
        base.processIn();

        // The button is re-placed at the same +45/-40 offset used in Start, so it follows m_Rect
        // while the window moves.
        m_DeleteRivalBtn.SetPosition(new Vector2(m_Rect.x + 45, m_Rect.y - 40));
    }

    public override void processOut()
    {
        base.processOut();

        m_DeleteRivalBtn.SetPosition(new Vector2(m_Rect.x + 45, m_Rect.y - 40));
    }

	public override void OnGUI() {
        if (m_Level == -1)
        {
            m_Level = cClientInfo.instance.GetLevelByExp(m_Info.exp);
        }

		base.OnGUI();

        // The plate is built from one corner texture mirrored with negative widths and heights,
        // plus a strip flipped vertically. Together they form a 200x40 box spanning x-100..x+100
        // and y-30..y+10.
        GUI.DrawTexture(new Rect(m_Rect.x - 100, m_Rect.y - 10, 20, 20), m_GrayVertex);
        GUI.DrawTexture(new Rect(m_Rect.x - 100, m_Rect.y - 10,  20,-20), m_GrayVertex);

        GUI.DrawTexture(new Rect(m_Rect.x - 80, m_Rect.y - 10, 160,-20), m_GrayBottom);
        GUI.DrawTexture(new Rect(m_Rect.x - 80, m_Rect.y - 10, 160, 20), m_GrayBottom);

		GUI.DrawTexture(new Rect(m_Rect.x + 100, m_Rect.y - 10, -20,-20), m_GrayVertex);
	    GUI.DrawTexture(new Rect(m_Rect.x + 100, m_Rect.y - 10, -20, 20), m_GrayVertex);

        GUI.DrawTexture(new Rect(m_Rect.x - 90, m_Rect.y - 20, 18, 18), m_LevelTexture);

        GUI.DrawTexture(new Rect(m_Rect.x + 65, m_Rect.y - 18, 24, 16), m_CountryTexture);

        GUI.skin.label.font = m_FriendFont;
        GUI.skin.label.alignment = TextAnchor.UpperLeft;
        GUI.Label(new Rect(m_Rect.x - 70, m_Rect.y - 20, 160 , 30),m_Info.name);

        string messageString;
        // Status 0 selects the playing-baby text; any other value selects the playing-game text.
        if (m_Info.status == 0)
        {
            messageString = cTextManager.instance.GetString(gameString_e.GTI_FRIEND_PLAYING_BABY);
        }
        else
        {
            messageString = cTextManager.instance.GetString(gameString_e.GTI_FRIEND_PLAYING_GAME);
        }

        GUI.skin.label.alignment = TextAnchor.UpperCenter;

		GUI.skin.label.font = m_CommonFont;
        GUI.Label(new Rect(m_Rect.x - m_Rect.width * 0.5f, m_Rect.y + 15, m_Rect.width,30), messageString);

        m_DeleteRivalBtn.Draw();
	}
}
