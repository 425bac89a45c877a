/*
 * Plays a versus intro before a round: it builds both players' characters off-screen, draws them
 * through their own cameras into render textures, and animates a round label, a game-mode banner
 * and the two player name rows. Init must run first: MultiPlay has to be set before Round, and
 * Round and GameMode load the sounds and textures used later. Start then creates the light, the
 * characters, the cameras and the textures. FixedUpdate steps a small state machine, and
 * renderGUI, called from outside, draws the current frame. When ProcessEnd reports true, the
 * caller is expected to call Destroy, which frees the scene objects and restores ambient light,
 * music and the fade.
 */
using UnityEngine;

public class cIntroUI : MonoBehaviour
{
    /// <summary>
    /// Seconds of FixedUpdate time that pass after enable before any animation runs or any UI
    /// beyond the black backdrop is drawn.
    /// </summary>
    private const float TIME_DELAY = 0.5f;

    private AudioClip m_RoundSound = null;
    private AudioClip m_GameModeSound = null;
    private Texture2D m_GameModeTexture = null;
    private Texture2D m_GameModeNameTexture = null;

    private int m_Round;
    private gameID_e m_GameMode;

    public Texture2D m_BlackTexture;
    private Texture2D m_RoundNum100Texture = null;
    private Texture2D m_RoundNum10Texture = null;
    private Texture2D m_RoundNum1Texture = null;
    private Texture2D m_RoundNumTexture = null;
    private Texture2D m_RoundFinalTexture = null;
    public Texture2D m_RoundTexture;
    private Vector2 m_RoundSize;
    private Rect m_RoundRect;

    private Light m_CharLight = null;
    public GameObject[] m_CharacterPrefab;
    private GameObject m_LeftChar;
    private GameObject m_RightChar;
    private Camera m_LeftCam;
    private Camera m_RightCam;
    private RenderTexture m_LeftCharTexture;
    private RenderTexture m_RightCharTexture;
    private float m_LeftPosX;
    private float m_RightPosX;

    private string m_LeftID;
    private string m_RightID;
    private Texture2D m_LeftCountryTexture;
    private Texture2D m_RightCountryTexture;
    private float m_LeftIDWidth;
    private float m_RightIDWidth;
    private Texture2D[] m_LeftIDTexture;
    private Texture2D[] m_RightIDTexture;

    /// <summary>
    /// Scale factors and positions driven by FixedUpdate and read by renderGUI; Reset sets their
    /// start values.
    /// </summary>
    private float m_RoundSizeRatio = 1f;
    private float m_GameModeSizeRatio = 1f;
    private float m_GameNamePosY = 320f;

    /// <summary>
    /// Current animation step, from 0 to 7; 7 means finished (see ProcessEnd).
    /// </summary>
    private int m_ProcessStep;
    /// <summary>
    /// Tick counter shared by steps 0, 2 and 5, so each of those steps sets it back to zero when it
    /// leaves.
    /// </summary>
    private int m_ProcessFrameCnt;

    private bool m_MultiPlay;

    private float m_TimeCnt;
    private bool m_ShowUI;
    public AudioClip m_IntroSound = null;

    private bool m_Init = false;

    /// <summary>
    /// Ambient colour saved in Start; Destroy restores it only when it is not black.
    /// </summary>
    private Color m_PrevAmbient = Color.black;

    public bool ProcessEnd
    {
        get { return m_ProcessStep == 7; }
    }

    public bool MultiPlay
    {
        set { m_MultiPlay = value; }
    }

    /// <summary>
    /// Order matters here: the Round setter branches on m_MultiPlay, so MultiPlay is assigned
    /// first. The camera fade-in starts 0.1 s later through Invoke, and m_Init lets Destroy know a
    /// fade-in was started.
    /// </summary>
    public void Init(bool multiplay, int round, gameID_e gameMode, string leftId, string rightId, int leftCountry, int rightCountry)
    {
        MultiPlay = multiplay;
        Round = round;
        GameMode = gameMode;
        SetLeftID(leftId, leftCountry);
        SetRightID(rightId, rightCountry);

        Invoke("CallCameraSetIn", 0.1f);
        m_Init = true;
    }

