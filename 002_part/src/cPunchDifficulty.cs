/*
 * Holds the per-stage tuning that the punch game reads through a scene-wide singleton: spawn
 * delay, how long each target kind stays up, lives, clear count, spawn odds, hit and miss scores
 * and timing windows. Start picks one of two setups from cGlobalManager's mode flag. In actual
 * mode, counts, odds and scores come from a per-stage table and the timings from piecewise linear
 * formulas of the stage number. Otherwise both come from a fixed table for stages 1 to 10. Both
 * setups end by deriving the good and cool timing windows.
 */
using UnityEngine;

public class cPunchDifficulty : MonoBehaviour {
	public float	m_CreateDelay;//오브젝트 생성 딜레이 시간
	public float	m_PunchStayTime;//멈춰있는 시간
	public float	m_NormalStayTime;//일반 똥이 멈춰있는 시간
	public float   m_BombStayTime; //폭탄똥이 멈춰있는 시간
	public float	m_AttackStayTime;//공격만 하는 똥의 대기시간
	
	public int		m_DefaultCount;//라이프
	public int		m_ClearCount;//몇 번 맞추면 성공인지
	/// <summary>
	/// Normal and punch percents are read as bands of a 0 to 99 roll, and the rest of 100 goes to
	/// bombs: stage 1 gives 70 normal, 20 punch and 10 bomb.
	/// </summary>
	public int		m_NormalPercent;//일반 똥아 나올 확률
	public int		m_PunchPercent;//공격만 하는 똥이 나올 확률
	public int		m_HitScoreA;//일반 레벨
	public int		m_HitScoreB;//좋아요
	public int		m_HitScoreC;//쿨해요
	public int		m_AvoidScore;//회피 점수
	public int		m_HitMissScore;//똥을 맞췄는데 버튼을 안 눌렀을 때
	public int		m_AvoidMissScore;//똥을 안 맞췄는데 어떤 버튼을 눌렀을 때
	public int		m_BombMissScore;//폭탄똥을 못 맞췄을 때
	public float   m_GoodTimeLimit; //일반타일 최소 타이밍 타이트하게 맞춰서
	public float   m_CoolTimeLimit; //일반타일 최소 타이밍 조금타이트하게 맞춰서	
	

    static cPunchDifficulty	s_Instance = null;
	/// <summary>
	/// Looks the component up with FindObjectOfType on first use and caches it. If none is in the
	/// scene it stays null, and the search repeats on the next access.
	/// </summary>
	static public cPunchDifficulty instance
	{
		get
		{
			if (null == s_Instance)
			{
		        s_Instance = FindObjectOfType(typeof(cPunchDifficulty)) as cPunchDifficulty;
			}
			return s_Instance;
		}
	}
	// Use this for initialization
	void Start () {
		// Everything is set once here, so the stage and mode must already be set on cGlobalManager
		// when this component starts.
		if (cGlobalManager.instance.ActualMode)
			InitActualMode();
		else
			InitNonActualMode();
	}

