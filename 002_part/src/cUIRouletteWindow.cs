/*
 * Runs a four-slot reward roulette as a step machine held in m_ProcessStep. Step 0 waits for Start
 * and step 1 passes straight to 2. Step 2 spins the board in FixedUpdate until it stops on the
 * slot in m_RouletteRes, and step 3 blinks the winning label and offers the reward button.
 * m_RouletteRes (1 to 4), m_Types and m_Values must be set before spinning. The reward button only
 * sends a network request; GotReward grants the prize.
 */
using UnityEngine;

public class cUIRouletteWindow : cUIWindow 
{
	Texture2D	m_NpcTexture;
	Texture2D	m_RouletteBoardTexture;
	Texture2D	m_RouletteChkTexture;
	
	/// <summary>
	/// Indexed by result minus 1. A type of 1 is paid through GotCon and labelled GAME_139; any
	/// other type is added to CashPoint and labelled GAME_298.
	/// </summary>
	public int[]	m_Types = new int[4];
	public int[]	m_Values = new int[4];
	public Texture2D	m_BlackTexture;
	public Font			m_BoldFont;
	public Texture2D	m_LineTexture;
	
	/// <summary>
	/// Winning slot, 1 to 4. It selects the stop angle, the result message and the blinking label,
	/// and is used minus 1 as an array index.
	/// </summary>
	public int		m_RouletteRes = 0;
	
	cCobButton		m_StartBtn;
	cCobButton		m_RewardBtn;
	
	public int		m_ProcessStep = 0;
	float			m_TimeCnt = 0.0f;
	/// <summary>
	/// Board rotation in degrees. It grows without wrapping during the spin, up to 3600 + 90 ×
	/// (board slot − 1).
	/// </summary>
	public float	m_Angle = 0.0f;
	float			m_ResAngle = 0.0f;
	float			m_InitialSpeed = 20.0f;
	float			m_Speed = 0.0f;
	bool			m_ResultBlink = false;
	
	AudioClip		m_RollSound;
	AudioClip		m_StopSound;
	AudioSource		m_RollSoundSource;
	// Use this for initialization
	void Start () 
	{
		m_NpcTexture           = cResourcesManager.getTutorialGuideOnemoreTexture();
		m_RouletteBoardTexture = cResourcesManager.getRouletteBoardTexture();
		m_RouletteChkTexture   = cResourcesManager.getRouletteChkTexture();
		
		m_RollSound = cResourcesManager.getRouletteRollSound();
		m_StopSound = cResourcesManager.getRouletteStopSound();
		
		m_StartBtn   = new cCobButton( new Rect( m_Rect.x + 35 , m_Rect.y + 40 , 98 , 32 ) , cResourcesManager.getStartBtnUpTexture() , cResourcesManager.getStartBtnDownTexture() , string.Empty , true );
		// Both buttons share one position; OnGUI draws only the one for the current step.
		m_RewardBtn  = new cCobButton( new Rect( m_Rect.x + 35 , m_Rect.y + 40 , 98 , 32 ) , cResourcesManager.getRewardBtnUpTexture() , cResourcesManager.getRewardBtnDownTexture() , string.Empty , true );
	}
	
	public void GotReward()
	{
		cSoundManager.instance.playSound( cResourcesManager.getMissionCompleteSound() );
		cWindowManager.instance.DestroyCurWindow();
		// m_RouletteRes must be 1 to 4 here. Type 1 is saved with WriteDataFile and any other type
		// with WriteOlympicDataFile. The gift window receives the amount in the argument that
		// matches the type.
		if( m_Types[ m_RouletteRes-1 ] == 1 )
		{
			cClientInfo.instance.GotCon( m_Values[ m_RouletteRes-1] );
			cClientInfo.instance.WriteDataFile();
			cWindowManager.instance.CreateGiftWindow( "GOT_GIFT" , new Rect( 240 , 160 , 100 , 100 ) , m_Values[ m_RouletteRes-1] , 0 , -1 , cTextManager.instance.GetString( gameString_e.GAME_176 ) );
		}
		else
		{
			cClientInfo.instance.CashPoint += m_Values[ m_RouletteRes-1];
			cClientInfo.instance.WriteOlympicDataFile();
			cWindowManager.instance.CreateGiftWindow( "GOT_GIFT" , new Rect( 240 , 160 , 100 , 100 ) , 0 , m_Values[ m_RouletteRes-1] , -1 , cTextManager.instance.GetString( gameString_e.GAME_176 ) );
		}
	}
	
