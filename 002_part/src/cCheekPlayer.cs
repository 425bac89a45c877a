/*
 * Controls one of two fighters in a duel along the x axis. Start adds up a power and speed score
 * from one of three sources: the local player's data, the CPU opponent's arcade data, or the
 * network opponent's data. InitBabyData then turns the character id and the speed score into
 * movement speeds, body and hand sizes and the attack hit frame. Each call to process advances the
 * current state by one frame, builds a velocity, cancels it on body or wall contact and writes x
 * back to the transform. On an attack's hit frame the attacker calls checkAttackCollide on its
 * m_EnemyPlayer, so that method always runs on the defender and reads the attacker's power, hand
 * size and state.
 */
using UnityEngine;

public class cCheekPlayer : MonoBehaviour {
	private const float maxPower = 100f;
	private const float minPower = 20f;
	private const float powerDiff = 80f;
	/// <summary>
	/// Damage per plain hit when both powers are equal. maxConst adds damage for each point the
	/// attacker's power exceeds the defender's, and minConst subtracts damage for each point the
	/// defender's power exceeds the attacker's.
	/// </summary>
	private const float baseDec = 17f;
	private const float maxConst = 0.20416665f;
	private const float minConst = -0.0875f;
	public cCheekLoop				m_GameLoop;
	private Transform				m_Transform;
	public float					m_xPosition;
	public cCheekPlayer				m_EnemyPlayer;
	public bool						m_isLeft;
	private int						m_Index;						// 0 is left , 1 is right

	/// <summary>
	/// InitBabyData replaces both values. AttackHitAniFrame keeps the unscaled frame, and
	/// AttackHitFrame gets the speed-scaled frame on which UpdateState tests the hit.
	/// </summary>
	private int						m_AttackHitFrame			= 14;
	private int						m_AttackHitAniFrame			= 14;
	private float					m_WalkSpeed;
	private float					m_DashSpeed;
	private float					m_AttackDist				= 0.47f;
	private float					m_BodySize;
	private float					m_HandSize;
	private Vector3					m_MoveVel;
	
	CheekPlayerState_e				m_State;
	CheekPlayerState_e				m_PrevState;
	public int						m_FrameCnt;
	
	/// <summary>
	/// An incoming hit is dodged only while ps_avoid's frame counter is in 2..22 inclusive.
	/// </summary>
	int								m_AvoidStartFrame			= 2;
	int								m_AvoidEndFrame				= 22;
	/// <summary>
	/// Starts true, so for the first 50 updates any hit this player lands is counted as a counter
	/// attack. After a successful avoid it is set true again and stays true for 50 more updates.
	/// </summary>
	private bool					m_AvoidSuccess				= true;
	
	float 							m_DamageSpeed				= 0.02f;
	/// <summary>
	/// Pushback applies on frames 6..12 inclusive: 7 frames at 0.02 moves the player 0.14 in x.
	/// </summary>
	int								m_DamagePushStartFrame		= 6;
	int								m_DamagePushEndFrame		= 12;
	int								m_DamageWaitFrame			= 4;
	
	float 							m_DownSpeed					= 0.015f;
	int								m_DownPushStartFrame		= 6;
	int								m_DownPushEndFrame			= 12;
	
	CheekPlayerMoveDirection_e		m_MoveDir					= CheekPlayerMoveDirection_e.pmd_nothing;

	int								m_DashStartFrame			= 3;
	int								m_DashEndFrame				= 19;
	
	float							m_DashAttackSpeed			= 0.03f;
	/// <summary>
	/// Forward movement runs on frames 19..37, and the hit is tested once, on frame 23.
	/// </summary>
	int								m_DashAttackStartFrame		= 19;
	int								m_DashAttackEndFrame		= 37;
	int								m_DashAttackHitFrame		= 23;
	int								m_DashDamageWaitFrame		= 4;
	
	private bool					m_ResetHealth				= false;
	private float					m_Health					= maxPower;
	private float					m_MaxHealth					= maxPower;
	
	/// <summary>
	/// Spark spawn offset from the defender's position; checkAttackCollide nudges it along x by 5%
	/// of body size.
	/// </summary>
	private Vector3					m_HitPosition				= new Vector3(0f, 0.3f, -0.1f);
	private int						m_AnimationWaitFrame		= 0;
	private int						m_AnimationFrame			= 0;
	
