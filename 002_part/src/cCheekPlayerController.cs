/*
 * Turns one frame of key flags into PlayerState changes for the cCheekPlayer on the same object.
 * Other code fills the flags with setKeyState and then calls process. process advances per-key
 * frame counters, applies movement, action, dash-attack and item keys in that order, then clears
 * the flags, so each press acts for one process only. The counters drive double-tap dash
 * detection, and the immediateApply methods only set the forced-walk fields that
 * cCheekPlayerAnimation reads while idle.
 */
using UnityEngine;

public class cCheekPlayerController : MonoBehaviour 
{
	private cCheekPlayer	m_Player = null;
	
	/// <summary>
	/// Indexed by cheekKey_e; six keys, filled by setKeyState and cleared after each
	/// process.
	/// </summary>
	private bool[]	m_KeyState;
	
	/// <summary>
	/// Frames since each key was last applied. It starts at RESET_PREV_KEY_FRAME and grows by one
	/// per process while keys are caught.
	/// </summary>
	private int[]	m_PrevKeyFrame;
	
	// 키 조작에 따른 캐릭터 상태 처리를 할 것인지 결정, 처리하지 않는다면 캐릭터의 PlayerState는 idle로 리셋한다.
	private bool m_CatchKey = false;
	
	/// <summary>
	/// 30 is above the dash window's upper bound of 10, so a reset counter can never trigger a
	/// dash.
	/// </summary>
	private int RESET_PREV_KEY_FRAME = 30;
	
	// Use this for initialization
	void Start () 
	{
		m_Player = this.GetComponent<cCheekPlayer>();
		
		m_KeyState = new bool[(int)cheekKey_e.ck_max];
		
		m_PrevKeyFrame = new int[(int)cheekKey_e.ck_max];
		
		resetPrevKeyFrame();
	}
	
	public void process()
	{
		// While keys are ignored, every call forces idle and resets the counters, so a dash cannot
		// chain across the gap.
		if( false == m_CatchKey )
		{
			resetPrevKeyFrame();
			
			m_Player.PlayerState = CheekPlayerState_e.ps_idle;
			
			return;
		}
		
		// Counters advance before the updates, so a key applied on back-to-back frames reads 1,
		// which is below the dash window.
		for( int i = 0; i < (int)cheekKey_e.ck_max; ++i )
		{
			m_PrevKeyFrame[i]++;
		}
		
		// Order matters. Movement may set walk or dash first, then attack, avoid or taunt
		// overrides walk, and the dash-attack check sees a dash set this same frame.
		UpdateMoveKeyState();
		UpdateActionKeyState();
		UpdateDashAttackKeyState();
		UpdateItemKeyState();
		
		resetKey();
	}
	
	private void UpdateMoveKeyState()
	{
		if( CheekPlayerState_e.ps_idle != m_Player.PlayerState &&
			CheekPlayerState_e.ps_walk != m_Player.PlayerState )
		{
			return;
		}
		
		if( true == m_KeyState[(int)cheekKey_e.ck_left] ||
			true == m_KeyState[(int)cheekKey_e.ck_right] )
		{
			// 동시에 눌렸을 때
			if( true == m_KeyState[(int)cheekKey_e.ck_left] &&
				true == m_KeyState[(int)cheekKey_e.ck_right] )
			{
				// With both directions held, the one applied last keeps winning, because applying
				// one sets the other's counter to 30. A tie goes to left.
				if( m_PrevKeyFrame[(int)cheekKey_e.ck_left] > 
				m_PrevKeyFrame[(int)cheekKey_e.ck_right] )
				{
					applyRightKey();
				}
				else
				{
					applyLeftKey();
				}
			}
			else if( true == m_KeyState[(int)cheekKey_e.ck_left] )
			{
				applyLeftKey();
			}
			else if( true == m_KeyState[(int)cheekKey_e.ck_right] )
			{
				applyRightKey();
			}
		}
		else
		{
			m_Player.PlayerState = CheekPlayerState_e.ps_idle;
		}
	}
	
	// 왼쪽 키 조작에 따른 상태 처리
	private void applyLeftKey()
	{
		// A dash needs the same direction applied again 2 to 10 frames after its last use. Holding
		// the key reads 1 each frame, so it cannot dash. Example: applied at frame 0, released,
		// pressed at frame 3 reads 3 and dashes. A dash cannot directly follow another dash.
		if( 1 < m_PrevKeyFrame[(int)cheekKey_e.ck_left] && 
		11 > m_PrevKeyFrame[(int)cheekKey_e.ck_left] && 
		true == m_Player.CanUseDash	&& CheekPlayerState_e.ps_dash != m_Player.PrevPlayerState )
		{
			CobDebug.Log( m_Player.PrevPlayerState );
			
			m_Player.PlayerState = CheekPlayerState_e.ps_dash;
		}
		else
		{
			m_Player.PlayerState = CheekPlayerState_e.ps_walk;
		}
		
		m_PrevKeyFrame[(int)cheekKey_e.ck_left] = 0;
		// Pushes the opposite counter out of the dash window.
		m_PrevKeyFrame[(int)cheekKey_e.ck_right] = RESET_PREV_KEY_FRAME;
		
		m_Player.MoveDir = CheekPlayerMoveDirection_e.pmd_left;
	}
	