	void Update()
	{
		if( m_Type == processType_e.pt_inEnd )
		{
			Rect rect;
			rect = new Rect( m_Rect.x - m_Rect.width * 0.5f  , Screen.height - ( m_Rect.y + m_Rect.height * 0.5f ) , m_Rect.width , m_Rect.height );
			
			cInputManager.InputState input = cInputManager.instance.GetInputState( rect );
			
			switch( m_ProcessStep )
			{
			// The AudioSource of the looping roll sound is kept so that FixedUpdate can bend its
			// pitch and stop it.
			case 0:
				m_StartBtn.process( input.Position , input.State , input.Down , input.Up );
				if( m_StartBtn.ButtonUp )
				{
					m_ProcessStep ++;
					m_StartBtn.ResetUpDown();
					m_RollSoundSource = cSoundManager.instance.playSoundLoop( m_RollSound );
					m_Speed = m_InitialSpeed;
				}
				break;
				
			case 1:
				m_ProcessStep ++;
				m_Speed = m_InitialSpeed;
				break;
				
			case 2:
				break;
				
			// Toggles the blink flag every 0.1 s; OnGUI hides the winning label while the flag is
			// false.
			case 3:
				m_TimeCnt += Time.deltaTime;
				if( m_TimeCnt > 0.1f )
				{
					m_ResultBlink = !m_ResultBlink;
					m_TimeCnt = 0.0f;
				}
				m_RewardBtn.process( input.Position , input.State , input.Down , input.Up );
				if( m_RewardBtn.ButtonUp )
				{
					cNetworkClient.instance.send_ReqRouletteReward();
					m_RewardBtn.ResetUpDown();
				}
				
				break;
			}
			
		}
		else
		{
			// Outside pt_inEnd both buttons get empty input, so nothing can be pressed during the
			// transition.
			m_StartBtn.process( Vector2.zero , false , false , false );
			m_RewardBtn.process( Vector2.zero , false , false , false );
		}
	}
	public override void FixedUpdate()
	{
		base.FixedUpdate();
		
		m_StartBtn.fixedProcess();
		m_RewardBtn.fixedProcess();
		
		if( m_Type == processType_e.pt_inEnd )
		{
			switch( m_ProcessStep )
			{
			case 2:
				// Process
				m_Angle += m_Speed;
				int 	ress = m_RouletteRes;
				// Result numbers 2 and 4 swap places on the board, so ress is the board slot:
				// result 2 stops at slot 4, and result 4 at slot 2.
				if( ress == 2 )
					ress = 4;
				else if( ress == 4 )
					ress = 2;
				// Slow-down starts 1260 degrees before the stop angle for every slot. For ress 1
				// it starts at 2340 and stops at 3600; for ress 4 it starts at 2610 and stops at
				// 3870. Speed then shrinks by 1.5% per step, and the remaining moves add up to
				// about 1313 degrees (20 × 0.985 / 0.015), enough to close that gap.
				if( m_Angle > 2520 + 90 * ( ress -3 ) )
				{
					if( null != m_RollSoundSource )
					{
						// Pitch follows speed, capped at 1: at speed 10 it is 10/20 + 0.3 = 0.8.
						m_RollSoundSource.pitch = ( m_Speed / m_InitialSpeed ) + 0.3f;
						if( m_RollSoundSource.pitch > 1.0f )
							m_RollSoundSource.pitch = 1.0f;
					}
					m_TimeCnt += Time.deltaTime;
					m_Speed *= 0.985f;
					// 3600 is ten full turns, so the board ends at 90 degrees × (slot − 1).
					m_ResAngle = 3600 + 90 * ( ress - 1 );
					if( m_Angle > m_ResAngle )
					{
						// Clamps the overshoot of the last step so the board rests exactly on the
						// slot.
						m_Angle = m_ResAngle;
						
						m_ProcessStep ++;
						if( null != m_RollSoundSource )
						{
							m_RollSoundSource.Stop();
							Destroy( m_RollSoundSource.gameObject );
						}
						cSoundManager.instance.playSound( m_StopSound );
						m_NpcTexture = cResourcesManager.getTutorialGuideByeTexture();
					}
				}
				break;
			}
		}
	}
	
	/// <summary>
	/// Quadratic ease-in on t = curTime/duration: halfway (t = 0.5) gives 0.25.
	/// </summary>
	public static float InterpolateQuadraticIn( float curTime , float duration )
	{
		curTime /= duration;
		return curTime * curTime;
	}
	
	/// <summary>
	/// Quadratic ease-out, 2t − t² for t = curTime/duration: halfway (t = 0.5) gives 0.75.
	/// </summary>
	public static float InterpolateQuadraticOut( float curTime , float duration )
	{
		curTime /= duration;
		return -curTime * ( curTime - 2.0f );
	}