	private bool					m_DashAttackOn				= false;
	private float					m_BouncePower				= 6f;
	public GameObject				m_SparkParticle;
	private int						m_Power;
	private int						m_Speed;
	private float					m_SpeedRatio;
	
	/// <summary>
	/// Counts updates since the last successful avoid; checked against 50 in UpdateState.
	/// </summary>
	private int						m_AvoidFrame				= 0;
	private cCharacterBoneController	m_BoneController;
	
	private bool					m_CanUseDash;
	private bool					m_CanUseDashAttack;
	private bool					m_CanUseTaunt;
	
	private bool					m_CanAttackWhileAttack		= false;
	private bool					m_ForceWalkAni				= false;
	
	CheekPlayerMoveDirection_e		m_ForceWalkDir				= CheekPlayerMoveDirection_e.pmd_stopWait;
	
	private Vector3					tempPos;
	
	public bool						CanAttackWhileAttack {
		get { return m_CanAttackWhileAttack; }
		set { m_CanAttackWhileAttack = value; }
	}
	
	public bool						ForceWalkAni {
		get { return m_ForceWalkAni; }
		set { m_ForceWalkAni = value; }
	}
	
	public CheekPlayerMoveDirection_e	ForceWalkDir {
		get { return m_ForceWalkDir; }
		set { m_ForceWalkDir = value; }
	}
	