	// 오른쪽 키 조작에 따른 상태 처리
	private void applyRightKey()
	{
		if( 1 < m_PrevKeyFrame[(int)cheekKey_e.ck_right] && 
		11 > m_PrevKeyFrame[(int)cheekKey_e.ck_right] && 
		true == m_Player.CanUseDash	 && CheekPlayerState_e.ps_dash != m_Player.PrevPlayerState ) 
		{
			CobDebug.Log( m_Player.PrevPlayerState );
			
			m_Player.PlayerState = CheekPlayerState_e.ps_dash;
		}
		else
		{
			m_Player.PlayerState = CheekPlayerState_e.ps_walk;
		}
		
		m_PrevKeyFrame[(int)cheekKey_e.ck_right] = 0;
		m_PrevKeyFrame[(int)cheekKey_e.ck_left] = RESET_PREV_KEY_FRAME;
		
		m_Player.MoveDir = CheekPlayerMoveDirection_e.pmd_right;
	}
	
	private void UpdateActionKeyState()
	{
		if( CheekPlayerState_e.ps_idle == m_Player.PlayerState ||
		(	CheekPlayerState_e.ps_walk == m_Player.PlayerState ) )
		{
			if( true == m_KeyState[(int)cheekKey_e.ck_attack] )
			{
				m_PrevKeyFrame[(int)cheekKey_e.ck_attack] = 0;
			
				m_Player.PlayerState = CheekPlayerState_e.ps_attack;
			}
			else if( true == m_KeyState[(int)cheekKey_e.ck_avoid] )
			{
				m_PrevKeyFrame[(int)cheekKey_e.ck_avoid] = 0;
					
				m_Player.PlayerState = CheekPlayerState_e.ps_avoid;
			}
			else if( true == m_KeyState[(int)cheekKey_e.ck_taunt] && true == m_Player.CanUseTaunt )
			{
				m_PrevKeyFrame[(int)cheekKey_e.ck_taunt] = 0;
					
				m_Player.PlayerState = CheekPlayerState_e.ps_taunt;
			}
		}
		else if( CheekPlayerState_e.ps_attack == m_Player.PlayerState ||
		(	CheekPlayerState_e.ps_avoid == m_Player.PlayerState ) )
		{
			// Chaining from attack or avoid works only once the animation has set
			// CanAttackWhileAttack near the clip end. Attack takes priority over avoid.
			if( true == m_KeyState[(int)cheekKey_e.ck_attack] )
			{
				if( true == m_Player.CanAttackWhileAttack )
				{
					m_PrevKeyFrame[(int)cheekKey_e.ck_attack] = 0;
			
					m_Player.PlayerState = CheekPlayerState_e.ps_attack;
				}
			}
			else if( true == m_KeyState[(int)cheekKey_e.ck_avoid] )
			{
				if( true == m_Player.CanAttackWhileAttack )
				{
					m_PrevKeyFrame[(int)cheekKey_e.ck_avoid] = 0;
					
					m_Player.PlayerState = CheekPlayerState_e.ps_avoid;
				}
			}
		}
	}
	
	private void UpdateDashAttackKeyState()
	{
		if( false == m_Player.CanUseDashAttack )
		{
			return;
		}
		
		if(	CheekPlayerState_e.ps_dash == m_Player.PlayerState &&
			true == m_KeyState[(int)cheekKey_e.ck_attack ] )
		{
			m_Player.DashAttackOn = true;
		}
	}
	
	private void UpdateItemKeyState()
	{
		if( true == m_KeyState[(int)cheekKey_e.ck_item] )
		{
			// Adds 20 on every process where the item key is set, whatever the player state.
			m_Player.AddHealthRate( 20.0f );
		}
	}
	
	public bool CatchKey
	{
		get{ return m_CatchKey; }
		set{ m_CatchKey = value; }
	}
	
	private void resetKey()
	{
		for( int i = 0; i < (int)cheekKey_e.ck_max; ++i )
		{
			m_KeyState[i] = false;
		}
	}
	
	private void resetPrevKeyFrame()
	{
		for( int i = 0; i < (int)cheekKey_e.ck_max; ++i )
		{
			m_PrevKeyFrame[i] = RESET_PREV_KEY_FRAME;
		}
	}
	
	public void setKeyState( bool[] keyState )
	{
		// Copies the first ck_max entries, so the array must hold at least that many. Only the
		// next process reads them before they are cleared.
		for( int i = 0; i < (int)cheekKey_e.ck_max; ++i )
		{
			m_KeyState[i] = keyState[i];
		}
	}
	
	// 왼쪽키 강제 적용
	public void immediateApplyLeftKey()
	{
		// cCheekPlayerAnimation reads these only while the player is idle.
		m_Player.ForceWalkAni = true;
		
		m_Player.ForceWalkDir = CheekPlayerMoveDirection_e.pmd_left;
	}
	
	public void immediateApplyRightKey()
	{
		m_Player.ForceWalkAni = true;
		
		m_Player.ForceWalkDir = CheekPlayerMoveDirection_e.pmd_right;
	}
	
	public void immediateApplyNone()
	{
		m_Player.ForceWalkAni = false;
		
		m_Player.ForceWalkDir = CheekPlayerMoveDirection_e.pmd_stopWait;
	}
	
	public bool[] KeyState
	{
		// Returns the live array, so writes by the caller change the controller's state.
		get{ return m_KeyState; }
	}
	
	public int[] PrevKeyFrame
	{
		get{ return m_PrevKeyFrame; }
	}
}
