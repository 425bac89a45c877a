/*
 * Asks the player to choose a global or a local matchup with two image buttons on top of the OK
 * window. A release on either button stores 2 or 3 in m_Res. The buttons and their caption images
 * sit side by side and follow the window while it slides in or out. They receive pointer input
 * only once the window has finished entering. FixedUpdate runs the slide states itself and gives
 * each button its fixed-step update.
 */
using UnityEngine;

public class cUIMatchupSelectWindow : cUIOKWindow
{
    public  Texture2D       m_GlobalTexture;
    public  Texture2D       m_LocalTexture;

    public  Texture2D       m_GlobalTextTexture;
    public  Texture2D       m_LocalTextTexture;

    private cCobButton      m_GlobalBtn;
    private cCobButton      m_LocalBtn;

    private Rect            m_GlobalRect;
    private Rect            m_LocalRect;

    public override void Start()
    {
        base.Start();

        // Two 58 px squares: global starts 64 px left of the window point and local starts 5 px
        // right of it, leaving an 11 px gap between them.
        m_GlobalRect    =   new Rect(m_Rect.x - 64.0f,  m_Rect.y - 40.0f, 58.0f, 58.0f);
        m_LocalRect     =   new Rect(m_Rect.x + 5.0f,   m_Rect.y - 40.0f, 58.0f, 58.0f);
        
        m_GlobalBtn     =   new cCobButton(m_GlobalRect, m_GlobalTexture, m_GlobalTexture, string.Empty, false);
        m_LocalBtn      =   new cCobButton(m_LocalRect, m_LocalTexture, m_LocalTexture, string.Empty, false);
    }

    public override void Update()
    {
        base.Update();

        // Builds the window box in screen coordinates from the center-based GUI rect, flipping y
        // against Screen.height.
        Rect rt = new Rect(m_Rect.x - m_Rect.width * 0.5f, Screen.height - (m_Rect.y + m_Rect.height * 0.5f), m_Rect.width, m_Rect.height);
        cInputManager.InputState    State   =   cInputManager.instance.GetInputState(rt);
        
        if (m_Type == processType_e.pt_inEnd)
        {
            m_GlobalBtn.process(State.Position, State.State, State.Down, State.Up);
            m_LocalBtn.process(State.Position, State.State, State.Down, State.Up);          
        }
        else
        {
            // Outside pt_inEnd both buttons get no pointer input, so neither can fire while the
            // window moves.
            m_GlobalBtn.process(Vector2.zero, false, false, false);
            m_LocalBtn.process(Vector2.zero, false, false, false);            
        }

        // A release alone is enough to select. Global is tested first, so if both report a release
        // in the same frame, global wins.
        if (m_GlobalBtn.ButtonUp)
        {
            cSoundManager.instance.PlayButtonSound();
            
            // The value 2 means global and 3 means local; it is left in m_Res for whoever reads
            // the result.
            m_Res   =   2;
            
            m_GlobalBtn.ResetUpDown();
        }
        else if ( m_LocalBtn.ButtonUp)
        {
            cSoundManager.instance.PlayButtonSound();
            
            m_Res = 3;
            
            m_LocalBtn.ResetUpDown();
        }
    }

    public  override    void    FixedUpdate()
    {
        switch(m_Type)
        {
        case    processType_e.pt_in:        processIn();                            break;
        case    processType_e.pt_inEnd:     /*do nothing*/                          break;
        case    processType_e.pt_out:       processOut();                           break;        
        // pt_outEnd destroys the window's game object.
        case    processType_e.pt_outEnd:    DestroyImmediate(this.gameObject);      break;
        }

        ButtonFixedProcess();
        m_GlobalBtn.fixedProcess();
        m_LocalBtn.fixedProcess();
    }

    public  override    void    processIn()
    {
        base.processIn();
        m_GlobalRect    =   new Rect(m_Rect.x - 64.0f,  m_Rect.y - 40.0f, 58.0f, 58.0f);
        m_LocalRect     =   new Rect(m_Rect.x + 5.0f,   m_Rect.y - 40.0f, 58.0f, 58.0f);

        m_GlobalBtn.SetPosition(new Vector2(m_GlobalRect.x, m_GlobalRect.y));
        m_LocalBtn.SetPosition(new Vector2(m_LocalRect.x, m_LocalRect.y));
    }

    public  override    void    processOut()
    {
        base.processOut();
        // While leaving, the buttons sit at y - 20, which is 20 px lower than the y - 40 used
        // while entering.
        m_GlobalRect    =   new Rect(m_Rect.x - 64.0f,  m_Rect.y - 20.0f, 58.0f, 58.0f);
        m_LocalRect     =   new Rect(m_Rect.x + 5.0f,   m_Rect.y - 20.0f, 58.0f, 58.0f);
        
        m_GlobalBtn.SetPosition(new Vector2(m_GlobalRect.x, m_GlobalRect.y));
        m_LocalBtn.SetPosition(new Vector2(m_LocalRect.x, m_LocalRect.y));
    }
    
    public  override    void    OnGUI()
    {
        base.OnGUI();
        
        m_GlobalBtn.Draw();
        m_LocalBtn.Draw();

        // Caption images sit 23 px below the window point, 52 px wide and as tall as their
        // textures, starting 3 px in from each button's left edge.
        GUI.DrawTexture(new Rect(m_Rect.x - 61.0f, m_Rect.y + 23.0f, 52.0f, m_GlobalTextTexture.height), m_GlobalTextTexture);
        GUI.DrawTexture(new Rect(m_Rect.x + 8.0f, m_Rect.y + 23.0f, 52.0f, m_LocalTextTexture.height), m_LocalTextTexture);
    }
}
