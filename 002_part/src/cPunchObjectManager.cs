/*
 * Spawns one target at a time at m_PunchPosition and relays the player's attacks to it. process
 * waits for a delay from cPunchDifficulty that shortens as m_ScoreUI's count rises.
 * CreateRandomObject then rolls a kind with streak-adjusted odds, and CreateObject instantiates
 * the prefab from the set picked by TrainingObjIndex and attaches the matching cPunchObject
 * subclass. m_CurPunch is the shared slot: while it holds a live object nothing new spawns, and
 * once that object destroys itself, Unity's null comparison frees the slot.
 */
using UnityEngine;

public class cPunchObjectManager : MonoBehaviour {
	public enum PunchType_e
	{
		pt_punch,
		pt_stay,
		pt_bomb,
		pt_punch2
	}
	public GameObject[]		m_PunchObjectPrefabsBall;
	public GameObject[]		m_PunchObjectPrefabsChick;
	public GameObject[]		m_PunchObjectPrefabsOcto;
	public GameObject[]		m_PunchObjectPrefabsRhino;
	public GameObject[]		m_PunchObjectPrefabsGorilla;	
	public Transform		m_PunchPosition;
	private cPunchObject	m_CurPunch;
	public cPunchPlayer		m_Player;
	private float			m_CurTime;
	public GameObject		m_SmokeEffectPrefab;
	public GameObject		m_BombEffectPrefab;
	public GameObject		m_BombParticlePrefab;
	public GameObject		m_SparkEffectPrefab;
	public GameObject		m_BlackSmokeEffectPrefab;
	public AudioClip		m_PunchShotSoundShot;
	public AudioClip		m_PunchShotSoundSwing;
	public cPunchScoreUI	m_ScoreUI;
	private int				m_PrevType = -1;
	private int				m_SameTypeCount;
	private bool			m_NewPunchCreated;
	
