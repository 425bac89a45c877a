/*
 * A bomb target that rises, waits for StayTime, sinks and destroys itself. Each call to process
 * steps that state machine and keeps its clip frozen while the player's animation wait runs. A hit
 * during the stay, or late enough in the rise, hides the bomb, spawns explosion and smoke effects,
 * puts the player into ps_bomb_down and deals 20 damage.
 */
using UnityEngine;

public class cPunchObjectBomb : cPunchObject {
	// Use this for initialization
	void Start () {
		State = cPunchObject.PunchState_e.ps_up;
		m_CurAniName = "up";
		animation.Play(m_CurAniName);
		// ClampForever holds the stay clip on its last frame for as long as StayTime runs.
		animation["stay"].wrapMode = WrapMode.ClampForever;
		cSoundManager.instance.playSound(cResourcesManager.getPunchSound());
	}
	public override void process()
	{
		switch(m_State)
		{
			case PunchState_e.ps_up:
				FixedUpdateUp();
				break;
			case PunchState_e.ps_stay:
				FixedUpdateStay();
				break;
			case PunchState_e.ps_down:
				FixedUpdateDown();
				break;
		}
		FixedUpdateAnimation();
	}
	/// <summary>
	/// Freezes the current clip while m_Player.updateAnimation() returns false and restores speed 1
	/// once it returns true. m_PrevUpdate limits the speed change to the moment of switching.
	/// </summary>
	void FixedUpdateAnimation()
	{
		if (m_Player.updateAnimation() == false)
		{
			if (m_PrevUpdate == true)
			{
				animation[m_CurAniName].speed = 0;
				m_PrevUpdate = false;
			}
		}
		else
		{
			if (m_PrevUpdate == false)
			{
				animation[m_CurAniName].speed = 1;
				m_PrevUpdate = true;
			}
		}
	}
	void FixedUpdateUp()
	{
		if (animation.IsPlaying(m_CurAniName) == false)
		{
			m_CurAniName = "stay";
			animation.Play(m_CurAniName);
			m_State = PunchState_e.ps_stay;
		}
	}
	void FixedUpdateStay()
	{
		m_CurTime += Time.deltaTime;
		if (m_CurTime > m_StayTime)
		{
			m_CurAniName = "down";
			animation.Play(m_CurAniName);
			m_State = PunchState_e.ps_down;
		}
	}
	void FixedUpdateDown()
	{
		if (animation.IsPlaying(m_CurAniName) == false)
		{
			// After this destroy, the manager's m_CurPunch compares equal to null, which lets it
			// spawn the next target.
			GameObject.DestroyObject(this.gameObject);
		}
	}
	
	public override void Hit()
	{
		// A hit counts during the stay, or while rising once the up clip is past 0.1 seconds. In
		// ps_down it does nothing.
		if (((m_State == PunchState_e.ps_stay)||
			((m_State == PunchState_e.ps_up)&&(animation[m_CurAniName].time > 0.1f))))
		{
			
			// The object is hidden at once but destroyed 0.1 seconds later. The effects are placed
			// at its position plus the offset.
			gameObject.SetActiveRecursively(false);
			GameObject.DestroyObject(this.gameObject,0.1f);
			m_Player.WaitAnimation(6);
			m_Player.PlayerState = PunchPlayerState_e.ps_bomb_down;
			Vector3 fixVec = new Vector3(0,0.25f,-0.1f);
			Instantiate(m_Player.m_SparkParticle,transform.position+fixVec,Quaternion.identity);
			Instantiate(m_Creator.m_BombEffectPrefab,transform.position+fixVec,Quaternion.identity);
			Instantiate(m_Creator.m_BombParticlePrefab,transform.position+fixVec,Quaternion.identity);
			Instantiate(m_Creator.m_SmokeEffectPrefab,transform.position+fixVec,Quaternion.identity);
			fixVec = new Vector3(0,0.15f,0);
			Instantiate(m_Creator.m_BlackSmokeEffectPrefab,m_Player.transform.position+fixVec,Quaternion.identity);
			cSoundManager.instance.playSound(cSoundManager.instance.getBabyVoiceFallDead(0));
			cSoundManager.instance.playSound(cResourcesManager.getEggBombSound());
			m_Player.setProcessBombColor();
			m_Player.Damage(20);
		}
	}
	
}
