/*
 * Drives the legacy Animation clips on this child model from the parent cCheekPlayer's
 * PlayerState, and ends timed states by writing PlayerState back once a clip's own clock runs out.
 * Start sets up every clip and reads the player's speed stat. After that, process must be called
 * each frame. It first handles any freeze that updateAnimation asks for, then picks a clip for a
 * state change in UpdateAnimation, then lets UpdateState move the state on, and last advances
 * m_AniTime. Both steps share m_CurAniName and m_AniTime, a play clock scaled by clip speed that
 * is kept here instead of reading the clip's time.
 */
using UnityEngine;

public class cCheekPlayerAnimation : MonoBehaviour 
{
	/// <summary>
	/// Found on the parent transform in Start; process does nothing while it is null.
	/// </summary>
	private cCheekPlayer	m_Player = null;
	
	/// <summary>
	/// State for which a clip was last chosen. UpdateAnimation only restarts a clip when
	/// PlayerState differs from it, so setting the same state again does not replay the clip.
	/// </summary>
	private CheekPlayerState_e	m_PrevState = CheekPlayerState_e.ps_idle;
	
	private string	m_CurAniName = "idle";
	
	/// <summary>
	/// Seconds played since the last clip change, summed as deltaTime times clip speed. UpdateState
	/// compares it with clip length, and it does not advance while updates are frozen.
	/// </summary>
	private float	m_AniTime = 0.0f;
	
	/// <summary>
	/// Multipliers from InitAnimationSpeed, put back when a freeze ends because the freeze sets the
	/// clip speed to zero.
	/// </summary>
	private float	m_AttackSpeed = 0.0f;
	private float	m_AvoidSpeed = 0.0f;
	private float	m_WalkSpeed = 0.0f;
	
	/// <summary>
	/// Frames spent idle without ForceWalkAni; idle is replayed only after this exceeds 1 +
	/// INIT_SEND_NUM.
	/// </summary>
	private int		m_ForceAniFrameCnt = 0;

	/// <summary>
	/// Speed saved by pauseAnimation for resumeAnimation; m_PrevPause stops a second pause from
	/// overwriting it with zero.
	/// </summary>
	private float	m_PrevPauseSpeed = 0.0f;
	private bool	m_PrevPause = false;
	
	/// <summary>
	/// False while player updates are frozen, so zeroing and restoring the speed each happen only
	/// on the frame of the change.
	/// </summary>
	private bool	m_PrevUpdate = true;
	
	// Use this for initialization
	void Start () 
	{
		// Loop clips repeat; ClampForever clips hold their last pose while UpdateState waits for
		// m_AniTime to reach the clip length.
		this.animation["idle"].wrapMode = WrapMode.Loop;
		this.animation["idle"].speed	= 1.0f;
		
		this.animation["walk"].wrapMode = WrapMode.Loop;
		this.animation["walk"].speed	= 1.0f;
		
		this.animation["attackL"].wrapMode	= WrapMode.ClampForever;
		this.animation["attackL"].speed		= 1.0f;
		
		this.animation["attackR"].wrapMode = WrapMode.ClampForever;
		this.animation["attackR"].speed		= 1.0f;
		
		this.animation["avoid"].wrapMode	= WrapMode.ClampForever;
		this.animation["avoid"].speed		= 1.0f;
		
		this.animation["damageL"].wrapMode	= WrapMode.ClampForever;
		this.animation["damageL"].speed		= 1.0f;
		
		this.animation["damageR"].wrapMode	= WrapMode.ClampForever;
		this.animation["damageR"].speed		= 1.0f;
		
		this.animation["downL"].wrapMode	= WrapMode.ClampForever;
		this.animation["downL"].speed 		= 1.0f;
		
		this.animation["downR"].wrapMode	= WrapMode.ClampForever;
		this.animation["downR"].speed 		= 1.0f;
		
		this.animation["dieL"].wrapMode		= WrapMode.Loop;
		this.animation["dieL"].speed		= 1.0f;
		
		this.animation["dieR"].wrapMode		= WrapMode.Loop;
		this.animation["dieR"].speed		= 1.0f;
		
		this.animation["dashF"].wrapMode	= WrapMode.ClampForever;
		this.animation["dashF"].speed		= 1.0f;
		
		this.animation["dashB"].wrapMode	= WrapMode.ClampForever;
		this.animation["dashB"].speed		= 1.0f;
		
		this.animation["dashattackL"].wrapMode	= WrapMode.ClampForever;
		this.animation["dashattackL"].speed		= 1.0f;
		
		this.animation["dashattackR"].wrapMode	= WrapMode.ClampForever;
		this.animation["dashattackR"].speed		= 1.0f;
		
		this.animation["getupL"].wrapMode		= WrapMode.ClampForever;
		this.animation["getupL"].speed			= 1.0f;
		
		this.animation["getupR"].wrapMode		= WrapMode.ClampForever;
		this.animation["getupR"].speed			= 1.0f;
		
		this.animation["win"].wrapMode		= WrapMode.Loop;
		this.animation["win"].speed			= 1.0f;
		
		this.animation["lose"].wrapMode		= WrapMode.Loop;
		this.animation["lose"].speed		= 1.0f;
		
		this.animation["start"].wrapMode	= WrapMode.Loop;
		this.animation["start"].speed		= 1.0f;
		
		this.animation["backwalk"].wrapMode		= WrapMode.Loop;
		this.animation["backwalk"].speed		= 1.0f;
		
		this.animation["provoke_R"].wrapMode	= WrapMode.ClampForever;
		this.animation["provoke_R"].speed		= 1.0f;
		
		// InitAnimationSpeed reads the player, so this lookup must come first.
		m_Player = this.transform.parent.GetComponent<cCheekPlayer>();
		
		InitAnimationSpeed();
		
		m_CurAniName = "idle";
		this.animation.Play(m_CurAniName);
	}
		