	public void process ()
	{
		if (cWindowManager.instance.WindowOn) return;
		if (m_CurPunch == null)
		{
			m_CurTime += Time.deltaTime;
			// Time accumulates only while the slot is empty. The threshold shrinks by up to 20% as
			// CurCount nears MaxCount: a delay of 0.5 at 5 of 10 gives 0.5 - 0.5*0.2*5/10 = 0.45.
			if (m_CurTime > cPunchDifficulty.instance.m_CreateDelay-
				(cPunchDifficulty.instance.m_CreateDelay*0.2f*m_ScoreUI.CurCount/m_ScoreUI.MaxCount))
			{
				// While the player is in a bomb, punch or gesture state, the spawn waits.
				// m_CurTime is kept, so the target appears on the first call after that state
				// ends.
				if ((m_Player.PlayerState != PunchPlayerState_e.ps_bomb_down)&&
					(m_Player.PlayerState != PunchPlayerState_e.ps_bomb_stand)&&
					(m_Player.PlayerState != PunchPlayerState_e.ps_punch_down)&&
					(m_Player.PlayerState != PunchPlayerState_e.ps_punch_stand)&&
					(m_Player.PlayerState != PunchPlayerState_e.ps_gesture))
				{
					CreateRandomObject();
					m_CurTime = 0;
					m_NewPunchCreated = true;
				}
			}
		}
	}
	/// <summary>
	/// Puts a normal target (prefab index 1) with Result set into the empty slot. It uses the same
	/// prefab set and scale as CreateObject, but without the progress shortening or a shot sound.
	/// </summary>
	public void processResult()
	{
		if (m_CurPunch == null)
		{
			GameObject go = null;
			int num = 1;
			switch(cGlobalManager.instance.TrainingObjIndex)
			{
				case 0: go = m_PunchObjectPrefabsBall[num]; break;
				case 1: go = m_PunchObjectPrefabsChick[num]; break;
				case 2: go = m_PunchObjectPrefabsOcto[num]; break;
				case 3: go = m_PunchObjectPrefabsRhino[num]; break;
				case 4: go = m_PunchObjectPrefabsGorilla[num]; break;
			}
			GameObject go2 = (GameObject)Instantiate(go,m_PunchPosition.position,m_PunchPosition.rotation);
			go2.transform.localScale = Vector3.one*3.87f;
			m_CurPunch = go2.AddComponent<cPunchObjectNormal>();
			m_CurPunch.StayTime = cPunchDifficulty.instance.m_NormalStayTime;
			m_CurPunch.Creator = this;
			m_CurPunch.Type = (cPunchObjectManager.PunchType_e)num;
			m_CurPunch.Player = m_Player;
			((cPunchObjectNormal)m_CurPunch).Result = true;
		}
	}
	/// <summary>
	/// type serves as both the prefab index and the component choice: 0 Punch, 1 Normal, 2 Bomb, 3
	/// Punch2, in PunchType_e order. Each prefab set therefore needs at least four entries.
	/// </summary>
	void CreateObject(int type)
	{
		GameObject go = null;
		switch(cGlobalManager.instance.TrainingObjIndex)
		{
			case 0: go = m_PunchObjectPrefabsBall[type]; break;
			case 1: go = m_PunchObjectPrefabsChick[type]; break;
			case 2: go = m_PunchObjectPrefabsOcto[type]; break;
			case 3: go = m_PunchObjectPrefabsRhino[type]; break;
			case 4: go = m_PunchObjectPrefabsGorilla[type]; break;
		}
		
		GameObject go2 = (GameObject)Instantiate(go,m_PunchPosition.position,m_PunchPosition.rotation);
		go2.transform.localScale = Vector3.one*3.87f;
		switch(type)
		{
			case 0:
				m_CurPunch = go2.AddComponent<cPunchObjectPunch>();
				m_CurPunch.StayTime = cPunchDifficulty.instance.m_PunchStayTime;
				break;
			case 1:
				m_CurPunch = go2.AddComponent<cPunchObjectNormal>();
				m_CurPunch.StayTime = cPunchDifficulty.instance.m_NormalStayTime;
				break;
			case 2:
				m_CurPunch = go2.AddComponent<cPunchObjectBomb>();
				m_CurPunch.StayTime = cPunchDifficulty.instance.m_BombStayTime;
				break;
			case 3:
				m_CurPunch = go2.AddComponent<cPunchObjectPunch2>();
				m_CurPunch.StayTime = cPunchDifficulty.instance.m_PunchStayTime;
				break;
			default:
				break;
		}
		m_CurPunch.Creator = this;
		m_CurPunch.Type = (cPunchObjectManager.PunchType_e)type;
		m_CurPunch.Player = m_Player;
		// Applies the same 20% progress cut as the spawn delay, so a normal stay of 0.6 at 5 of 10
		// becomes 0.54.
		m_CurPunch.StayTime -= m_CurPunch.StayTime * 0.2f*m_ScoreUI.CurCount/m_ScoreUI.MaxCount;
		if ((cGlobalManager.instance.TrainingObjIndex == 0)||
			(cGlobalManager.instance.TrainingObjIndex == 1))
		{
			m_CurPunch.PunchShotSound = m_PunchShotSoundShot;
		}
		else
		{
			m_CurPunch.PunchShotSound = m_PunchShotSoundSwing;
		}
	}
	/// <summary>
	/// m_SameTypeCount counts repeats after the first of a kind. Four in a row leave it at 3, so
	/// the fifth roll is adjusted once and a sixth roll twice.
	/// </summary>
	void CreateRandomObject()
	{
		int rnd = Random.Range(0,100);
		int normalPercent = cPunchDifficulty.instance.m_NormalPercent;
		int punchPercent = cPunchDifficulty.instance.m_PunchPercent;
		int createType = -1;
		if (m_SameTypeCount >= 3)
		{	// => 연속으로 같은 거 3번 이상에서 확인
			if (m_PrevType == (int)PunchType_e.pt_stay)
			{
				for(int i = 0;i < m_SameTypeCount-2;i++)//3번 이상부터는 뭉태기로 묶어서
				{
					// Each pass halves the normal share: 70 becomes 35, then 18 on a second pass.
					int tmp = normalPercent/2;
					punchPercent += tmp/2;
					normalPercent -= tmp;
				}
			}
			else if ((m_PrevType == (int)PunchType_e.pt_punch)||
					(m_PrevType == (int)PunchType_e.pt_punch2))
			{
				
				for(int i = 0;i < m_SameTypeCount-2;i++)//3번 이상부터는 뭉태기로 묶어서
				{
					// Each pass adds a quarter of the punch share to normal, so 70/20 gives normal
					// 75 after one pass.
					int tmp = punchPercent/2;
					normalPercent += tmp/2;
					punchPercent -= tmp;
				}	
			}
			else if (m_PrevType == (int)PunchType_e.pt_bomb)
			{
				
				for(int i = 0;i < m_SameTypeCount-2;i++)//3번 이상부터는 뭉태기로 묶어서
				{
					// Each pass adds a quarter of the leftover bomb share to normal: 70/20 leaves
					// 10, so normal rises by 2 to 72.
					int tmp = 100-(normalPercent+punchPercent);
					int fix = tmp/2;
					normalPercent += fix/2;
					punchPercent += fix/2;
				}	
			}
		}
		// With three or fewer hits left, normal is cut by 30%, for example from 70 to 49.
		if (m_ScoreUI.MaxCount - m_ScoreUI.CurCount <= 3)
		{
			normalPercent -= (int)(normalPercent*0.3f);
		}
		// The first test uses the adjusted normal share and the second the unadjusted sum from
		// cPunchDifficulty. The adjustments therefore move only the normal/punch boundary, and
		// bombs keep 100 minus that sum. Punch and punch2 split their band evenly.
		if (rnd < normalPercent)
		{
			createType = (int)cPunchObjectManager.PunchType_e.pt_stay;
		}
		else if (rnd < cPunchDifficulty.instance.m_NormalPercent+cPunchDifficulty.instance.m_PunchPercent)
		{
			rnd = Random.Range(0,2);
			if (rnd == 0)
			{
				createType = (int)cPunchObjectManager.PunchType_e.pt_punch;
			}
			else
			{
				createType = (int)cPunchObjectManager.PunchType_e.pt_punch2;
			}
		}
		else
		{
			createType = (int)cPunchObjectManager.PunchType_e.pt_bomb;
		}
		
		CreateObject(createType);
		// Punch and punch2 count as one kind for the streak, and any other change resets it to 0.
		// m_PrevType starts at -1, so the first spawn never matches.
		if (m_PrevType == createType)
		{
			m_SameTypeCount++;
		}
		else
		{
			if ((m_PrevType == (int)PunchType_e.pt_punch)&&(createType == (int)PunchType_e.pt_punch2))
			{
				m_SameTypeCount++;
			}
			else if ((m_PrevType == (int)PunchType_e.pt_punch2)&&(createType == (int)PunchType_e.pt_punch))
			{
				m_SameTypeCount++;
			}
			else
			{
				m_SameTypeCount = 0;
			}
		}
		m_PrevType = createType;
	}
	public void PlayerDidAttack()
	{
		if (m_CurPunch == null) return;
		m_CurPunch.Hit();
	}
	/// <summary>
	/// Forwards to the current target without a null check, so it needs a live m_CurPunch.
	/// </summary>
	public void WaitAnimation(int waitFrame)
	{
		m_CurPunch.WaitAnimation(waitFrame);
	}
	public cPunchObject CurPunch
	{
		get { return m_CurPunch; }
	}
	
	public bool SideHitObject
	{
		get 
		{
	        return ((cGlobalManager.instance.TrainingObjIndex == 2) || 
	                (cGlobalManager.instance.TrainingObjIndex == 4));
		}
	}
	
	/// <summary>
	/// Set when process spawns a target, and cleared only through this setter.
	/// </summary>
	public bool NewPunchCreated
	{
		get { return m_NewPunchCreated; }
		set { m_NewPunchCreated = value; }
	}
}