	// Use this for initialization
	void Start () {
		m_MoveDir = CheekPlayerMoveDirection_e.pmd_nothing;
		
		m_Transform = transform;
		m_xPosition = m_Transform.position.x;
		
		if( m_isLeft ) {
			m_Index = 0;
		} else {
			m_Index = 1;
		}
		
		m_BoneController	= GetComponentInChildren<cCharacterBoneController>();
		
		// Stats come from the local client data for the active user, from arcade data for a CPU
		// opponent, or from the network data for a remote opponent.
		if( m_Index == cGlobalManager.instance.ActiveUserIndex ) {
			cGlobalManager.instance.setBabyWho(m_Index, cClientInfo.instance.BabyWho);
			
			var equipList		= cClientInfo.instance.Equip[cClientInfo.instance.BabyWho];
			int basePower		= cShopItem.instance.getBabyBasePower(cClientInfo.instance.BabyWho);
			int baseSpeed		= cShopItem.instance.getBabyBaseSpeed(cClientInfo.instance.BabyWho);
			
			var pkgInfo			= cShopItem.instance.GetPackageInfo(cClientInfo.instance.PackageEquip[cClientInfo.instance.BabyWho] );
			// An id of -1 means no package is equipped, so its bonus is skipped.
			if( -1 != pkgInfo.id ) {
				basePower		+= pkgInfo.power;
				baseSpeed		+= pkgInfo.speed;
			}
			
			for (int i=0; i < equipList.Count; i++) {
				var partsInfo	= cShopItem.instance.GetPartsInfo( cClientInfo.instance.BabyWho, equipList[i] );
				basePower		+= partsInfo.power;
				baseSpeed		+= partsInfo.speed;
			}
			
			basePower			+= cClientInfo.instance.MissionPower;
			baseSpeed			+= cClientInfo.instance.MissionSpeed;
			basePower			+= cClientInfo.instance.ItemPowerPlus;
			baseSpeed			+= cClientInfo.instance.ItemSpeedPlus;
			
			// The ratios multiply the whole sum, including every flat bonus added above, and the
			// cast truncates toward zero.
			basePower			= (int)((float)basePower * cClientInfo.instance.ItemPowerRatio);
			baseSpeed			= (int)((float)baseSpeed * cClientInfo.instance.ItemSpeedRatio);
			
			// The integer division drops the last digit: for example 457 becomes 45.
			m_Power				= basePower / 10;
			m_Speed				= baseSpeed / 10;
			
			m_CanUseDash		= cClientInfo.instance.CanUseDash;
			m_CanUseDashAttack	= cClientInfo.instance.CanUseDashAttack;
			m_CanUseTaunt		= cClientInfo.instance.CanUseTaunt;
			
		} else {
			if( !cGlobalManager.instance.MultiPlay ) {
				cGlobalManager.instance.setBabyWho(m_Index, (int)cArcadeManager.instance.CpuBabyWho);
				
				m_Power			= cShopItem.instance.getBabyAIBasePower((int)cArcadeManager.instance.CpuBabyWho);
				m_Speed			= cShopItem.instance.getBabyAIBaseSpeed((int)cArcadeManager.instance.CpuBabyWho);
				
				// Rotation adds 10 to each raw stat. The cap of 1000 is applied before dividing by
				// 10, so the CPU's stats top out at 100 here.
				m_Power			+= 10 * cGlobalManager.instance.Rotation;
				m_Speed			+= 10 * cGlobalManager.instance.Rotation;
				
				if( m_Speed > 1000 ) m_Speed = 1000;
				if( m_Power > 1000 ) m_Power = 1000;
				
				m_Power /= 10;
				m_Speed /= 10;
				
				m_CanUseDash		= false;
				m_CanUseDashAttack	= false;
				m_CanUseTaunt		= false;
				
				if( cGlobalManager.instance.BossStage ) {
					// Rotation 1 gives 1.20, and each further rotation adds 0.015. Any rotation
					// above 20 is fixed at 1.50, so rotation 21 gives a maximum health of 150.
					float ratio = 1.20f + (cGlobalManager.instance.Rotation - 1) * 0.015f;
					if( cGlobalManager.instance.Rotation > 20 ) ratio = 1.50f;
					
					m_MaxHealth		= (int)( maxPower * ratio );
					m_Health		= (int)( maxPower * ratio );
					// The boss multipliers apply after the cap, so a boss can reach 120 power or
					// speed.
					m_Speed			= (int)(m_Speed * 1.20f);
					m_Power			= (int)(m_Power * 1.20f);
					
					m_CanUseDash		= true;
					m_CanUseDashAttack	= true;
					m_CanUseTaunt		= true;
				}
			} else {
				cGlobalManager.instance.setBabyWho(m_Index, cNetworkClient.instance.m_NetworkBabyWho);
				
				var equipList		= cNetworkClient.instance.m_NetworkEquip;
				int basePower		= cShopItem.instance.getBabyBasePower(cNetworkClient.instance.m_NetworkBabyWho);
				int baseSpeed		= cShopItem.instance.getBabyBaseSpeed(cNetworkClient.instance.m_NetworkBabyWho);
				
				var pkgInfo			= cShopItem.instance.GetPackageInfo( cNetworkClient.instance.m_NetworkPkgEquip );
				if( -1 != pkgInfo.id ) {
					basePower		+= pkgInfo.power;
					baseSpeed		+= pkgInfo.speed;
				}
				
				for (int i=0; i < equipList.Count; i++) {
					var partsInfo	= cShopItem.instance.GetPartsInfo( cNetworkClient.instance.m_NetworkBabyWho, equipList[i] );
					basePower		+= partsInfo.power;
					baseSpeed		+= partsInfo.speed;
				}
				
				basePower			+= cNetworkClient.instance.m_NetworkMissionPower;
				baseSpeed			+= cNetworkClient.instance.m_NetworkMissionSpeed;
				basePower			+= cNetworkClient.instance.m_NetworkItemPowerPlus;
				baseSpeed			+= cNetworkClient.instance.m_NetworkItemSpeedPlus;
				
				basePower			= (int)((float)basePower * cNetworkClient.instance.m_NetworkItemPowerRatio);
				baseSpeed			= (int)((float)baseSpeed * cNetworkClient.instance.m_NetworkItemSpeedRatio);
				
				m_Power				= basePower / 10;
				m_Speed				= baseSpeed / 10;
				
				m_CanUseDash		= cNetworkClient.instance.m_NetworkCanUseDash;
				m_CanUseDashAttack	= cNetworkClient.instance.m_NetworkCanUseDashAttack;
				m_CanUseTaunt		= cNetworkClient.instance.m_NetworkCanUseTaunt;
			}
		}
		
		InitBabyData();
	}
	
