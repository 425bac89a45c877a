/*
 * Handles the player's tap-and-button input for the race and, when no real network opponent
 * exists, the opponent's pacing. Update reads three touch regions from cInputManager: pad taps are
 * counted in check2, and the centre button, once readyRun allows it, starts a RUN that ends 0.8 s
 * after the last tap. FixedUpdate turns the tap count into powerRate every 12 ticks and animates
 * the pads and button. It also stores the rectangles that OnGUI paints and steers the npc's speed
 * and power by a level chosen from the distance gap. Update and OnGUI stand down once play stops
 * or the player passes z -265.
 */
using UnityEngine;

public class  xr_sGameControl : MonoBehaviour
{
	/// <summary>
	/// Sizes in GUI pixels; the button's size is further scaled by the btnEffect1 pulse and the
	/// btnEffect ring.
	/// </summary>
	private Vector2	m_PalmSize = new Vector2(80, 80);
	private Vector2	m_ButtonSize = new Vector2(80, 88);
	
	public Texture2D m_Palm1;
	public Texture2D m_Palm2;
	public Texture2D m_Button;
	public Texture2D m_Foot1;			// 足の介入画像
	public Texture2D m_Foot2;			// 足の介入画像
	/// <summary>
	/// Chosen each tick: a pressed pad shows Palm2 or Foot2 and a released one Palm1 or Foot1, with
	/// the foot images while changePrint is set.
	/// </summary>
	private Texture2D m_Palm_1;
	private Texture2D m_Palm_2;
	
	private bool	touchLeft	= false;
	private bool	touchRight	= false;
	private	bool	palmMoveUp	= false;
	private	bool	palmMoveDown= false;
	
	private	bool	btnMoveUp	= false;
	private	bool	btnMoveDown	= false;
	/// <summary>
	/// Blocks a second button press until btnEffect climbs past 10.
	/// </summary>
	private	bool	btnFlag		= false;
	/// <summary>
	/// Scale of the ring drawn after a press: reset to 1 on press, grows about 0.125 per tick, and
	/// 500 means hidden.
	/// </summary>
	private	float	btnEffect	= 500.0f;
	/// <summary>
	/// Pulse scale of the button while it sits fully raised.
	/// </summary>
	private float	btnEffect1	= 1.0f;
	
	// パームの位置
	private	Vector2	palmPos		= Vector2.zero;
	// ボタンの位置
	private	Vector2	btnPos		= Vector2.zero;
	
	// スピードアップのパラメータ
	private float	addPower	= 0.09f;
	
	/// <summary>
	/// Seconds spent in RUN since the last pad Down or press; auto play also zeroes it every tick.
	/// </summary>
	private	float	deltaFrame	= 0f;
	
	// パラメータ設定
	public	float[]		speed		= {0.5f , 0.6f , 0.65f , 0.7f , 0.8f};
	// RUNの持続フレーム数
	public	int		waitFrame		= 2;
	public	float	increase		= 0.075f;
	public	float	decrease		= 0.1f;
	/// <summary>
	/// Power given to the npc on each successful random roll, times 0.8334.
	/// </summary>
	public	float	increaseRun		= 0.07f;
	// レベル判定をする間隔
	public	int		changeLevel		= 6;
	// 加速する確率
	public	int		prob			= 100;
	// レベル判定をするためのギャップ情報
	public	int[]	levelGap		= {-100 , -10 , -1 , 1 , 10 , 100};
	// 強さレベル
	public	int		level			= 3;
	// フレームカウント
	private	int		frameCnt		= 0;
	// AUDIO
	public AudioSource audioBabyPowerUp;
	
	/// <summary>
	/// Tick count used only while the player's autoPlay is on, to generate taps.
	/// </summary>
	private	int		autoCountP;
	
	void Start()
    {
		
	}
	
	/// <summary>
	/// check1 counts ticks, check2 counts taps since the last transfer, and check3 is the next
	/// 12-tick boundary.
	/// </summary>
	private int		check1		= 0;
	private int		check2		= 0;
	private int		check3		= 0;
	
	/// <summary>
	/// Set by a button press: it switches the pads to foot images and feeds power while changePosX
	/// decays, and clears once the pads have slid to y -100 during WALK.
	/// </summary>
	private bool	changePrint	= false;
	/// <summary>
	/// Sideways pad offset: 180 on a press, then decaying to 0; pad taps are not counted until it
	/// is 0.
	/// </summary>
	private float	changePosX	= 0.0f;
	/// <summary>
	/// Rectangles computed in FixedUpdate and painted in OnGUI.
	/// </summary>
	private Rect	screenRect1;
	private Rect	screenRect2;
	private Rect	screenRect3;
	private Rect	screenRect4;
	