	public void InitAnimationSpeed()
	{
		// Only the base speed is divided by ten before the subtraction, e.g. Speed 60 with base
		// 100 gives 60 - 10 = 50.
		int speed = (m_Player.Speed - cShopItem.instance.getBabyBaseSpeed( cGlobalManager.instance.getBabyWho(m_Player.Index) ) / 10);
		
		float t;
		
		// 공격 애니메이션
		t = 1.0f + ((float)speed / 50.0f) * 0.3f;
		
		// Speeds go back to 1.0 before scaling so repeated calls do not compound.
		this.animation["attackL"].speed = 1.0f;
		this.animation["attackR"].speed = 1.0f;
		this.animation["avoid"].speed 	= 1.0f;
		
		this.animation["attackL"].speed *= t;
		this.animation["attackR"].speed *= t;
		this.animation["avoid"].speed 	*= t;
		
		m_AttackSpeed 	= t;
		m_AvoidSpeed 	= t;
		
		// 걷기 애니메이션
		float accel = 0.5f;
		
		// Walk scales half as steeply through accel 0.5: speed 50 gives 1 + 0.5 * 0.5 = 1.25.
		t = 1.0f + ( (float)(accel * speed) / 50.0f) * 0.5f;
		
		this.animation["walk"].speed 	= t;
		m_WalkSpeed 	= t;
		
		// Keeps a later resumeAnimation from restoring a speed set before this call.
		m_PrevPauseSpeed = this.animation[m_CurAniName].speed;
	}
	
	public void process()
	{
		if( null == m_Player )
		{
			return;
		}

		if( false == m_Player.updateAnimation() )
		{
			if( true == m_PrevUpdate )
			{
				this.animation[m_CurAniName].speed = 0.0f;
				
				m_PrevUpdate = false;
			}
			
			if(	"attackL" == m_CurAniName ||
				"attackR" == m_CurAniName )
			{
				// Attack clips are pinned to AttackHitAniFrame frames of the current deltaTime,
				// e.g. 10 frames at 1/60 s is about 0.167 s. Other clips stay at m_AniTime.
				this.animation[m_CurAniName].time = Time.deltaTime * m_Player.AttackHitAniFrame;
			}
			else
			{
				this.animation[m_CurAniName].time = m_AniTime;
			}
		}
		else
		{
			// The first updating frame after a freeze restores the speed; only attack, avoid and
			// walk get their scaled values.
			if( false == m_PrevUpdate )
			{
				if(	"attackL" == m_CurAniName ||
					"attackR" == m_CurAniName )
				{
					this.animation[m_CurAniName].speed = m_AttackSpeed;
				}
				else if( "avoid" == m_CurAniName )
				{
					this.animation[m_CurAniName].speed = m_AvoidSpeed;
				}
				else if( "walk" == m_CurAniName )
				{
					this.animation[m_CurAniName].speed = m_WalkSpeed;
				}
				else
				{
					this.animation[m_CurAniName].speed = 1.0f;
				}
				
				m_PrevUpdate = true;
			}
			
			// Clip choice runs before UpdateState, so a state set there gets its clip on the next
			// call. m_AniTime advances last, so a new clip already has one frame counted.
			UpdateAnimation();
			UpdateState();
		
			m_AniTime += ( Time.deltaTime * this.animation[m_CurAniName].speed );
		}
	}
	