	/// <summary>
	/// Reads the character id recorded in Start, so Start's setBabyWho call must come first. Power
	/// and speed must also be set before this runs.
	/// </summary>
	public void InitBabyData() {
		int babyWho			= cGlobalManager.instance.getBabyWho(m_Index);
		// Default hit frame; only character 4 overrides it with 17.
		m_AttackHitFrame	= 12;
		
		// An id outside 0..5 leaves walk and dash speed and both sizes at their existing values,
		// which are zero unless set earlier, and leaves bounce power unchanged.
		switch( babyWho ) {
		case	0 :
			m_WalkSpeed			= 0.013f;
			m_DashSpeed			= 0.065f;
			m_BodySize			= 0.34f;
			m_HandSize			= 0.61f;
			m_BouncePower		= 6f;
			break;
		case	1 :
			m_WalkSpeed			= 0.015f;
			m_DashSpeed			= 0.075f;
			m_BodySize			= 0.31f;
			m_HandSize			= 0.57f;
			m_BouncePower		= 4f;
			break;
		case	2 :
			m_WalkSpeed			= 0.013f;
			m_DashSpeed			= 0.065f;
			m_BodySize			= 0.34f;
			m_HandSize			= 0.61f;
			m_BouncePower		= 6f;
			break;
		case	4 :
			m_WalkSpeed			= 0.01f;
			m_DashSpeed			= 0.05f;
			
			m_AttackHitFrame	= 17;
			m_BodySize			= 0.38f;
			m_HandSize			= 0.71f;
			m_BouncePower		= 9f;
			break;
		case	5 :
			m_WalkSpeed			= 0.012f;
			m_DashSpeed			= 0.06f;
			
			m_BodySize			= 0.36f;
			m_HandSize			= 0.66f;
			m_BouncePower		= 7f;
			break;
		case	3 :
			m_WalkSpeed			= 0.015f;
			m_DashSpeed			= 0.075f;
			m_BodySize			= 0.31f;
			m_HandSize			= 0.57f;
			m_BouncePower		= 4f;
			break;
		}
		
		// Speeds start at half their listed values. Each 50 speed points above the character's
		// base speed adds 30% to dash speeds and 50% to walk speed.
		float ratio				= 0.8f / 1.6f;
		int diffSpeed			= m_Speed - cShopItem.instance.getBabyBaseSpeed(babyWho) / 10;
		
		// Example: with diffSpeed 10, the ratio is 0.5 * 1.06 = 0.53, so a dash speed of 0.065
		// becomes about 0.0345.
		ratio 					*= 1.0f + ((float)diffSpeed / 50f) * 0.3f;
		m_DashSpeed				*= ratio;
		m_DashAttackSpeed		*= ratio;
		
		ratio					= 0.8f / 1.6f;
		// With diffSpeed 10, the ratio is 0.5 * 1.1 = 0.55, so a walk speed of 0.013 becomes
		// 0.00715.
		ratio					*= 1.0f + ((float)diffSpeed / 50f) * 0.5f;
		m_WalkSpeed				*= ratio;
		m_SpeedRatio			= 1.0f + ((float)diffSpeed / 50f) * 0.3f;
		
		m_AttackHitAniFrame		= m_AttackHitFrame;
		// Faster characters land the hit earlier. Example: 12 / 1.06 = 11.3, truncated to 11,
		// while a diffSpeed of 100 gives 12 / 1.6 = 7.5, truncated to 7.
		m_AttackHitFrame		= (int)((float)m_AttackHitFrame / m_SpeedRatio);
		// The hit is compared to the frame counter after it is incremented, so it can never match
		// 0. A value of 0 is therefore raised to 1.
		if( m_AttackHitFrame == 0 ) m_AttackHitFrame = 1;
	}
	
	/// <summary>
	/// Order matters. The state builds this frame's velocity first, the collision checks may then
	/// zero it, and only then is x moved. Only x of the transform is written; y and z are kept.
	/// </summary>
	public void process () {
		UpdateState();
		
		CheckCollidePlayer();
		CheckCollideWall();
		
		m_xPosition		+= m_MoveVel.x;
		
		tempPos			= m_Transform.position;
		tempPos.x		= m_xPosition;
		m_Transform.position	= tempPos;
	}
	