	void FixedUpdate()
    {
		// PAUSE中はなにもしない
		if (xr_GameData.instance.pause)
        {
			return;
		}
		
		if(xr_GameData.instance.player.autoPlay)
		{
			++autoCountP;
		}
		
		// 左右交互に加速ボタン入力
		if(xr_GameData.instance.player.autoPlay)
		{
			deltaFrame	= 0.0f;
			// Auto play counts a tap every third tick and swaps the pressed pad every five ticks.
			if(autoCountP%3 == 0)
				check2++;
			if((autoCountP/5)%2 == 0)
			{
				touchLeft	= true;
				touchRight	= false;
			}
			else
			{
				touchRight	= true;
				touchLeft	= false;
			}
		}
		
		
		check1++;
		// True at check1 1, 12, 24 and so on: the taps gathered since the last boundary become
		// power, e.g. 4 taps while walking add 4*0.065 = 0.26, and xr_sCharControl clamps the
		// result.
		if(check1/12 == check3)
		{
			xr_GameData.instance.player.powerRate	+= addPower * check2;
			check2	= 0;
			check3++;
		}
		
		if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY &&
			xr_GameData.instance.mainTimer != xr_GameData.instance.mainTimerMax &&
			xr_GameData.instance.player.position.z > -265.0f)
		{
			if (xr_GameData.instance.player.state == SPRISTATE.sSPRI_RUN)
            {
				// Taps are worth less while already running.
				addPower = 0.045f;
			}
			else
			{
				addPower = 0.065f;
			}
			
			if (btnMoveUp)
			{
				Vector2	diff = new Vector2(0,120f) - btnPos;
				if (Mathf.Abs(diff.magnitude) > 0.1f)
				{
					// The button rises a third of the remaining way per tick toward y 120 and
					// snaps when within 0.1.
					btnPos = Vector2.Lerp(btnPos,new Vector2(0,120f),0.4f*0.8334f);
				}
				else
				{
					btnMoveUp = false;
					btnPos = new Vector2(0,120f);
				}
			}
			
			if (btnMoveDown)
			{
				Vector2	diff = new Vector2(0,0) - btnPos;
				if (Mathf.Abs(diff.magnitude) > 0.1f)
				{
					btnPos = Vector2.Lerp(btnPos,new Vector2(0,0),0.2f*0.8334f);
				}
				else
				{
					btnMoveDown = false;
					btnPos = new Vector2(0,0);
				}
			}
			
			// Starting from the 1 set on a press, btnEffect passes 10 after about 72 ticks, which
			// frees the button again.
			btnEffect	= Mathf.Clamp(btnEffect+(0.15f*0.8334f),0.0f,500.0f);
			if (btnEffect > 10.0f)
			{
				btnFlag	= false;
			}
			
			if (xr_GameData.instance.player.state == SPRISTATE.sSPRI_WALK)
			{
				if(changePrint)
				{
					// After a press in WALK the pads slide down to y -100; then changePrint clears
					// and they slide back to 0.
					if (Mathf.Abs((new Vector2(0,-100.0f) - palmPos).magnitude) > 0.1f)
					{
						palmPos = Vector2.Lerp(palmPos,new Vector2(0,-100.0f),0.8f*0.8334f);
					}
					else
					{
						changePrint = false;
						palmPos = new Vector2(0,-100.0f);
					}
				}
				else
				{
					if (Mathf.Abs((new Vector2(0,0) - palmPos).magnitude) > 0.1f)
					{
						palmPos = Vector2.Lerp(palmPos,new Vector2(0,0),0.8f*0.8334f);
					}
					else
					{
						palmPos = new Vector2(0,0);
					}
				}
			}
			
			// From 180, decaying 12.5% per tick takes about 44 ticks to drop below 0.5, when it
			// snaps to 0; while changePrint is set each of those ticks adds about 0.0104 power.
			if(changePosX >= 0.5f)
			{
                if (changePrint)
				{
					xr_GameData.instance.player.powerRate += 0.0125f*0.8334f;
				}
				changePosX = Mathf.Lerp(changePosX, 0.0f, 0.15f*0.8334f);
			}
			else
			{
				changePosX = 0.0f;
			}
			
			// 足の介入画像へ切り替え
			if(touchLeft)
			{
                if(changePrint)
				{
					m_Palm_1 = m_Foot2;
				}
				else
				{
					m_Palm_1 = m_Palm2;
				}
			}
			else
			{
                if(changePrint)
				{
					m_Palm_1 = m_Foot1;
				}
				else
				{
					m_Palm_1 = m_Palm1;
				}
			}
			
			// The left pad's rect has negative width, so it extends leftward from its x and the
			// texture is drawn mirrored; a negative palmPos.y draws the pad lower on screen.
			Vector2 palmPivot1 = new Vector2(60f + changePosX + m_PalmSize.x/2f, 270f - palmPos.y - m_PalmSize.y/2f);
			screenRect1 = new Rect(palmPivot1.x, palmPivot1.y, -m_PalmSize.x, m_PalmSize.y);

			if(touchRight)
			{
				if(changePrint)
				{
					m_Palm_2 = m_Foot2;
				}
				else
				{
					m_Palm_2 = m_Palm2;
				}
			}
			else
			{
                if(changePrint)
				{
					m_Palm_2 = m_Foot1;
				}
				else
				{
					m_Palm_2 = m_Palm1;
				}
			}

			// The right pad mirrors the left about x 240 and moves left by changePosX.
			Vector2 palmPivot2 = new Vector2(420f - changePosX - m_PalmSize.x/2f, 270f - palmPos.y - m_PalmSize.y/2f);
			screenRect2 = new Rect(palmPivot2.x, palmPivot2.y, m_PalmSize.x, m_PalmSize.y);
			
			if (btnPos.y == 120.0f)
			{
				// A fully raised button pulses between 0.9 and 1.1 scale, following a sine at 2000
				// degrees per real second.
				btnEffect1 = Mathf.Sin(Time.realtimeSinceStartup*2000.0f*Mathf.Deg2Rad)/10.0f + 1.0f;
			}
			else
			{
				btnEffect1 = 1.0f;
			}
			Vector2 btnPivot1 = new Vector2(240f - m_ButtonSize.x*btnEffect1/2f, 380f - btnPos.y - m_ButtonSize.y*btnEffect1/2f);
			screenRect3 = new Rect(btnPivot1.x, btnPivot1.y, m_ButtonSize.x*btnEffect1, m_ButtonSize.y*btnEffect1);

			// The ring is centred at 240,270 with scale btnEffect; OnGUI fades it as it grows.
			Vector2 btnPivot2 = new Vector2(240f - m_ButtonSize.x*btnEffect/2f, 270f - m_ButtonSize.y*btnEffect/2f);
			screenRect4 = new Rect(btnPivot2.x, btnPivot2.y, m_ButtonSize.x*btnEffect, m_ButtonSize.y*btnEffect);
		}
		
