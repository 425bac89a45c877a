/*
 * Base for the spawned targets. It holds the state, timing, type, owner and player links that
 * cPunchObjectManager fills in after spawning, and leaves process and Hit to subclasses. It also
 * supplies a frame-count wait and a pause that saves and later restores the current clip's speed.
 */
using UnityEngine;

public class cPunchObject : MonoBehaviour {
	public enum PunchState_e
	{
		ps_up,
		ps_stay,
		ps_down,
		ps_hit,
		ps_result,
	}
	protected cPunchObjectManager	m_Creator;
	protected cPunchObject.PunchState_e	m_State;	
	protected float					m_StayTime = 0.5f;
	protected float					m_CurTime;
	protected int					m_FrameCnt;
	protected bool					m_PrevUpdate = true;
	protected cPunchObjectManager.PunchType_e		m_Type;
	protected cPunchPlayer			m_Player;
	protected string				m_CurAniName = "rightup";
	private	int						m_AnimationWaitFrame;
	private	int						m_AnimationFrame;
	protected AudioClip			m_PunchShotSound;
	private float					m_PrevPauseSpeed;
	private bool					m_PrevPause;
	
	public virtual void process()
	{
	}
	public virtual void Hit()
	{
	}
	
	public void WaitAnimation(int waitFrame)
	{
		m_AnimationWaitFrame = waitFrame;
		m_AnimationFrame = 0;
	}
	/// <summary>
	/// Returns false while a wait set by WaitAnimation is running and true otherwise.
	/// WaitAnimation(6) yields six false calls, the sixth of which clears the wait, and then true.
	/// </summary>
	public bool updateAnimation()
	{
		if (m_AnimationWaitFrame > 0)
		{
			m_AnimationFrame++;
			if (m_AnimationFrame >= m_AnimationWaitFrame)
			{
				m_AnimationWaitFrame = 0;
			}
			return false;
		}
		return true;
	}
	
	public cPunchObjectManager Creator { set { m_Creator = value; } }
	public float StayTime { get { return m_StayTime; } set { m_StayTime = value; } }
	public float CurTime { get { return m_CurTime; } }
	public cPunchObjectManager.PunchType_e Type
	{
		set { m_Type = value; }
		get { return m_Type; }
	}
	
	public cPunchPlayer Player { set { m_Player = value; } }
	public cPunchObject.PunchState_e State
	{
		set
		{
			m_State = value;
		}
		get
			{
				return m_State;
			}
	}
	/// <summary>
	/// The m_PrevPause guard keeps a second pause from saving 0 as the speed to restore.
	/// </summary>
	public void pauseAnimation()
	{
		if (m_PrevPause == false)
		{
			m_PrevPauseSpeed = animation[m_CurAniName].speed;
			animation[m_CurAniName].speed = 0;
			m_PrevPause = true;
		}
	}
	public void resumeAnimation()
	{
		if (m_PrevPause == true)
		{
			animation[m_CurAniName].speed = m_PrevPauseSpeed;
			m_PrevPause = false;
		}
	}
	
	public AudioClip PunchShotSound
	{
		get { return m_PunchShotSound; }
		set { m_PunchShotSound = value; }
	}
}