    private void CallCameraSetIn()
    {
        if (null != Camera.main)
        {
            cCameraCommonScript script = Camera.main.GetComponent<cCameraCommonScript>();
            if (null != script)
            {
                script.setIn(cCameraCommonScript.FadeType.ft_star);
            }
        }
    }

    /// <summary>
    /// Unity's Object.Destroy is deferred to the end of the frame, so the lines after
    /// Destroy(gameObject) still run. Render textures are released explicitly because they hold GPU
    /// memory that is not freed with the GameObjects.
    /// </summary>
    public void Destroy()
    {
        if (null != m_LeftCharTexture)
        {
            m_LeftCharTexture.Release();
        }

        if (null != m_RightCharTexture)
        {
            m_RightCharTexture.Release();
        }

        if (null != m_LeftChar)
        {
            Destroy(m_LeftChar);
        }

        if (null != m_RightChar)
        {
            Destroy(m_RightChar);
        }

        if (null != m_LeftCam)
        {
            Destroy(m_LeftCam.gameObject);
        }

        if (null != m_RightCam)
        {
            Destroy(m_RightCam.gameObject);
        }

        if ( null != m_CharLight )
        {
            Destroy(m_CharLight.gameObject);
        }

        // Black is the sentinel for "nothing saved"; if the scene's ambient really was black, it
        // is left as Start set it.
        if (m_PrevAmbient != Color.black)
        {
            RenderSettings.ambientLight = m_PrevAmbient;
        }   
       
        Destroy(gameObject);

        // Background music is switched back on here because Start turned it off.
        cSoundManager.instance.SetBGMOn(true);

        // The fade to black happens only if Init ran and started the earlier camera set-in.
        if (m_Init && null != Camera.main)
        {
            cCameraCommonScript script = Camera.main.GetComponent<cCameraCommonScript>();
            if (null != script)
            {
                script.fadeIn(cCameraCommonScript.FadeType.ft_black);
            }
        }

    }