	public override void OnGUI()
	{
		if( m_Type == processType_e.pt_in || m_Type == processType_e.pt_inEnd )
		{
		    GUI.color = new Color( GUI.color.r , GUI.color.g , GUI.color.b , 0.5f );
		    GUI.DrawTexture( new Rect( 0 , 0 , Screen.width , Screen.height ) , m_BlackTexture );
		}
		
		GUI.color = new Color( GUI.color.r , GUI.color.g , GUI.color.b , 1.0f );
		base.OnGUI();
		
		GUI.DrawTexture( new Rect( m_Rect.x - 150 , m_Rect.y - 175 , m_NpcTexture.width , m_NpcTexture.height ) , m_NpcTexture );
		
		GUI.color = Color.black;
		GUI.skin.label.font = m_BoldFont;
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		
		if( m_ProcessStep != 3 )
		{
			GUI.Label( new Rect( m_Rect.x - 70 , m_Rect.y - 120 , 200 , 80 ) , cTextManager.instance.GetString( gameString_e.GAME_297 ) );
		}
		else
		{
			// Result messages are consecutive string ids starting at GAME_304, one for each result
			// number.
			GUI.Label( new Rect( m_Rect.x - 70 , m_Rect.y - 120 , 200 , 80 ) , cTextManager.instance.GetString( gameString_e.GAME_304 + ( m_RouletteRes - 1 ) ) );
		}
		
		GUI.color = Color.white;
		GUI.DrawTexture( new Rect( m_Rect.x - 140 , m_Rect.y - 47 , 280 , 2 ) , m_LineTexture );
		// Rotates the GUI matrix around the board's centre (64 px into the 128 px texture), draws
		// the board, then rotates back so later drawing is upright.
		GUIUtility.RotateAroundPivot( m_Angle, new Vector2( m_Rect.x - 140 + 64 , m_Rect.y - 25 + 64 ) );
		GUI.DrawTexture( new Rect( m_Rect.x - 140 , m_Rect.y - 25 , 128 , 128 ) , m_RouletteBoardTexture );
		GUIUtility.RotateAroundPivot( -m_Angle, new Vector2( m_Rect.x - 140 + 64 , m_Rect.y - 25 + 64 ) );
		
		GUI.DrawTexture( new Rect( (m_Rect.x - 140) + 64 - 12  , m_Rect.y - 40 , 25 , 25 ) , m_RouletteChkTexture );
		
		GUI.color = Color.black;
		
		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		
		float rewardAddY = -32;
	
		// A label is skipped only in step 3, when it is the winner and the blink flag is off,
		// which makes the winner flash.
		if( m_ProcessStep != 3 || m_RouletteRes != 1 || m_ResultBlink )
			GUI.Label( new Rect( m_Rect.x + 25 , m_Rect.y + rewardAddY , 100 , 30 ) , "(1) "+ m_Values[0] + " "+ ( ( m_Types[0] == 1 ) ? cTextManager.instance.GetString( gameString_e.GAME_139 ) : cTextManager.instance.GetString( gameString_e.GAME_298 )) );
		rewardAddY += 22;
		
		if( m_ProcessStep != 3 || m_RouletteRes != 2 || m_ResultBlink )
			GUI.Label( new Rect( m_Rect.x + 25 , m_Rect.y + rewardAddY , 100 , 30 ) , "(2) "+ m_Values[1] + " "+ ( ( m_Types[1] == 1 ) ? cTextManager.instance.GetString( gameString_e.GAME_139 ) : cTextManager.instance.GetString( gameString_e.GAME_298 )) );
		rewardAddY += 22;
		
		if( m_ProcessStep != 3 || m_RouletteRes != 3 || m_ResultBlink )
			GUI.Label( new Rect( m_Rect.x + 25 , m_Rect.y + rewardAddY , 100 , 30 ) , "(3) "+ m_Values[2] + " "+ ( ( m_Types[2] == 1 ) ? cTextManager.instance.GetString( gameString_e.GAME_139 ) : cTextManager.instance.GetString( gameString_e.GAME_298 )) );
		rewardAddY += 22;
		
		if( m_ProcessStep != 3 || m_RouletteRes != 4 || m_ResultBlink )
			GUI.Label( new Rect( m_Rect.x + 25 , m_Rect.y + rewardAddY , 100 , 30 ) , "(4) "+ m_Values[3] + " "+ ( ( m_Types[3] == 1 ) ? cTextManager.instance.GetString( gameString_e.GAME_139 ) : cTextManager.instance.GetString( gameString_e.GAME_298 )) );
		if( m_ProcessStep == 0 )
		{
			m_StartBtn.SetPosition( new Vector2( m_Rect.x + 25 , m_Rect.y + 70 ) );
			m_StartBtn.Draw();
		}
		else if( m_ProcessStep == 3 )
		{
			m_RewardBtn.SetPosition( new Vector2( m_Rect.x + 25 , m_Rect.y + 70 ) );
			m_RewardBtn.Draw();
		}
	}
}