	private void UpdateState() {
		// Velocity is rebuilt from zero every frame, so nothing carries over between frames.
		m_MoveVel		= Vector3.zero;

		// Counts down the counter-attack window opened by a successful avoid. It is cleared on the
		// 51st update after m_AvoidFrame was reset.
		if( m_AvoidSuccess ) {
			m_AvoidFrame++;
			if( 50 < m_AvoidFrame ) {
				m_AvoidSuccess	= false;
			}
		}
		
		switch( m_State ) {
		case	CheekPlayerState_e.ps_idle :
			m_MoveDir	= CheekPlayerMoveDirection_e.pmd_stopWait;
			m_FrameCnt++;
			break;
		case	CheekPlayerState_e.ps_walk :
		case	CheekPlayerState_e.ps_backwalk :
			// pmd_left adds to x and pmd_right subtracts. Any other direction leaves the walk
			// states standing still.
			if( m_MoveDir == CheekPlayerMoveDirection_e.pmd_left ) {
				m_MoveVel.x		+= m_WalkSpeed;
			} else if( m_MoveDir == CheekPlayerMoveDirection_e.pmd_right ) {
				m_MoveVel.x		-= m_WalkSpeed;
			}
			m_FrameCnt++;
			break;
		case	CheekPlayerState_e.ps_attack :
			m_FrameCnt++;
			// Equality means the hit is tested exactly once per attack. That holds unless the
			// state is re-entered, which resets the frame counter to 0.
			if( m_AttackHitFrame == m_FrameCnt ) {
				m_EnemyPlayer.checkAttackCollide();
			}
			break;
		case	CheekPlayerState_e.ps_avoid :
			m_FrameCnt++;
			break;
		case	CheekPlayerState_e.ps_damage :
			m_FrameCnt++;
			movePlayerByFrame(m_FrameCnt, m_DamagePushStartFrame, m_DamagePushEndFrame, m_DamageSpeed);
			break;
		case	CheekPlayerState_e.ps_down :
			m_FrameCnt++;
			// The knockdown lands on frame 24: camera shake scaled by this character's bounce
			// power, plus a vibration.
			if( m_FrameCnt == 24 ) {
				m_GameLoop.ShakeCamera(m_BouncePower);
				cDeviceManager.Vibrate();
			}
			movePlayerByFrame(m_FrameCnt, m_DownPushStartFrame, m_DownPushEndFrame, m_DownSpeed);
			break;
		case	CheekPlayerState_e.ps_dash :
			m_FrameCnt++;
			movePlayerByFrameWithDir(m_FrameCnt, m_DashStartFrame, m_DashEndFrame, m_DashSpeed);
			break;
		case	CheekPlayerState_e.ps_dashAttack :
			m_FrameCnt++;
			if( m_DashAttackHitFrame == m_FrameCnt ) {
				m_EnemyPlayer.checkAttackCollide();
			}
			
			// Direction is forced forward every frame, so the dash attack always travels toward
			// the opponent whatever direction was set before.
			setForwardDirection();
			movePlayerByFrameWithDir(m_FrameCnt, m_DashAttackStartFrame, m_DashAttackEndFrame, m_DashAttackSpeed);
			break;
		default :
			m_FrameCnt++;
			break;
		}
	}
	
	/// <summary>
	/// Pushes the player toward its own side during the frame window inclusive of both ends. The
	/// direction is also set, so the wall check treats the pushback as backward motion.
	/// </summary>
	private void movePlayerByFrame(int curFrame, int startFrame, int endFrame, float moveSpeed) {
		if( (startFrame <= curFrame) && (endFrame >= curFrame ) ) {
			if( m_isLeft ) {
				m_MoveDir			= CheekPlayerMoveDirection_e.pmd_left;
				m_MoveVel.x			+= moveSpeed;
			} else {
				m_MoveDir			= CheekPlayerMoveDirection_e.pmd_right;
				m_MoveVel.x			-= moveSpeed;
			}
		}
	}
	
	/// <summary>
	/// Moves along m_MoveDir during the window. Any direction other than pmd_left, including
	/// pmd_nothing and pmd_stopWait, moves toward negative x.
	/// </summary>
	private void movePlayerByFrameWithDir(int curFrame, int startFrame, int endFrame, float moveSpeed) {
		if( (startFrame <= curFrame) && (endFrame >= curFrame ) ) {
			if( m_MoveDir == CheekPlayerMoveDirection_e.pmd_left ) {
				m_MoveVel.x			+= moveSpeed;
			} else {
				m_MoveVel.x			-= moveSpeed;
			}
		}
	}
		
	private void CheckCollidePlayer() {
		// Only forward motion is blocked by the opponent, so moving away is always allowed.
		if( false == isForwardDirection() ) {
			return;
		}
		
		float currentDist		= Mathf.Abs(m_xPosition - m_EnemyPlayer.m_xPosition);
		// Stops once the distance drops to the average of the two body sizes. Example: 0.34 and
		// 0.31 stop at a distance of 0.325 or less.
		if( BodySize + m_EnemyPlayer.BodySize >= currentDist * 2.0f ) {
			m_MoveVel.x			= 0f;
		}
	}
	
