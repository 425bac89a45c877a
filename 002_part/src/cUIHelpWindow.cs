/*
 * Shows paged help on top of the OK window. AddHelp appends pages. OnGUI draws the current page's
 * title image, picture and two text lines. An arrow button steps to the next page and wraps back
 * to the first. The arrow follows the window while processIn and processOut slide it, but it only
 * gets real pointer input once the window has finished entering.
 */
using UnityEngine;
using System.Collections.Generic;

public class cUIHelpWindow : cUIOKWindow
{
	public Font					m_DescriptionFont;
    public	List<Help>	        m_HelpList;
    /// <summary>
    /// Index of the page OnGUI draws. It advances modulo the page count, so with 3 pages it runs 0,
    /// 1, 2, 0.
    /// </summary>
    private     int             m_CurIndex;
    public  Texture2D           m_ButtonTexture;
    private cCobButton          m_ArrowBtn;
    
    /// <summary>
    /// One page: a title image, a main picture, a headline drawn in m_DescriptionFont and a second
    /// line drawn in the common font.
    /// </summary>
    public struct   Help
    {
        public Texture2D    Subject;
        public Texture2D    MainTexture;
        public string       Description;
        public string       SubDescription;
    }

    public override void    Start()
    {
        base.Start();
        // The arrow is created 140 px right of the window point. processIn and processOut then
        // place it 106 px right while the window moves.
        m_ArrowBtn  =   new cCobButton(new Rect(m_Rect.x + 140.0f, m_Rect.y + 85.0f, 41.0f, 41.0f),
                                       m_ButtonTexture, m_ButtonTexture, string.Empty, false);
    }

    public  override    void    Update()
    {
        base.Update();

        if (m_Type == processType_e.pt_inEnd)
        {
            // m_Rect holds a center point in GUI coordinates, where y grows downward. This builds
            // the window box in screen coordinates by flipping y against Screen.height.
            Rect rt = new Rect(m_Rect.x - m_Rect.width * 0.5f, Screen.height - (m_Rect.y + m_Rect.height * 0.5f), m_Rect.width, m_Rect.height);
            cInputManager.InputState    State   =   cInputManager.instance.GetInputState(rt);
            m_ArrowBtn.process(State.Position, State.State, State.Down, State.Up);

        }
        else
        {
            // While the window is still entering or leaving, the arrow is fed no pointer input, so
            // it cannot be pressed.
            m_ArrowBtn.process(Vector2.zero, false, false, false);        
        }

        // A page turn needs both the down and the up flag. ResetUpDown clears them so that one tap
        // turns only one page.
        if (       m_ArrowBtn.ButtonDown == true
                && m_ArrowBtn.ButtonUp == true)
        {
            m_CurIndex  =   (m_CurIndex + 1) % m_HelpList.Count;
            cSoundManager.instance.PlayButtonSound();
            
            m_ArrowBtn.ResetUpDown();
        }
    }

    public  override    void    FixedUpdate()
    {
        // Runs the slide state machine here instead of calling base.FixedUpdate. pt_outEnd
        // destroys the whole window object.
        switch(m_Type)
        {
        case    processType_e.pt_in:        processIn();                            break;
        case    processType_e.pt_inEnd:     /*do nothing*/                          break;
        case    processType_e.pt_out:       processOut();                           break;        
        case    processType_e.pt_outEnd:    DestroyImmediate(this.gameObject);      break;
        }

        // Both the OK button and the arrow get their fixed-step update on every tick, whatever the
        // state.
        ButtonFixedProcess();
        m_ArrowBtn.fixedProcess();
    }

    public  override    void    processIn()
    {
        base.processIn();
        m_ArrowBtn.SetPosition(new Vector2(m_Rect.x + 106.0f, m_Rect.y + 85.0f));
    }

    public  override    void    processOut()
    {
        base.processOut();
        m_ArrowBtn.SetPosition(new Vector2(m_Rect.x + 106.0f, m_Rect.y + 85.0f));
    }

    public  override    void    OnGUI()
    {
        base.OnGUI();

        // No page is drawn until m_HelpList exists.
        if (m_HelpList == null) 
            return;

        Help    h   =   m_HelpList[m_CurIndex];
        GUI.DrawTexture(new Rect(m_Rect.x - 67.5f, m_Rect.y - 128.0f, 135.0f, 22.0f), h.Subject);
        GUI.DrawTexture(new Rect(m_Rect.x - 120.0f, m_Rect.y - 100.0f, 240.0f, 160.0f), h.MainTexture);

        // Skin settings carry over to later labels. That is why the second label switches back to
        // m_CommonFont and upper-left alignment.
        GUI.skin.label.alignment    =   TextAnchor.UpperCenter;        
        GUI.skin.label.font         =   m_DescriptionFont;
        GUI.Label(new Rect(m_Rect.x - 140.0f, m_Rect.y + 60.0f, 280.0f, 40.0f), h.Description);

        GUI.skin.label.alignment    =   TextAnchor.UpperLeft;        
        GUI.skin.label.font         =   m_CommonFont;        
        GUI.Label(new Rect(m_Rect.x - 140.0f, m_Rect.y + 80.0f, 280.0f, 60.0f), h.SubDescription);

        // The arrow is only drawn when there is more than one page to step through.
        if (1 < m_HelpList.Count)
        {
            m_ArrowBtn.Draw();
        }        
    }

    public  void    AddHelp(Texture2D subject, Texture2D main, string description, string subDescription)
    {
        // Creates the list on first use if it is still null.
        if (m_HelpList == null) m_HelpList  =   new List<Help>();

        Help    h   =   new Help();

        h.Subject           =   subject; 
        h.MainTexture       =   main; 
        h.Description       =   description; 
        h.SubDescription    =   subDescription; 

        m_HelpList.Add(h);
    }
}