	/// <summary>
	/// The switch sets counts, odds, scores and bomb stay time. The other four timing values come
	/// only from the stage formulas below.
	/// </summary>
	void InitActualMode()
	{
		// Stages past 10, and any below 1, land in default, so from stage 11 on only the timings
		// keep changing.
		switch (cGlobalManager.instance.Stage)
		{
			case 1:
				m_BombStayTime = 0.3f;	
				m_DefaultCount = 5;		
				m_ClearCount = 10;		
				m_NormalPercent =  70;	
				m_PunchPercent = 20;	
				m_HitScoreA = 30;		
				m_HitScoreB = 40;		
				m_HitScoreC =  50;		
				m_AvoidScore = 50;		
				m_HitMissScore = 30;	
				m_AvoidMissScore = 50;	
				m_BombMissScore =  15;	
				break;
			case 2:
				m_BombStayTime = 0.3f;
				m_DefaultCount = 5;
				m_ClearCount = 11;
				m_NormalPercent = 68;
				m_PunchPercent = 21;
				m_HitScoreA = 40;
				m_HitScoreB = 50;
				m_HitScoreC = 60;
				m_AvoidScore = 60;
				m_HitMissScore = 40;
				m_AvoidMissScore = 60;
				m_BombMissScore = 20;
				break;
			case 3:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 4;
				m_ClearCount = 12;
				m_NormalPercent = 66;
				m_PunchPercent = 23;
				m_HitScoreA = 60;
				m_HitScoreB = 70;
				m_HitScoreC = 80;
				m_AvoidScore = 80;
				m_HitMissScore = 60;
				m_AvoidMissScore = 80;
				m_BombMissScore = 30;
				break;
			case 4:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 4;
				m_ClearCount = 13;
				m_NormalPercent = 60;
				m_PunchPercent = 28;
				m_HitScoreA = 80;
				m_HitScoreB = 90;
				m_HitScoreC = 100;
				m_AvoidScore = 100;
				m_HitMissScore = 80;
				m_AvoidMissScore = 100;
				m_BombMissScore = 40;
				break;
			case 5:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 4;
				m_ClearCount = 14;
				m_NormalPercent = 58;
				m_PunchPercent = 29;
				m_HitScoreA = 100;
				m_HitScoreB = 110;
				m_HitScoreC = 120;
				m_AvoidScore = 120;
				m_HitMissScore = 100;
				m_AvoidMissScore = 120;
				m_BombMissScore = 50;
				break;
			case 6:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 4;
				m_ClearCount = 15;
				m_NormalPercent = 56;
				m_PunchPercent = 30;
				m_HitScoreA = 120;
				m_HitScoreB = 130;
				m_HitScoreC = 140;
				m_AvoidScore = 140;
				m_HitMissScore = 120;
				m_AvoidMissScore = 140;
				m_BombMissScore = 60;
				break;
			case 7:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 3;
				m_ClearCount = 16;
				m_NormalPercent = 50;
				m_PunchPercent = 35;
				m_HitScoreA = 150;
				m_HitScoreB = 160;
				m_HitScoreC = 170;
				m_AvoidScore = 170;
				m_HitMissScore = 150;
				m_AvoidMissScore = 170;
				m_BombMissScore = 75;
				break;
			case 8:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 3;
				m_ClearCount = 17;
				m_NormalPercent = 48;
				m_PunchPercent = 36;
				m_HitScoreA = 180;
				m_HitScoreB = 190;
				m_HitScoreC = 200;
				m_AvoidScore = 200;
				m_HitMissScore = 180;
				m_AvoidMissScore = 200;
				m_BombMissScore = 90;
				break;
			case 9:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 3;
				m_ClearCount = 18;
				m_NormalPercent = 46;
				m_PunchPercent = 37;
				m_HitScoreA = 210;
				m_HitScoreB = 220;
				m_HitScoreC = 230;
				m_AvoidScore = 230;
				m_HitMissScore = 210;
				m_AvoidMissScore = 230;
				m_BombMissScore = 105;
				break;
			case 10:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 3;	
				m_ClearCount = 18;		
				m_NormalPercent = 44;	
				m_PunchPercent = 38;	
				m_HitScoreA = 240;		
				m_HitScoreB = 250;		
				m_HitScoreC = 260;		
				m_AvoidScore = 260;		
				m_HitMissScore = 240;	
				m_AvoidMissScore = 260;	
				m_BombMissScore = 120;	
				break;
			default:
				m_BombStayTime = 0.2f;
				m_DefaultCount = 3;
				m_ClearCount = 18;
				m_NormalPercent = 40;
				m_PunchPercent = 40;
				m_HitScoreA = 280;
				m_HitScoreB = 290;
				m_HitScoreC = 300;
				m_AvoidScore = 300;
				m_HitMissScore = 280;
				m_AvoidMissScore = 300;
				m_BombMissScore = 140;
				break;
		}
		// Bands are checked from the top. Past 227 the next formula would go negative (stage 228
		// gives 0.102 - 0.0008*128 = -0.0004), so the spawn delay is held at zero and the stay
		// times are fixed.
		if (cGlobalManager.instance.Stage > 227)
		{
			m_CreateDelay = 0;
			m_NormalStayTime = 0.22f;
			m_PunchStayTime = 0.2f;
			m_AttackStayTime = 0;
		}
		else if (cGlobalManager.instance.Stage > 130)
		{
			// Stage-(10*10) is Stage-100, so stage 200 gives a delay of 0.102 - 0.0008*100 =
			// 0.022, while the stay times stay at 0.22 and 0.2.
			m_CreateDelay = 0.102f - 0.0008f*(cGlobalManager.instance.Stage-(10*10));
			m_NormalStayTime = 0.22f;
			m_PunchStayTime = 0.2f;
			m_AttackStayTime = 0;
		}
		else if (cGlobalManager.instance.Stage > 70)
		{
			// At stage 100 this gives delay 0.126, normal stay 0.25, punch stay 0.126 and attack
			// stay 0.0402. At stage 71 it starts just under the 0.15 where the band below ends.
			m_CreateDelay =  0.15f - 0.0008f*(cGlobalManager.instance.Stage-70);
			m_NormalStayTime = 0.28f-0.001f*(cGlobalManager.instance.Stage-70);
			m_PunchStayTime = 0.15f - 0.0008f*(cGlobalManager.instance.Stage-70);
			m_AttackStayTime = 0.0504f -0.00034f*(cGlobalManager.instance.Stage-70);
		}
		else if (cGlobalManager.instance.Stage > 1*10)
		{
			// At stage 40 the delay is 0.375 - 0.00375*30 = 0.2625 and the normal stay is 0.475 -
			// 0.00325*30 = 0.3775. At stage 11 the values sit just under the stage 10 results of
			// the formula below.
			m_CreateDelay =  0.375f - 0.00375f*(cGlobalManager.instance.Stage-10);
			m_NormalStayTime = 0.475f - 0.00325f*(cGlobalManager.instance.Stage-10);
			m_PunchStayTime = 0.475f - 0.00375f*(cGlobalManager.instance.Stage-10);
			m_AttackStayTime = 0.075f -0.00041f*(cGlobalManager.instance.Stage-10);
		}
		else//일반 공식
		{
			// Each value drops 0.025 per stage from stage 1, so stage 5 gives delay 0.5 and normal
			// stay 0.6. For stages 1 to 10 these match the non-actual table.
			m_CreateDelay = 0.600f - 0.025f*(cGlobalManager.instance.Stage-1);
			m_NormalStayTime = 0.7f - 0.025f*(cGlobalManager.instance.Stage-1);
			m_PunchStayTime = 0.7f - 0.025f*(cGlobalManager.instance.Stage-1);
			m_AttackStayTime = 0.3f - 0.025f*(cGlobalManager.instance.Stage-1);
		}
		// This must follow the timing formulas because it reads m_NormalStayTime. Up to stage 10
		// the windows scale with it, so stage 5 (stay 0.6) gives good 0.21 and cool 0.15. After
		// stage 10 the windows are fixed.
		if (cGlobalManager.instance.Stage > 10)
		{
			m_GoodTimeLimit = 0.16624999f;
			m_CoolTimeLimit = 0.11875f;
		}
		else
		{
			m_GoodTimeLimit = m_NormalStayTime * 0.35f;
			m_CoolTimeLimit = m_NormalStayTime * 0.25f;			
		}
	}
	/// <summary>
	/// Uses the same counts, odds and scores as actual mode for stages 1 to 10, with the timings
	/// written out per stage. There is no default, so other stages keep whatever the fields held
	/// before, such as inspector values.
	/// </summary>
	void InitNonActualMode()
	{
		switch (cGlobalManager.instance.Stage)
		{
		case 1:
			m_CreateDelay = 0.6f;
			m_NormalStayTime = 0.7f;
			m_PunchStayTime = 0.7f;
			m_BombStayTime = 0.3f;
			m_AttackStayTime = 0.3f;
			
			m_DefaultCount = 5;
			m_ClearCount = 10;
			m_NormalPercent = 70;
			m_PunchPercent = 20;
			m_HitScoreA = 30;
			m_HitScoreB = 40;
			m_HitScoreC = 50;
			m_AvoidScore = 50;
			m_HitMissScore = 30;
			m_AvoidMissScore = 50;
			m_BombMissScore = 15;
			break;
		case 2:
			m_CreateDelay = 0.575f;
			m_NormalStayTime = 0.675f;
			m_PunchStayTime = 0.675f;
			m_BombStayTime = 0.3f;
			m_AttackStayTime = 0.275f;
			
			m_DefaultCount = 5;
			m_ClearCount = 11;
			m_NormalPercent = 68;
			m_PunchPercent = 21;
			m_HitScoreA = 40;
			m_HitScoreB = 50;
			m_HitScoreC = 60;
			m_AvoidScore = 60;
			m_HitMissScore = 40;
			m_AvoidMissScore = 60;
			m_BombMissScore = 20;
			break;
		case 3:
			m_CreateDelay = 0.550f;
			m_NormalStayTime = 0.650f;
			m_PunchStayTime = 0.650f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.250f;
			
			m_DefaultCount = 4;
			m_ClearCount = 12;
			m_NormalPercent = 66;
			m_PunchPercent = 23;
			m_HitScoreA = 60;
			m_HitScoreB = 70;
			m_HitScoreC = 80;
			m_AvoidScore = 80;
			m_HitMissScore = 60;
			m_AvoidMissScore = 80;
			m_BombMissScore = 30;
			break;
		case 4:
			m_CreateDelay = 0.525f;
			m_NormalStayTime = 0.625f;
			m_PunchStayTime = 0.625f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.225f;
			
			m_DefaultCount = 4;
			m_ClearCount = 13;
			m_NormalPercent = 60;
			m_PunchPercent = 28;
			m_HitScoreA = 80;
			m_HitScoreB = 90;
			m_HitScoreC = 100;
			m_AvoidScore = 100;
			m_HitMissScore = 80;
			m_AvoidMissScore = 100;
			m_BombMissScore = 40;
			break;
		case 5:
			m_CreateDelay = 0.500f;
			m_NormalStayTime = 0.600f;
			m_PunchStayTime = 0.600f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.200f;
			m_DefaultCount = 4;
			m_ClearCount = 14;
			m_NormalPercent = 58;
			m_PunchPercent = 29;
			m_HitScoreA = 100;
			m_HitScoreB = 110;
			m_HitScoreC = 120;
			m_AvoidScore = 120;
			m_HitMissScore = 100;
			m_AvoidMissScore = 120;
			m_BombMissScore = 50;
			break;
		case 6:
			m_CreateDelay = 0.475f;
			m_NormalStayTime = 0.575f;
			m_PunchStayTime = 0.575f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.175f;
			
			m_DefaultCount = 4;
			m_ClearCount = 15;
			m_NormalPercent = 56;
			m_PunchPercent = 30;
			m_HitScoreA = 120;
			m_HitScoreB = 130;
			m_HitScoreC = 140;
			m_AvoidScore = 140;
			m_HitMissScore = 120;
			m_AvoidMissScore = 140;
			m_BombMissScore = 60;
			break;
		case 7:
			m_CreateDelay = 0.450f;
			m_NormalStayTime = 0.550f;
			m_PunchStayTime = 0.550f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.150f;
			
			m_DefaultCount = 3;
			m_ClearCount = 16;
			m_NormalPercent = 50;
			m_PunchPercent = 35;
			m_HitScoreA = 150;
			m_HitScoreB = 160;
			m_HitScoreC = 170;
			m_AvoidScore = 170;
			m_HitMissScore = 150;
			m_AvoidMissScore = 170;
			m_BombMissScore = 75;
			break;
		case 8:
			m_CreateDelay = 0.425f;
			m_NormalStayTime = 0.525f;
			m_PunchStayTime = 0.525f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.125f;			
			m_DefaultCount = 3;
			m_ClearCount = 17;
			m_NormalPercent = 48;
			m_PunchPercent = 36;
			m_HitScoreA = 180;
			m_HitScoreB = 190;
			m_HitScoreC = 200;
			m_AvoidScore = 200;
			m_HitMissScore = 180;
			m_AvoidMissScore = 200;
			m_BombMissScore = 90;
			break;
		case 9:
			m_CreateDelay = 0.400f;
			m_NormalStayTime = 0.500f;
			m_PunchStayTime = 0.500f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.100f;
			
			m_DefaultCount = 3;
			m_ClearCount = 18;
			m_NormalPercent = 46;
			m_PunchPercent = 37;
			m_HitScoreA = 210;
			m_HitScoreB = 220;
			m_HitScoreC = 230;
			m_AvoidScore = 230;
			m_HitMissScore = 210;
			m_AvoidMissScore = 230;
			m_BombMissScore = 105;
			break;
		case 10:
			m_CreateDelay = 0.375f;
			m_NormalStayTime = 0.475f;
			m_PunchStayTime = 0.475f;
			m_BombStayTime = 0.2f;
			m_AttackStayTime = 0.075f;
			
			m_DefaultCount = 3;
			m_ClearCount = 18;
			m_NormalPercent = 44;
			m_PunchPercent = 38;
			m_HitScoreA = 240;
			m_HitScoreB = 250;
			m_HitScoreC = 260;
			m_AvoidScore = 260;
			m_HitMissScore = 240;
			m_AvoidMissScore = 260;
			m_BombMissScore = 120;
			break;
	}
		// For stages 1 to 10 this reads the table's normal stay time, so stage 1 (0.7) gives good
		// 0.245 and cool 0.175.
		if (cGlobalManager.instance.Stage > 10)
		{
			m_GoodTimeLimit = 0.16624999f;
			m_CoolTimeLimit = 0.11875f;
		}
		else
		{
			m_GoodTimeLimit = m_NormalStayTime * 0.35f;
			m_CoolTimeLimit = m_NormalStayTime * 0.25f;			
		}
	}
}