	private void CheckCollideWall() {
		if( false == isBackwardDirection() ) {
			return;
		}
		
		// Tests the position before this frame's step, so x can end one step past 1.5 before
		// further backward motion is stopped.
		if( 1.5f < Mathf.Abs(m_xPosition) ) {
			m_MoveVel.x			= 0f;
		}
	}
	
	/// <summary>
	/// Runs on the defender. Power and BodySize are this player's, while m_EnemyPlayer is the
	/// attacker whose state picks the damage type.
	/// </summary>
	public void checkAttackCollide() {
		// A player who is down, dead or getting up cannot be hit.
		if( m_State == CheekPlayerState_e.ps_down || m_State == CheekPlayerState_e.ps_die || m_State == CheekPlayerState_e.ps_getup ) return;
		
		// Inside the avoid window the hit is fully ignored, whether or not a counter is recorded.
		// Only the active user, or a dummy network player, has its avoid counted and its counter
		// window opened.
		if( m_State == CheekPlayerState_e.ps_avoid && (m_AvoidStartFrame <= m_FrameCnt) && (m_AvoidEndFrame >= m_FrameCnt ) ) {
			if( m_Index == cGlobalManager.instance.ActiveUserIndex ) {
				m_AvoidSuccess		= true;
				
				m_AvoidFrame		= 0;
				cGlobalManager.instance.AvoidCnt++;
			} else if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy ) {
				m_AvoidSuccess		= true;
				
				m_AvoidFrame		= 0;
				cDummyManager.instance.AvoidCnt++;
			}
			return;
		}
		