		++frameCnt;
		
		// The wrap keeps frameCnt small; 3000 is a multiple of the default waitFrame 2 and
		// changeLevel 6, so their cycles stay aligned.
		if (frameCnt%3000 == 0) {
			frameCnt -= 3000;
		}
		
		// Opponent pacing runs only without a real network opponent.
		if( !cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy ) {
			
			// スピードの補正
			float	gap		= speed[level] - xr_GameData.instance.npc.speed;
			// Npc speed climbs 1/200 of the gap per tick toward speed[level], but drops to it at
			// once when at or above it.
			if (gap > 0.001f)
			{
				xr_GameData.instance.npc.speed	+= gap/200.0f;
			}
			else
			{
				xr_GameData.instance.npc.speed	= speed[level];
			}
			
			// 子供がゴールに到達したらスピードを合わせる
			if (xr_GameData.instance.npc.position.z < -265.0f)
			{
				xr_GameData.instance.npc.speed	= xr_GameData.instance.player.speed;
			}
			
			// The training user gets the speed easing but no power rolls or level changes.
			if(cGlobalManager.instance.ActiveUserIndex == (int)ePacketUserIndex.ePU_TRAINING)
			{
				return;
			}
			
			
			// ゲーム中かつ相手がゴールしていない時
			if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY &&
				xr_GameData.instance.mainTimer != xr_GameData.instance.mainTimerMax &&
			    xr_GameData.instance.npc.position.z >= -265.0f)
			{
				// Random.Range(0,2) yields 0 or 1, so this fires on half of the ticks where
				// frameCnt is a multiple of waitFrame, then prob percent of the time; by default a
				// 1 in 4 chance per tick.
				if ((frameCnt%waitFrame) + UnityEngine.Random.Range(0,2) == 0 && UnityEngine.Random.Range(0,100) < prob)
				{
					xr_GameData.instance.npc.powerRate += increaseRun*0.8334f;
				}
				
				if ((frameCnt%changeLevel) == 0)
				{
					float distGap = xr_GameData.instance.npc.position.z - xr_GameData.instance.player.position.z;
					// Scaled to the record's 5.45 units per step, and positive when the npc
					// trails, since both run toward negative z: 20 units behind gives 3.67,
					// between 1 and 10, so level 3 and speed 0.7.
					distGap = distGap*100/545.0f;
					for(int i = 0; i<5;i++)
					{
						// Bounds are strict: a gap exactly on a boundary or beyond ±100 leaves the
						// level unchanged.
						if (distGap>levelGap[i] && distGap<levelGap[i+1])
						{
							level	= i;
						}
					}
				}
				// 僕の方が相手よりゴールへたどり着いていたら一番速くする
				if (xr_GameData.instance.player.position.z < -265.0f)
				{
					level	= 4;
				}
				
				if(xr_GameData.instance.npc.autoPlay)
				{
					level	= 4;
				}
				
				level 					= Mathf.Clamp(level , 0 , 4);
			}
		}
	} // FixedUpdate( )
	
	void Update()
    {
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY 
			|| xr_GameData.instance.mainTimer == xr_GameData.instance.mainTimerMax
			|| xr_GameData.instance.player.position.z < -265.0f)
		{
			return;
		}
		
		if(xr_GameData.instance.pause)
		{
			return;
		}
		
		// マルチ対応
		cInputManager.InputState left  = cInputManager.instance.GetInputStateMulti(new Rect(0, 0, 120, 120));
		cInputManager.InputState right = cInputManager.instance.GetInputStateMulti(new Rect(360, 0, 120, 120));
		cInputManager.InputState button = cInputManager.instance.GetInputStateMulti(new Rect(190, 0, 100, 100));
		
		if(left.Hit)
		{
			if(left.Down)
			{
				deltaFrame	= 0.0f;
				// Taps during the post-press slide are not counted, though they still reset
				// deltaFrame.
				if(changePosX == 0.0f)
				{
					check2++;
					touchLeft	= true;
				}
			}
			if(left.Up)
			{
				touchLeft	= false;
			}
		}
		else
		{
			touchLeft	= false;
		}
		
		if(right.Hit)
		{
			if(right.Down)
			{
				deltaFrame	= 0.0f;
				if(changePosX == 0.0f)
				{
					check2++;
					touchRight	= true;
				}
			}
			if(right.Up)
			{
				touchRight	= false;
			}
		}
		else
		{
			touchRight	= false;
		}

		// 走り状態であれば走り状態を0.8秒伸ばす
		if (xr_GameData.instance.player.state == SPRISTATE.sSPRI_RUN)
		{
			// Counts frame time in Update, so the run lasts 0.8 seconds at any frame rate.
			deltaFrame	+= Time.deltaTime;
			// Because every pad Down zeroes deltaFrame, steady tapping keeps the run going; 0.8 s
			// without a tap returns to WALK.
			if (deltaFrame > 0.8f)
			{
				xr_GameData.instance.player.state	= SPRISTATE.sSPRI_WALK;
			}
		}
		else	// 走り状態でなければ走りの許可＆ボタンフラグがfalseの時にボタンが押された
		{
			if (xr_GameData.instance.readyRun) // ボタンを上げる
			{
				if (btnPos.y == 0.0f)	// 上昇開始
				{
					btnMoveUp	= true;
				}
				
				// btnFlag is set on any hit, but only a fresh Down starts the run.
				if (xr_GameData.instance.player.state != SPRISTATE.sSPRI_RUN
					&& !btnFlag
					&& button.Hit)
				{
					btnFlag	= true;
					if (button.Down)
					{
						changePrint	= true;
						// A press moves the pads 180 sideways, starts the ring at scale 1, drops
						// the button to rest and puts the player into RUN.
						changePosX	= 180.0f;

						deltaFrame	= 0.0f;
						btnEffect	= 1.0f;
						btnPos		= Vector2.zero;
						btnMoveUp	= false;
						btnMoveDown	= false;
						audioBabyPowerUp.Play();
						xr_GameData.instance.player.state	= SPRISTATE.sSPRI_RUN;
					}
				}
			}
			else // スタートに合わせてボタンを下げておく
			{
				// 500 hides the ring until the next press.
				btnEffect	= 500.0f;
				if (btnPos.y == 120.0f)	// 下降開始
				{
					btnMoveDown	= true;
				}
			}
		}
	} // UPDATE( )
	
	// 入力用の画像を表示
	void OnGUI()
    {
		// Drawing happens only in the Repaint pass, using the rectangles from the last
		// FixedUpdate.
		if (Event.current.type != EventType.Repaint)
		{
			return;
		}
		
		
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY 
			|| xr_GameData.instance.mainTimer == xr_GameData.instance.mainTimerMax 
			|| xr_GameData.instance.player.position.z < -265.0f)
		{
			return;
		}

			Graphics.DrawTexture(screenRect1, m_Palm_1);
			Graphics.DrawTexture(screenRect2, m_Palm_2);
			Graphics.DrawTexture(screenRect3, m_Button);
			// The ring's alpha, 0.6 - (btnEffect-1)/2, reaches 0 at btnEffect 2.2, about 10 ticks
			// after a press.
			if (btnEffect != 1.0f && btnEffect < 500.0f)
			{
				Graphics.DrawTexture(screenRect4, m_Button, new Rect(0, 0, 1, 1), 0, 0, 0, 0, new Color(1, 1, 1, 0.6f - (btnEffect - 1.0f)/2f));
			}
	} // OnGUI( )
} // xr_sGameControl