    /// <summary>
    /// Reads m_MultiPlay to pick the opponent's equipment, so MultiPlay must be set before Unity
    /// calls Start.
    /// </summary>
    void Start()
    {
        Reset();

        // Layer 30 isolates the intro: this light and both cameras cull to that layer only, and
        // the characters are moved onto it, so they are lit and filmed apart from the rest of the
        // scene.
        GameObject tLight = new GameObject("IntroLight");
        m_CharLight = tLight.AddComponent<Light>();
        m_CharLight.type = LightType.Directional;
        m_CharLight.cullingMask = 1 << 30;
        m_CharLight.transform.eulerAngles = new Vector3(40, 180, 180);
        m_CharLight.color = Color.white;
        m_CharLight.intensity = 0.23f;
        m_CharLight.shadows = LightShadows.None;

        // The ambient colour is overwritten for the intro characters; Destroy puts the saved value
        // back.
        m_PrevAmbient = RenderSettings.ambientLight;
        RenderSettings.ambientLight = new Color(0.6666667f, 0.6470588f, 0.627451f); 

        //creates left side character
        System.Collections.Generic.List<int> leftEquip = cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
        GameObject[] leftPartsObject = new GameObject[leftEquip.Count];
        cStringHolder[] leftPartsHolder = new cStringHolder[leftEquip.Count];

        // Each equipped item id becomes a parts object and a bone holder for the local player's
        // character type, kept index-aligned for CreateCharacter.
        for (int i = 0; i < leftEquip.Count; ++i)
        {
            leftPartsObject[i] = cShopItem.instance.GetPartsObject(cClientInfo.instance.BabyWho, leftEquip[i]);
            leftPartsHolder[i] = cShopItem.instance.GetPartsBoneHolder(cClientInfo.instance.BabyWho, leftEquip[i]);
        }

        System.Collections.Generic.List<int> rightEquip;
        int roundEnemyType = -1;

        // Online, the opponent's character type and equipment come from the network client;
        // offline they come from the arcade CPU.
        if (m_MultiPlay)
        {
            rightEquip = cNetworkClient.instance.m_NetworkEquip;
            roundEnemyType = cNetworkClient.instance.m_NetworkBabyWho;
        }
        else
        {
            rightEquip = cArcadeManager.instance.CpuEquip;
            roundEnemyType = (int)cArcadeManager.instance.CpuBabyWho;
        }


        //creates right side character
        GameObject[] rightPartsObject = new GameObject[rightEquip.Count];
        cStringHolder[] rightPartsHolder = new cStringHolder[rightEquip.Count];

        for (int i = 0; i < rightEquip.Count; ++i)
        {
			rightPartsObject[i] = cShopItem.instance.GetPartsObject(roundEnemyType, rightEquip[i]);
			rightPartsHolder[i] = cShopItem.instance.GetPartsBoneHolder(roundEnemyType, rightEquip[i]);
        }


        // When the active user index is 0, the local player goes on the left. Otherwise the sides
        // swap, so the local character is built into m_RightChar, and the big-head scaling follows
        // the same swap.
        if (cGlobalManager.instance.ActiveUserIndex == 0)
        {
            m_LeftChar = cCharacterGenerator.CreateCharacter(m_CharacterPrefab[cClientInfo.instance.BabyWho], leftPartsObject, leftPartsHolder);
            m_RightChar = cCharacterGenerator.CreateCharacter(m_CharacterPrefab[roundEnemyType], rightPartsObject, rightPartsHolder);
            if (cClientInfo.instance.isEquippedItem(ItemType.big_head))
            {
                m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
            // The opponent's big head is applied only in multiplayer, from the network flag; a CPU
            // opponent keeps the normal scale.
            if (m_MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead)
            {
                m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }
        else
        {
            m_RightChar = cCharacterGenerator.CreateCharacter(m_CharacterPrefab[cClientInfo.instance.BabyWho], leftPartsObject, leftPartsHolder);
            m_LeftChar = cCharacterGenerator.CreateCharacter(m_CharacterPrefab[roundEnemyType], rightPartsObject, rightPartsHolder);

            if (cClientInfo.instance.isEquippedItem(ItemType.big_head))
            {
                m_RightChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
            if (m_MultiPlay && cNetworkClient.instance.m_NetworkHasBigHead)
            {
                m_LeftChar.GetComponent<cCharacterBoneController>().m_HeadScale = cShopItem.BIG_HEAD_SCALE;
            }
        }

        m_LeftChar.transform.localScale = Vector3.one * 3.25f;
        m_RightChar.transform.localScale = Vector3.one * 3.25f;
        m_LeftChar.layer = 30;
        m_RightChar.layer = 30;

        m_LeftChar.GetComponent<cCommonAnimationEvents>().setVolumeRatio(0.0f);
        m_RightChar.GetComponent<cCommonAnimationEvents>().setVolumeRatio(0.0f);
        
        // Each character stands far from the play area at x = +500 or -500, with its own camera
        // 0.25 above and 0.83 behind it on z. The camera is turned 180° about y to look back at
        // the character and renders into a 512x512 texture with a 24-bit depth buffer.
        m_LeftCharTexture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
        m_LeftCharTexture.Create();
        m_LeftChar.transform.position = new Vector3(500, 500, 500);
        GameObject tCamObj = new GameObject("LeftCam");
        tCamObj.transform.position = new Vector3(500, 500.25f, 500.83f);
        tCamObj.transform.eulerAngles = new Vector3(0, 180, 0);
        m_LeftCam = tCamObj.AddComponent<Camera>();
        m_LeftCam.fov = 45;
        m_LeftCam.cullingMask = 1 << 30;
        m_LeftCam.targetTexture = m_LeftCharTexture;
        // Clearing to a solid colour gives each render texture a plain background behind its
        // character.
        m_LeftCam.clearFlags = CameraClearFlags.Color;

        m_RightCharTexture = new RenderTexture(512, 512, 24, RenderTextureFormat.ARGB32);
        m_RightCharTexture.Create();
        m_RightChar.transform.position = new Vector3(-500, 500, 500);
        tCamObj = new GameObject("RightCam");
        tCamObj.transform.position = new Vector3(-500, 500.25f, 500.83f);
        tCamObj.transform.eulerAngles = new Vector3(0, 180, 0);
        m_RightCam = tCamObj.AddComponent<Camera>();
        m_RightCam.fov = 45;		
        m_RightCam.cullingMask = 1 << 30;
        m_RightCam.targetTexture = m_RightCharTexture;
		m_RightCam.clearFlags = CameraClearFlags.Color;

        // Sets the "base" clip on both characters to loop for the whole intro.
        m_LeftChar.animation["base"].wrapMode = WrapMode.Loop;
        m_RightChar.animation["base"].wrapMode = WrapMode.Loop;

        cSoundManager.instance.SetBGMOn(false);
    }

    /// <summary>
    /// Puts the animation back to its start values. The round label starts at 8x size, the mode
    /// banner at zero, and the character panels 345 px off to each side. Unity also calls a method
    /// with this name in the editor when the component is reset.
    /// </summary>
    void Reset()
    {
        m_ProcessFrameCnt = 0;
        m_ProcessStep = 0;
        m_RoundSizeRatio = 8f;
        m_GameModeSizeRatio = 0f;
        m_GameNamePosY = 320f;
        m_LeftPosX = -345f;
        m_RightPosX = 345f;
    }

    /// <summary>
    /// Each tick advances at most one step, and the state machine is frame-count driven. Step 0
    /// shrinks the round label from 8x by 0.4 per tick, reaching 1x after about 18 ticks. Step 1
    /// grows the mode banner by 0.05 until it passes 0.9. Step 2 waits 6 ticks. Step 3 moves the
    /// round label up. Step 4 slides in the panels and the mode name. Step 5 holds for 120 ticks.
    /// Step 6 waits for the fade-out to finish.
    /// </summary>
    void FixedUpdate()
    {
        // While any window is open, the intro is frozen. A tutorial help window is closed once its
        // result is 1, and the sequence resumes on a later tick.
        if (cWindowManager.instance.WindowOn)
        {
			if( "TUTORIAL_HELP" == cWindowManager.instance.Name ) {
				if( 1 == cWindowManager.instance.Result ) {
					cWindowManager.instance.DestroyCurWindow();
				}
			}
            return;
        }
        
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so m_TimeCnt counts
        // fixed-time seconds. m_ShowUI never goes back to false, so the delay applies only once.
        m_TimeCnt += Time.deltaTime;
        if (m_TimeCnt > TIME_DELAY)
        {
            m_ShowUI = true;
        }
        if (!m_ShowUI)
        {
            return;
        }


        switch (m_ProcessStep)
        {
            case 0:
                // The sounds play only on the first tick of step 0, and the counter is bumped so
                // they don't repeat. The null checks skip a round sound the Round setter never
                // loaded.
                if (m_ProcessFrameCnt == 0)
                {
                    if (null != m_IntroSound)
                    {
                        cSoundManager.instance.playSound(m_IntroSound);
                    }
                    if (null != m_RoundSound)
                    {
                        cSoundManager.instance.playSound(m_RoundSound);
                    }
                    m_ProcessFrameCnt++;
                }

                // The label rect is rebuilt around the screen centre each tick, so it shrinks in
                // place. For example, at ratio 2 and width 151, it is 302 wide with its left edge
                // at centre minus 151.
                m_RoundSizeRatio -= 0.4f;
                if (m_RoundSizeRatio < 1f)
                {
                    m_ProcessFrameCnt = 0;
                    m_RoundSizeRatio = 1f;
                    m_ProcessStep++;
                }
                m_RoundRect = new Rect(Screen.width * 0.5f - m_RoundSize.x * m_RoundSizeRatio * 0.5f,
                                        Screen.height * 0.5f - m_RoundSize.y * m_RoundSizeRatio * 0.5f,
                                        m_RoundSize.x * m_RoundSizeRatio,
                                        m_RoundSize.y * m_RoundSizeRatio);

                break;
            case 1:
                m_GameModeSizeRatio += 0.05f;
                if (m_GameModeSizeRatio > 0.9f)
                {
                    m_GameModeSizeRatio = 1f;
                    m_ProcessStep++;
                }
                break;
            case 2:
                m_ProcessFrameCnt++;
                if (m_ProcessFrameCnt > 5)
                {
                    m_ProcessFrameCnt = 0;
                    m_ProcessStep++;
                }
                break;
            case 3:
                // destY is computed from the rect's top, but the new top is destY minus half the
                // height. At ratio 1 and height 33, the top therefore rises 21.5 px per tick. When
                // destY drops below 35, it is clamped, which leaves the top at 18.5 and moves on.
                float destY = m_RoundRect.y - 5f;
                if (destY < 35f)
                {
                    destY = 35f;
                    m_ProcessStep++;
                }
                m_RoundRect = new Rect(Screen.width * 0.5f - m_RoundSize.x * m_RoundSizeRatio * 0.5f,
                                        destY - m_RoundSize.y * m_RoundSizeRatio * 0.5f,
                                        m_RoundSize.x * m_RoundSizeRatio,
                                        m_RoundSize.y * m_RoundSizeRatio);
                break;
            case 4:
                // Starting from Reset's values, it takes 12 ticks for the name's y to go 320 →
                // 224, which is below 229, so it snaps to 229. In those ticks the left panel moves
                // from -345 to -165 and the right panel from 345 to 165. The mode name sound plays
                // on arrival.
                m_GameNamePosY -= 8f;
                m_LeftPosX += 15f;
                m_RightPosX -= 15f;
                if (m_GameNamePosY < 229f)
                {
                    cSoundManager.instance.playSound(m_GameModeSound);
                    m_GameNamePosY = 229f;
                    m_ProcessStep++;
                }
                break;
            case 5:
                m_ProcessFrameCnt++;
				// The tutorial help window is opened one tick before the hold ends. FixedUpdate
				// then returns early until that window closes, so the fade-out waits for it.
				if( m_ProcessFrameCnt == 120 - 1 ) {
					if( cTutorialManager.instance.TutorialMode ) {
						cWindowManager.instance.CreateTutorialHelpWindow( "TUTORIAL_HELP", new Rect( 240.0f, 160.0f, 100.0f, 100.0f ), m_GameMode );
					}
				}
                if (m_ProcessFrameCnt >= 120)
                {
					m_ProcessStep++;

                    if (null != Camera.main)
                    {
                        cCameraCommonScript script = Camera.main.GetComponent<cCameraCommonScript>();
                        if (null != script)
                        {
                            script.fadeOut(cCameraCommonScript.FadeType.ft_black);
                        }
                    }
                }
                break;
            // Advances to 7 once the fade reports finished, or at once if there is no main camera
            // or fade script, so ProcessEnd cannot stall on a missing camera.
            case 6:
                if (null != Camera.main)
                {
                    cCameraCommonScript script = Camera.main.GetComponent<cCameraCommonScript>();
                    if (null != script)
                    {
                        if (script.FadeEnd)
                        {
                            m_ProcessStep++;
                        }
                    }
                    else
                    {
                        m_ProcessStep++;
                    }
                }
                else
                {
                    m_ProcessStep++;
                }
                break;
        }
    }

    /// <summary>
    /// Draws only on Repaint events. The full-screen black backdrop is drawn even before m_ShowUI
    /// turns true.
    /// </summary>
    public void renderGUI()
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        Graphics.DrawTexture(new Rect(0f, 0f, Screen.width, Screen.height), m_BlackTexture);

        if (!m_ShowUI)
        {
            return;
        }

        // The banner is scaled about a fixed point: x = 240 - 112r with width 224r keeps its
        // centre at x = 240 for any ratio r. Scale 0 draws nothing visible.
        Graphics.DrawTexture(new Rect(240f -112f*m_GameModeSizeRatio, 155f-90f*m_GameModeSizeRatio, 224f*m_GameModeSizeRatio, 179f*m_GameModeSizeRatio), m_GameModeTexture);

        Graphics.DrawTexture(new Rect(61f, m_GameNamePosY, 358f, 90f), m_GameModeNameTexture);
		// The round row is laid out leftward from the rect's right edge. "Round" takes the
		// rightmost 85 units, and the suffix, digits or final texture sit at fixed offsets from
		// xMax. All of these offsets scale with m_RoundSizeRatio, so they shrink together with the
		// label.
		Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 85*m_RoundSizeRatio, m_RoundRect.y, 85*m_RoundSizeRatio, 33*m_RoundSizeRatio), m_RoundTexture);
       
        if (null != m_RoundNumTexture)
        {
			Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 137 * m_RoundSizeRatio, m_RoundRect.y, 52 * m_RoundSizeRatio, 33 * m_RoundSizeRatio), m_RoundNumTexture);
        }

        if (null != m_RoundNum1Texture)
        {
            Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 138 * m_RoundSizeRatio, m_RoundRect.y, 24 * m_RoundSizeRatio, 33 * m_RoundSizeRatio), m_RoundNum1Texture);
        }
        
        if (null != m_RoundNum10Texture )
        {
            Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 154 * m_RoundSizeRatio, m_RoundRect.y, 24 * m_RoundSizeRatio, 33 * m_RoundSizeRatio), m_RoundNum10Texture);
        }

        if (null != m_RoundNum100Texture)
        {
            Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 170 * m_RoundSizeRatio, m_RoundRect.y, 24 * m_RoundSizeRatio, 33 * m_RoundSizeRatio), m_RoundNum100Texture);
        }

        if (null != m_RoundFinalTexture)
        {
            Graphics.DrawTexture(new Rect(m_RoundRect.xMax - 149 * m_RoundSizeRatio, m_RoundRect.y, 64 * m_RoundSizeRatio, 33 * m_RoundSizeRatio), m_RoundFinalTexture);
        }

        // Each character texture is drawn 480x320 at its sliding x, starting 70 px above the top
        // of the screen.
        Graphics.DrawTexture(new Rect(m_LeftPosX, -70f, 480f, 320f), m_LeftCharTexture);

        // Starting at 240 minus half the measured width centres the flag-plus-name row in the
        // 480-wide panel. The advances used here (26 after the flag, glyph width - 1 after each
        // glyph) mirror what SetLeftID and SetRightID add up. Null glyphs are skipped, as they are
        // when measuring.
        float posX = 240f - m_LeftIDWidth * 0.5f;
        if( null != m_LeftCountryTexture) {
            Graphics.DrawTexture(new Rect(m_LeftPosX + posX, 220f, 24f, 16f), m_LeftCountryTexture);
            posX += 26;
        }

        for( int i = 0; i < m_LeftIDTexture.Length; ++i ) {
            if( m_LeftIDTexture[i] != null ) {
                Graphics.DrawTexture( new Rect( m_LeftPosX + posX, 222f, m_LeftIDTexture[i].width, m_LeftIDTexture[i].height ), m_LeftIDTexture[i] );
                posX += (m_LeftIDTexture[i].width - 1);
            }
        }


        Graphics.DrawTexture(new Rect(m_RightPosX, -70f, 480f, 320f), m_RightCharTexture);
        posX = 240f - m_RightIDWidth * 0.5f;
        if (null != m_RightCountryTexture) {
            Graphics.DrawTexture(new Rect(m_RightPosX + posX, 220f, 24f, 16f), m_RightCountryTexture);
            posX += 26;
        }

        for (int i = 0; i < m_RightIDTexture.Length; ++i) {
            if (m_RightIDTexture[i] != null) {
                Graphics.DrawTexture(new Rect(m_RightPosX + posX, 222f, m_RightIDTexture[i].width, m_RightIDTexture[i].height), m_RightIDTexture[i]);
                posX += (m_RightIDTexture[i].width - 1);
            }
        }
    }

    /// <summary>
    /// Loads the round's sound and textures and sizes the label. Online, rounds 1 and 2 set their
    /// sound and then fall through to the numeric layout, while round 3 uses the "final" texture at
    /// 149x33 and returns early. In that case the digit and suffix textures are left as they were,
    /// and rounds above 3 get no sound. Offline, m_RoundSound stays null.
    /// </summary>
    public int Round
    {
        set 
        {
            m_Round = value;

            if (m_MultiPlay)
            {
                switch (m_Round)
                {
                    case 1: m_RoundSound = cResourcesManager.get1stRoundSound(); break;
                    case 2: m_RoundSound = cResourcesManager.get2ndRoundSound(); break;
                    case 3:
                        m_RoundSound = cResourcesManager.getFinalRoundSound();
                        m_RoundFinalTexture = cResourcesManager.getIntroFinalTexture();
                        m_RoundSize = new Vector2(149, 33);
                        m_RoundRect = new Rect(Screen.width * 0.5f - m_RoundSize.x * 0.5f,
                                                10,
                                                m_RoundSize.x,
                                                m_RoundSize.y);

                        return;
                }
            }

            // The base width of 167 fits three digits; each missing digit removes 16. For example,
            // round 7 gives width 135 with only the ones digit, and round 42 gives 151 with tens 4
            // and ones 2.
            float tWidth = 167f;

            if (m_Round / 100 == 0)
            {
                tWidth -= 16;
                if (m_Round / 10 == 0)
                {
                    tWidth -= 16;
                    m_RoundNum100Texture = null;
                    m_RoundNum10Texture = null;
                    m_RoundNum1Texture = cResourcesManager.getIntroNumberTexture(m_Round % 10);
                }
                else
                {
                    m_RoundNum100Texture = null;
                    m_RoundNum10Texture = cResourcesManager.getIntroNumberTexture((m_Round/10)%10);
                    m_RoundNum1Texture = cResourcesManager.getIntroNumberTexture(m_Round % 10);
                }
            }
            else 
            {
                // For rounds of 1000 or more, the `% 10` keeps only the last three digits.
                m_RoundNum100Texture = cResourcesManager.getIntroNumberTexture(m_Round / 100 % 10);
                m_RoundNum10Texture = cResourcesManager.getIntroNumberTexture( (m_Round / 10) % 10);
                m_RoundNum1Texture = cResourcesManager.getIntroNumberTexture(m_Round % 10);
            }
            
            m_RoundSize = new Vector2(tWidth, 33);
            SetRoundNumTexture();
            // The rect is centred horizontally at y = 10 at ratio 1. Step 0 of FixedUpdate
            // rebuilds it around the screen centre once the animation runs.
            m_RoundRect = new Rect(Screen.width * 0.5f - m_RoundSize.x * 0.5f,
                                    10,
                                    m_RoundSize.x,
                                    m_RoundSize.y);
        }
    }

    /// <summary>
    /// Picks the ordinal suffix from the last two digits, so 11, 12 and 13 take "th" while 1, 22
    /// and 103 take "st", "nd" and "rd". For example, round 112 has last = 2 and last2 = 1, which
    /// gives "th".
    /// </summary>
    private void SetRoundNumTexture()
    {
        int last = m_Round % 10;
        int last2 = (m_Round / 10) % 10;
        switch (last)
        {
            case 1:
                if (last2 == 1)
                {
                    m_RoundNumTexture = cResourcesManager.getIntroThTexture();
                }
                else
                {
                    m_RoundNumTexture = cResourcesManager.getIntroStTexture();
                }
                break;
            case 2:
                if (last2 == 1)
                {
                    m_RoundNumTexture = cResourcesManager.getIntroThTexture();
                }
                else
                {
                    m_RoundNumTexture = cResourcesManager.getIntroNdTexture();
                }
                break;
            case 3:
                if (last2 == 1)
                {
                    m_RoundNumTexture = cResourcesManager.getIntroThTexture();
                }
                else
                {
                    m_RoundNumTexture = cResourcesManager.getIntroRdTexture();
                }
                break;
            default:
                m_RoundNumTexture = cResourcesManager.getIntroThTexture();
                break;
        }
    }

    /// <summary>
    /// Loads the name sound, the banner texture and the name texture for the mode. A value not
    /// listed here leaves whatever was loaded before.
    /// </summary>
    public gameID_e GameMode
    {
        set
        {
            m_GameMode = value;
            switch (m_GameMode)
            {
                case gameID_e.eID_100M:
                    m_GameModeSound = cResourcesManager.get100mNameSound();
                    m_GameModeTexture = cResourcesManager.get100mIntro();
                    m_GameModeNameTexture = cResourcesManager.get100mIntroText();
                    break;
                case gameID_e.eID_JUMPROPE:
                    m_GameModeSound = cResourcesManager.getJumpRopeNameSound();
                    m_GameModeTexture = cResourcesManager.getJumpRopeIntro();
                    m_GameModeNameTexture = cResourcesManager.getJumpRopeIntroText();
                    break;
                case gameID_e.eID_RHINO:
                    m_GameModeSound = cResourcesManager.getRhinoNameSound();
                    m_GameModeTexture = cResourcesManager.getRhinoIntro();
                    m_GameModeNameTexture = cResourcesManager.getRhinoIntroText();
                    break;
                case gameID_e.eID_OCTOPUS:
                    m_GameModeSound = cResourcesManager.getOctoNameSound();
                    m_GameModeTexture = cResourcesManager.getOctoIntro();
                    m_GameModeNameTexture = cResourcesManager.getOctoIntroText();
                    break;
                case gameID_e.eID_PARASAIL:
                    m_GameModeSound = cResourcesManager.getBalanceNameSound();
                    m_GameModeTexture = cResourcesManager.getBalanceIntro();
                    m_GameModeNameTexture = cResourcesManager.getBalanceIntroText();
                    break;
                case gameID_e.cheek:
                    m_GameModeSound = cResourcesManager.getSlappingNameSound();
                    m_GameModeTexture = cResourcesManager.getSlappingIntro();
                    m_GameModeNameTexture = cResourcesManager.getSlappingIntroText();
                    break;
            }
        }
    }

    /// <summary>
    /// Splits the name into glyph textures and measures the row that renderGUI will centre. Names
    /// starting with '@' and the name "EXPOTATO" are shown blank. The Length check keeps id[0] from
    /// running on an empty string, and a null id throws at id.Length.
    /// </summary>
    public void SetLeftID(string id, int country)
    {
        if( id.Length > 0 ) {
            if( id[0] == '@' || id == "EXPOTATO" ) {
                id = string.Empty;
            }
        }
        m_LeftIDWidth = 0f;
        // A country of -1 means no flag. Any other value adds the flag texture's width plus 2 to
        // the row width.
        if (country != -1) {
            m_LeftCountryTexture = cResourcesManager.getCountryTexture(country);
            m_LeftIDWidth += (m_LeftCountryTexture.width+2);
        }

        // There is one slot per character. Characters other than ASCII letters and digits keep a
        // null slot, which adds no width and is skipped when drawing.
        m_LeftIDTexture = new Texture2D[id.Length];
        for (int i = 0; i < id.Length; ++i)
        {
            char c = id[i];
            if (c >= 'a' && c <= 'z')
            {
                m_LeftIDTexture[i] = cResourcesManager.getTextLowerCase(c);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                m_LeftIDTexture[i] = cResourcesManager.getTextUpperCase(c);
            }
            else if (c >= '0' && c <= '9')
            {
                m_LeftIDTexture[i] = cResourcesManager.getTextNumber(c);
            }

            if (null != m_LeftIDTexture[i]) {
                // Glyphs are packed with a 1 px overlap, so each adds width - 1. For example,
                // three 10 px glyphs measure 27.
                m_LeftIDWidth += (m_LeftIDTexture[i].width-1);
            }
        }
    }

    /// <summary>
    /// Builds the same measured glyph row for the right name, with the flag and glyph handling of
    /// SetLeftID, but every name is rendered as given, without blanking.
    /// </summary>
    public void SetRightID(string id, int country)
    {
        m_RightIDWidth = 0f;
        if (country != -1) {
            m_RightCountryTexture = cResourcesManager.getCountryTexture(country);
            m_RightIDWidth += (m_RightCountryTexture.width+2);
        }

        m_RightIDTexture = new Texture2D[id.Length];
        for (int i = 0; i < id.Length; ++i)
        {
            char c = id[i];
            if (c >= 'a' && c <= 'z')
            {
                m_RightIDTexture[i] = cResourcesManager.getTextLowerCase(c);
            }
            else if (c >= 'A' && c <= 'Z')
            {
                m_RightIDTexture[i] = cResourcesManager.getTextUpperCase(c);
            }
            else if (c >= '0' && c <= '9')
            {
                m_RightIDTexture[i] = cResourcesManager.getTextNumber(c);
            }

            if (null != m_RightIDTexture[i]) {
                m_RightIDWidth += (m_RightIDTexture[i].width-1);
            }
        }
    }
}