	private void UpdateState()
	{
		// Idle, walk, die, win, lose and enter are not handled below, so only other code can end
		// them.
		CheekPlayerState_e state = m_Player.PlayerState;
		
		switch( state )
		{
		case CheekPlayerState_e.ps_attack:
		case CheekPlayerState_e.ps_avoid:
			
			// Opens the chain window five frames before the end, e.g. a 0.5 s clip at 1/60 s opens
			// it at about 0.417 s. The controller reads CanAttackWhileAttack to accept a new
			// attack or avoid.
			if( m_AniTime >= (this.animation[m_CurAniName].length - ( 5.0f * Time.deltaTime ) ) )
			{
				m_Player.CanAttackWhileAttack = true;
			}
			
			if( m_AniTime >= this.animation[m_CurAniName].length )
			{
				m_Player.PlayerState = CheekPlayerState_e.ps_idle;
				m_Player.CanAttackWhileAttack = false;
			}
			
			break;
			
		case CheekPlayerState_e.ps_damage:
		case CheekPlayerState_e.ps_dashAttack:
		case CheekPlayerState_e.ps_getup:
		case CheekPlayerState_e.ps_taunt:
			
			if( m_AniTime >= this.animation[m_CurAniName].length )
			{
				m_Player.PlayerState = CheekPlayerState_e.ps_idle;
			}
			
			break;
			
		case CheekPlayerState_e.ps_down:
			
			if( m_AniTime >= this.animation[m_CurAniName].length )
			{
				// Health rate at or below zero leads from down to die; anything else leads to
				// getup.
				if( 0.0f >= m_Player.getHealthRate() )
				{
					m_Player.PlayerState = CheekPlayerState_e.ps_die;
				}
				else
				{
					m_Player.PlayerState = CheekPlayerState_e.ps_getup;
				}
			}
			
			break;
			
		case CheekPlayerState_e.ps_dash:
			
			if( m_AniTime >= this.animation[m_CurAniName].length )
			{
				// The controller sets DashAttackOn during the dash, and it is used up here.
				if( true == m_Player.DashAttackOn )
				{
					m_Player.PlayerState = CheekPlayerState_e.ps_dashAttack;
					m_Player.DashAttackOn = false;
				}
				else
				{
					m_Player.PlayerState = CheekPlayerState_e.ps_idle;
				}
			}
			
			break;
		}
	}
	
	private void UpdateAnimation()
	{
		CheekPlayerState_e state = m_Player.PlayerState;
		
		// An unchanged state keeps its clip. Only a walk whose direction no longer matches its
		// clip falls through to pick walk or backwalk again.
		if( state == m_PrevState )
		{
			if( CheekPlayerState_e.ps_walk == state )
			{
				if( "walk" == m_CurAniName && true == m_Player.isForwardDirection() )
				{
					return;
				}
				
				if( "backwalk" == m_CurAniName && true == m_Player.isBackwardDirection() )
				{
					return;
				}
			}
			else
			{
				if( CheekPlayerState_e.ps_idle == state )
				{
					if( true == m_Player.ForceWalkAni )
					{
						// Walk plays when the left-side player is forced right or the right-side
						// player is forced left. The opposite case gives backwalk, and any other
						// ForceWalkDir leaves the clip as it is.
						if( ( true == m_Player.isLeft && CheekPlayerMoveDirection_e.pmd_right == m_Player.ForceWalkDir )
						 || 	( false == m_Player.isLeft && CheekPlayerMoveDirection_e.pmd_left == m_Player.ForceWalkDir ) )
						{
							if( "walk" != m_CurAniName )
							{
								m_CurAniName = "walk";
								
								this.animation[m_CurAniName].time = 0.0f;
					
								m_AniTime = 0.0f;
								
								this.animation.CrossFade( m_CurAniName, 0.05f );
							}
						}
						else if( ( true == m_Player.isLeft && CheekPlayerMoveDirection_e.pmd_left == m_Player.ForceWalkDir )
						 			|| ( false == m_Player.isLeft && CheekPlayerMoveDirection_e.pmd_right == m_Player.ForceWalkDir ) )
						{
							if( "backwalk" != m_CurAniName )
							{
								m_CurAniName = "backwalk";
								
								this.animation[m_CurAniName].time = 0.0f;
					
								m_AniTime = 0.0f;
								
								this.animation.CrossFade( m_CurAniName, 0.05f );
							}
						}
						
						m_ForceAniFrameCnt = 0;
					}
					else
					{
						++m_ForceAniFrameCnt;
						
						// A gap of 1 + INIT_SEND_NUM frames or fewer without forced input keeps
						// the forced walk clip.
						if( m_ForceAniFrameCnt > ( 1 + cGlobalManager.instance.INIT_SEND_NUM ) )
						{
							if( "idle" != m_CurAniName )
							{
								m_CurAniName = "idle";
								
								this.animation[m_CurAniName].time = 0.0f;
					
								m_AniTime = 0.0f;
						
								this.animation.CrossFade(m_CurAniName, 0.05f);
							}
						}
					}
				}
				
				return;
			}
		}
		
		// Default crossfade. Attack and avoid switch instantly with fade 0, and they, dash and
		// taunt restart their clips at time 0.
		float fade = 0.1f;
		
		switch( state )
		{
		case CheekPlayerState_e.ps_idle:
			
			m_CurAniName = "idle";
			
			break;
			
		case CheekPlayerState_e.ps_walk:
			
			if( true == m_Player.isForwardDirection() )
			{
				m_CurAniName = "walk";
			}
			else
			{
				m_CurAniName = "backwalk";
			}
			
			break;
			
		case CheekPlayerState_e.ps_attack:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "attackL";
			}
			else
			{
				m_CurAniName = "attackR";
			}
			
			this.animation[m_CurAniName].time = 0.0f;
			
			fade = 0.0f;
			
			break;
			
		case CheekPlayerState_e.ps_avoid:
			
			m_CurAniName = "avoid";
			
			this.animation[m_CurAniName].time = 0.0f;
			
			fade = 0.0f;
			
			break;
			
		case CheekPlayerState_e.ps_damage:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "damageL";
			}
			else
			{
				m_CurAniName = "damageR";
			}
			