		if( inAttackRange() ) {
			CheekPlayerState_e enemyPlayerState	= m_EnemyPlayer.PlayerState;
			int reduceValue;
			
			// Example: a defender at 50 against an attacker at 30 takes ceil(-1.75 + 17) = 16.
			// Swapped, the defender takes ceil(4.08 + 17) = 22. Equal powers give 17.
			if( m_Power > m_EnemyPlayer.Power ) {
				reduceValue 		= Mathf.CeilToInt((float)(m_Power - m_EnemyPlayer.m_Power) * minConst + baseDec);
			} else {
				reduceValue 		= Mathf.CeilToInt((float)(m_EnemyPlayer.m_Power - m_Power) * maxConst + baseDec);
			}
			
			// A plain attack knocks down only when health reaches 0 or below. Both fighters freeze
			// for the same number of frames through waitAnimation.
			if( enemyPlayerState == CheekPlayerState_e.ps_attack ) {
				m_Health					-= reduceValue;
				waitAnimation( m_DamageWaitFrame );
				m_EnemyPlayer.waitAnimation( m_DamageWaitFrame );
				
				if( m_Health <= 0 ) {
					PlayerState				= CheekPlayerState_e.ps_down;
				} else {
					PlayerState				= CheekPlayerState_e.ps_damage;
				}
				m_DashAttackOn				= false;
			} else if( enemyPlayerState == CheekPlayerState_e.ps_dashAttack ) {
				m_Health					-= reduceValue * 2;
				waitAnimation( m_DashDamageWaitFrame );
				m_EnemyPlayer.waitAnimation( m_DashDamageWaitFrame );
				PlayerState				= CheekPlayerState_e.ps_down;
				m_DashAttackOn				= false;
			}
			
			// Hit statistics are credited to the attacker, and count as a counter when the
			// attacker's avoid window is still open.
			if( m_EnemyPlayer.m_Index == cGlobalManager.instance.ActiveUserIndex ) {
				cGlobalManager.instance.AttackCnt++;
				if( m_EnemyPlayer.AvoidSuccess ) {
					cGlobalManager.instance.CounterAttackCnt++;
				}
			} else if( cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy ) {
				cDummyManager.instance.AttackCnt++;
				if( m_EnemyPlayer.AvoidSuccess ) {
					cDummyManager.instance.CounterAttackCnt++;
				}
			}
			
			// If the attacker was in neither attack state, health is unchanged, but sounds,
			// statistics and the spark still play.
			if( m_Health <= 0 ) {
				cSoundManager.instance.playSound( cSoundManager.instance.getBabyVoiceFallDead(m_Index) );
			} else {
				cSoundManager.instance.playSound( cSoundManager.instance.getBabyVoiceDamage(m_Index) );
			}
			
			cSoundManager.instance.playSound( cSoundManager.instance.getHitSound() );
			if( m_Index == cGlobalManager.instance.ActiveUserIndex ) {
				cDeviceManager.Vibrate();
			}
			
			Vector3 hitAdjustPos;
			if( m_isLeft ) {
				hitAdjustPos	= new Vector3(m_BodySize * 0.05f, 0f, 0f);
			} else {
				hitAdjustPos	= new Vector3(-m_BodySize * 0.05f, 0f, 0f);
			}
			Instantiate(m_SparkParticle, m_Transform.position + m_HitPosition + hitAdjustPos, Quaternion.identity);
		}
	}

	/// <summary>
	/// Assigning a state also keeps the hand scale, the frame counter and the attack or avoid
	/// totals in step. Setting the same state again is usually a no-op.
	/// </summary>
	public CheekPlayerState_e PlayerState {
		get { return m_State; }
		set {
			// A real change resets the frame counter, so every state's frame windows count from 0,
			// and clears the attack-while-attack flag.
			if( value != m_State ) {
				if( m_Index == cGlobalManager.instance.ActiveUserIndex ) {
					if( CheekPlayerState_e.ps_attack == value || CheekPlayerState_e.ps_dashAttack == value ) {
						cGlobalManager.instance.AttackTotal++;
					} else if( CheekPlayerState_e.ps_avoid == value ) {
						cGlobalManager.instance.AvoidTotal++;
					}
				}
				
				if( CheekPlayerState_e.ps_attack == value || CheekPlayerState_e.ps_dashAttack == value ) {
					m_BoneController.m_HandScale		= 1.2f;
				} else {
					m_BoneController.m_HandScale		= 1f;
				}
				m_FrameCnt								= 0;
				m_CanAttackWhileAttack					= false;
			} else {
				// Re-entering attack or avoid restarts it: the animation is rewound and the frame
				// counter reset, so the hit frame or avoid window plays again.
				if( value == CheekPlayerState_e.ps_attack || value == CheekPlayerState_e.ps_avoid ) {
					if( m_Index == cGlobalManager.instance.ActiveUserIndex ) {
						if( value == CheekPlayerState_e.ps_attack || value == CheekPlayerState_e.ps_dashAttack ) {
							cGlobalManager.instance.AttackTotal++;
						} else if( value == CheekPlayerState_e.ps_avoid ) {
							cGlobalManager.instance.AvoidTotal++;
						}
					}
					
					var anim	= GetComponentInChildren<cCheekPlayerAnimation>();
					anim.RewindAnimation();
					m_FrameCnt	= 0;
					m_CanAttackWhileAttack					= false;
				}
			}
			// This runs even when the state did not change, so a repeated assignment makes
			// PrevPlayerState equal to the current state.
			m_PrevState = m_State;
			m_State = value;
		}
	}
	
	public CheekPlayerState_e PrevPlayerState {
		get { return m_PrevState; }
	}
	
	public bool	isLeft {
		get { return m_isLeft; }
	}
	
	/// <summary>
	/// Called on the defender, so it uses the defender's body and the attacker's hand. Example:
	/// (0.34 + 0.61) * 0.5 = 0.475.
	/// </summary>
	public bool inAttackRange() {
		float RealAttackDist		= (BodySize + m_EnemyPlayer.HandSize) * 0.5f;
		float CurrentDist			= Mathf.Abs(m_xPosition - m_EnemyPlayer.m_xPosition);
		
		if( RealAttackDist >= CurrentDist - float.Epsilon ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Twice the plain attack reach, with no halving: 0.95 for the same sizes.
	/// </summary>
	public bool inDashAttackRange() {
		float RealAttackDist		= BodySize + m_EnemyPlayer.HandSize;
		float CurrentDist			= Mathf.Abs(m_xPosition - m_EnemyPlayer.m_xPosition);
		
		if( RealAttackDist >= CurrentDist - float.Epsilon ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// True when at least 1.5 times the sum of sizes apart, which is the reverse sense of the range
	/// checks above.
	/// </summary>
	public bool inTauntRange() {
		float RealAttackDist		= (BodySize + m_EnemyPlayer.HandSize) * 1.5f;
		float CurrentDist			= Mathf.Abs(m_xPosition - m_EnemyPlayer.m_xPosition);
		
		if( RealAttackDist <= CurrentDist + float.Epsilon ) {
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Forward is pmd_right for the left player and pmd_left for the right player;
	/// isBackwardDirection is the mirror of this.
	/// </summary>
	public bool isForwardDirection() {
		if( true == m_isLeft ) {
			if( CheekPlayerMoveDirection_e.pmd_right == m_MoveDir ) {
				return true;
			}
		} else {
			if( CheekPlayerMoveDirection_e.pmd_left == m_MoveDir ) {
				return true;
			}
		}
		return false;
	}
	
	public bool isBackwardDirection() {
		if( true == m_isLeft ) {
			if( CheekPlayerMoveDirection_e.pmd_left == m_MoveDir ) {
				return true;
			}
		} else {
			if( CheekPlayerMoveDirection_e.pmd_right == m_MoveDir ) {
				return true;
			}
		}
		return false;
	}	
	
	private void setForwardDirection() {
		if( m_isLeft ) {
			m_MoveDir		= CheekPlayerMoveDirection_e.pmd_right;
		} else {
			m_MoveDir		= CheekPlayerMoveDirection_e.pmd_left;
		}
	}
		
	/// <summary>
	/// Returns the current health value in the same units as getMaxHealth, not a fraction.
	/// </summary>
	public float	getHealthRate() {
		return m_Health;
	}
	
	public float	getMaxHealth() {
		return m_MaxHealth;
	}
	
	/// <summary>
	/// Makes AddHealthRate work only once for this instance; later calls do nothing.
	/// </summary>
	public bool m_UsedItem = false;
	public void AddHealthRate(float health) {
		if( m_UsedItem ) {
			return;
		}
		m_UsedItem = true;
		
		m_Health			+= health;
		// Only the upper bound is enforced, so a negative argument can take health below 0.
		if( m_MaxHealth < m_Health ) {
			m_Health		= m_MaxHealth;
		}
	}
	
	public void setMaxHealth(float health) {
		m_MaxHealth			= health;
	}
	
	/// <summary>
	/// Sets the flag so other code can see the refill through ResetHealth and clear it.
	/// </summary>
	public void resetHealthRate() {
		m_Health			= m_MaxHealth;
		m_ResetHealth		= true;
	}
	
	public bool ResetHealth {
		get { return m_ResetHealth; }
		set { m_ResetHealth	= value; }
	}
	
	public CheekPlayerMoveDirection_e MoveDir {
		get { return m_MoveDir; }
		set { m_MoveDir	= value; }
	}
	
	/// <summary>
	/// Starts a freeze of waitFrame frames.
	/// </summary>
	public void	waitAnimation(int waitFrame) {
		m_AnimationWaitFrame	= waitFrame;
		m_AnimationFrame		= 0;
	}
	
	/// <summary>
	/// Returns false while frozen and true otherwise. Example: after waitAnimation(4), the next
	/// four calls return false (the fourth clears the wait) and the fifth returns true.
	/// </summary>
	public bool   updateAnimation() {
		if( m_AnimationWaitFrame > 0 ) {
			m_AnimationFrame++;
			if( m_AnimationWaitFrame <= m_AnimationFrame ) {
				m_AnimationWaitFrame	= 0;
			}
			return false;
		}
		return true;
	}
	
	public bool DashAttackOn {
		get { return m_DashAttackOn; }
		set { m_DashAttackOn	= value; }
	}
	
	public float AttackDist {
		get	{ return m_AttackDist; }
	}
	
	public float BodySize {
		get { return m_BodySize; }
	}
	
	public float HandSize {
		get { return m_HandSize; }
	}
	
	public int	Index {
		get	{ return m_Index; }
	}
	
	public bool AvoidSuccess {
		get { return m_AvoidSuccess; }
	}

	public int Power {
		get { return m_Power; }
		set { m_Power	= value; }
	}
	
	public int Speed {
		get { return m_Speed; }
		set { m_Speed	= value; }
	}
	
	public int	AttackHitFrame {
		get { return m_AttackHitFrame; }
	}
	
	public int	AttackHitAniFrame {
		get { return m_AttackHitAniFrame; }
	}
	
	public bool	CanUseDash {
		get { return m_CanUseDash; }
	}
	
	public bool	CanUseDashAttack {
		get { return m_CanUseDashAttack; }
	}
	
	public bool	CanUseTaunt {
		get { return m_CanUseTaunt; }
	}
}