			break;
			
		case CheekPlayerState_e.ps_down:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "downL";
			}
			else
			{
				m_CurAniName = "downR";
			}
			
			break;
			
		case CheekPlayerState_e.ps_die:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "dieL";
			}
			else
			{
				m_CurAniName = "dieR";
			}
			break;
			
		case CheekPlayerState_e.ps_dash:
			
			if( true == m_Player.isForwardDirection() )
			{
				m_CurAniName = "dashF";
			}
			else
			{
				m_CurAniName = "dashB";
			}
			
			this.animation[m_CurAniName].time = 0.0f;
			
			break;
			
		case CheekPlayerState_e.ps_dashAttack:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "dashattackL";
			}
			else
			{
				m_CurAniName = "dashattackR";
			}
			
			break;
			
		case CheekPlayerState_e.ps_getup:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "getupL";
			}
			else
			{
				m_CurAniName = "getupR";
			}
			
			break;
			
		case CheekPlayerState_e.ps_win:
			
			m_CurAniName = "win";
			
			break;
			
		case CheekPlayerState_e.ps_lose:
			
			m_CurAniName = "lose";
			
			break;
			
		case CheekPlayerState_e.ps_enter:
			
			m_CurAniName = "start";
			
			break;
			
		case CheekPlayerState_e.ps_taunt:
			
			if( true == m_Player.isLeft )
			{
				m_CurAniName = "start";
			}
			else
			{
				m_CurAniName = "provoke_R";
			}
			
			// This wrap mode stays set, so the start clip also clamps when it is later played for
			// ps_enter.
			this.animation[m_CurAniName].wrapMode = WrapMode.ClampForever;
			
			this.animation[m_CurAniName].time = 0.0f;
			
			break;
		}
		
		// Restarting the clock on every state change lets UpdateState time each clip from its
		// start.
		m_AniTime = 0.0f;
		
		this.animation.CrossFade(m_CurAniName, fade);
		
		// Recorded last so the switch runs once per change.
		m_PrevState = state;
	}
	
	public void pauseAnimation()
	{
		if( false == m_PrevPause )
		{
			m_PrevPauseSpeed = this.animation[m_CurAniName].speed;
			
			this.animation[m_CurAniName].speed = 0.0f;
			
			m_PrevPause = true;
		}
	}
	
	public void resumeAnimation()
	{
		if( true == m_PrevPause )
		{
			// The saved speed goes to whichever clip is current now, which may not be the clip
			// that was paused.
			this.animation[m_CurAniName].speed = m_PrevPauseSpeed;
		
			m_PrevPause = false;
		}
	}
	
	public void RewindAnimation()
	{
		// Replays the current clip and its clock without needing a state change.
		m_AniTime = 0.0f;
		
		this.animation[m_CurAniName].time = 0.0f;
		this.animation.Rewind(m_CurAniName);
	}
	
	public string CurAniName
	{
		get{ return m_CurAniName; }
	}
}
