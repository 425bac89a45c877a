/*
 * Drives one of the two racing characters each physics tick. The left instance follows the
 * player's entry in xr_GameData and the right one follows the npc's entry. Each tick it reads the
 * character's state from that shared data, drains its power and moves the transform along negative
 * z with the walk or run formula. It then picks the animation, smoke and sounds, and writes the
 * position back for other scripts. In a real network session the right character does not move
 * itself; it eases toward the z received in npc.position.
 */
using UnityEngine;

public class xr_sCharControl : MonoBehaviour
{
	public bool isLeft = true;
	public ParticleEmitter smoke;
	public AudioSource audioFoot;
	public AudioSource audioCrawl;
	public AudioSource audioShout;
	public AudioSource audioGoal;
	public AudioSource audioWin;
	public AudioSource audioLose;
	cSoundController	soundFoot;
	cSoundController	soundCrawl;
	cSoundController	soundShout;
	cSoundController	soundGoal;
	/// <summary>
	/// Set when the shout plays on entering RUN and cleared in WALK, so the shout sounds once per
	/// run burst.
	/// </summary>
	bool			firstStart	= false;
	/// <summary>
	/// Latches once the goal sound has played, so it plays only once.
	/// </summary>
	bool			firstGoal	= false;
	int				frameCnt	= 0;
	
	// WINジングルを再生し終わってから
	// リザルトシーンへ行くためのフラグ
	private	bool		resultWait	= true;
	
	/// <summary>
	/// Copy of this character's state from the shared data, refreshed at the start of each unpaused
	/// tick.
	/// </summary>
	SPRISTATE			state;
	SPRISTATE			stateOld;
	/// <summary>
	/// Z gap to the player at which the right character's sounds fade to zero; see UpdateSound.
	/// </summary>
	const			float SOUND_MAX_DIST = 300.0f;
	
	/// <summary>
	/// Inspector value published to the shared data in Start, then overwritten each tick from the
	/// shared speed.
	/// </summary>
	public	float	speed;
	private	Transform	m_Transform;

	void Awake()
    {
		m_Transform	= transform;
		
	}
	
	// Use this for initialization
	void Start()
    {
		smoke.emit = false;
		if(isLeft)
		{
			// 左側の子供の初期位置は固定なので、SPEEDのみ他のスクリプトへ伝えて
			// そことの同期用のパラメータを決定する
			xr_GameData.instance.player.speed	= speed;
		}
		else
		{
			// 右側の子供の初期位置は0.0。ここから決定する。
			// WebSocket用
			xr_GameData.instance.npc.speed	= speed;
			// Only a real network session seeds the shared npc position and slot 1 of receiveFData
			// with the right character's starting z.
			if (cGlobalManager.instance.MultiPlay &&
			    !cNetworkClient.instance.m_NetworkIsDummy) {
				xr_GameData.instance.npc.position	= m_Transform.position;
				// WebSocket用
				xr_GameData.instance.receiveFData[1]	= xr_GameData.instance.npc.position.z;
			}
		} // else (!isLeft)
		
		soundFoot = audioFoot.GetComponent<cSoundController>();
		soundCrawl = audioCrawl.GetComponent<cSoundController>();
		soundShout = audioShout.GetComponent<cSoundController>();
		soundGoal = audioGoal.GetComponent<cSoundController>();
		
		if(!isLeft)
		{
			// The right character's animation-event sounds play at 0.7 of their volume.
			GetComponent<cCommonAnimationEvents>().setVolumeRatio(0.7f);
		}
	} // Start( )

	void FixedUpdate()
    {
		// PAUSE中はアニメーションを止める
		if (xr_GameData.instance.pause)
        {
			// Zero speed on every animation state freezes the clips in place while paused.
			foreach (AnimationState stt in animation)
            {
				if (stt.speed != 0.0f)
                {
					stt.speed = 0.0f;
				}
			}
			smoke.emit = false;
			return;
		}
		else
        {
			// 一時停止を解除
			foreach (AnimationState stt in animation)
            {
				// Any state left at zero is restored to 1; WALK and RUN set their own clip speeds
				// again later in this same tick.
				if (stt.speed == 0.0f)
                {
					stt.speed = 1.0f;
				}
			} // 一時停止を解除
		} // PAUSE中はアニメーションを止める
		
		++frameCnt;
		if (isLeft)
		{
			state = xr_GameData.instance.player.state;
			// Power drains each tick by (0.02 - 0.01*(stPower*0.002+1))*0.8334: with stPower 0
			// that is about 0.0083, and at stPower 500 the drain reaches zero; the clamp keeps the
			// rate in 0..1.
			xr_GameData.instance.player.powerRate		-= (0.02f-0.01f*(xr_GameData.instance.player.stPower*20.0f*0.0001f+1.0f))*0.8334f;
			xr_GameData.instance.player.powerRate		= Mathf.Clamp(xr_GameData.instance.player.powerRate,0.0f,1.0f);
			speed	= xr_GameData.instance.player.speed;
			// Z -265 is the goal line tested by both scripts.
			if (xr_GameData.instance.player.position.z < -265.0f && !firstGoal)
			{
				firstGoal = true;
				audioGoal.Play();
			}
		}
		else
		{
			state = xr_GameData.instance.npc.state;
			xr_GameData.instance.npc.powerRate		-= (0.02f-0.01f*(xr_GameData.instance.npc.stPower*20.0f*0.0001f+1.0f))*0.8334f;
			xr_GameData.instance.npc.powerRate		= Mathf.Clamp(xr_GameData.instance.npc.powerRate,0.0f,1.0f);
			speed	= xr_GameData.instance.npc.speed;
			if (xr_GameData.instance.npc.position.z < -265.0f && !firstGoal)
			{
				firstGoal = true;
				audioGoal.Play();
			}
		}
		
		bool		end	= false;
		
		// The character leans forward only while running past z -230, shortly before the goal.
		if (state == SPRISTATE.sSPRI_RUN)
		{
			if (isLeft)
			{
				if (xr_GameData.instance.player.position.z < -230.0f)
					end = true;
			}
			else
			{
				if (xr_GameData.instance.npc.position.z < -230.0f)
					end = true;
			}
		}
		
		if (end)
		{
			// Eases the x tilt 10% of the way toward 30 degrees each tick; otherwise it eases back
			// upright.
			transform.localEulerAngles =
                new Vector3(Mathf.Lerp(transform.localEulerAngles.x,30.0f,0.1f),0,0);
		}
		else
		{
			transform.localEulerAngles = new Vector3(Mathf.Lerp(transform.localEulerAngles.x,0.0f,0.1f),0,0);
		}
		
		
		switch (state)
		{
			case SPRISTATE.sSPRI_IDLE:
				animation.CrossFade("idle",0.1f);
			break;		          
			case SPRISTATE.sSPRI_WALK:
				animation.CrossFade("walk",0.1f);
				firstStart = false;
				audioFoot.Stop();
				// The crawl loop starts only when neither crawl nor shout is still sounding, so
				// they never overlap.
				if (!audioCrawl.isPlaying && !audioShout.isPlaying)
				{
					audioCrawl.Play();
				}
				smoke.emit = false;
				if (isLeft)
				{
					// Walk clip speed and step both scale with powerRate: at powerRate 0.8 the
					// clip plays at 2.0x, and speed 0.5 moves z by -0.5*0.8*0.5*0.8334, about
					// -0.167 per tick.
					animation["walk"].speed		= xr_GameData.instance.player.powerRate*5.0f/2f;
					m_Transform.position			+= new Vector3(0,0,-speed*xr_GameData.instance.player.powerRate*0.5f*0.8334f);
				}
				else
				{
					animation["walk"].speed		= xr_GameData.instance.npc.powerRate*5.0f/2f;
					// Only a locally simulated npc moves here; in a network session its z comes
					// from received data further down.
					if (!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy)
						m_Transform.position			+= new Vector3(0,0,-speed*xr_GameData.instance.npc.powerRate*0.5f*0.8334f);
				}
			break;
			case SPRISTATE.sSPRI_RUN:
				animation.CrossFade("run",0.1f);
				if (!firstStart)
				{
					firstStart = true;
					audioShout.Play();
				}
                // Footstep sound on every sixth RUN tick.
                runSoundCnt ++;
                if (runSoundCnt % 6 == 0) {
				    audioFoot.Play();
                }
                smoke.emit = true;

				// 走る時のアニメーションの再生スピードは固定
				animation["run"].speed		= 2.15f;
				
				if (isLeft)
                {
					// The run step ignores powerRate, and each stSpeed point adds 0.1%: speed 0.5
					// with stSpeed 0 moves z by -0.5*2.15*0.8334, about -0.896 per tick.
					m_Transform.position			+= new Vector3(0,0,-speed*2.15f*(xr_GameData.instance.player.stSpeed*10.0f*0.0001f+1.0f)*0.8334f);
				}
				else
				{
					if (!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy)
						m_Transform.position			+= new Vector3(0,0,-speed*2.15f*(xr_GameData.instance.npc.stSpeed*10.0f*0.0001f+1.0f)*0.8334f);
				}
			break;
			case SPRISTATE.sSPRI_BREATH:
				animation.CrossFade("breath",0.1f);
			break;
			case SPRISTATE.sSPRI_WIN:
				animation.CrossFade("win",0.1f);
			break;
			case SPRISTATE.sSPRI_LOSE:
				animation.CrossFade("lose",0.1f);
			break;
		}
		
		if (isLeft)
		{
			xr_GameData.instance.player.position = m_Transform.position;
		}
		else
		{
			if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
			{

					// Keeps the received z in npc.position but takes x and y from the transform,
					// so only z is synced from the network.
					xr_GameData.instance.npc.position	= new Vector3(
                        m_Transform.position.x,
                        m_Transform.position.y,
                        xr_GameData.instance.npc.position.z);

					// Chases the target by a quarter of the remaining distance per tick and snaps
					// once within 0.1, so the approach ends.
					if (Mathf.Abs((xr_GameData.instance.npc.position - m_Transform.position).magnitude) > 0.1f)
					{
						m_Transform.position = Vector3.Lerp(
                            m_Transform.position,
                            xr_GameData.instance.npc.position,
                            0.25f);
					}
					else
					{
						m_Transform.position = xr_GameData.instance.npc.position;
					}
			}
			// NPC のポジションを更新
			else
			{
				xr_GameData.instance.npc.position	= m_Transform.position;
			}
		}
		
		// リザルト待ち中は位置を固定
		if(!resultWait)
		{
			// 記録を更新
			xr_GameData.instance.record	= 
                Mathf.RoundToInt((xr_GameData.instance.player.position.z-280.0f)/-5.45f);
			
			// The record above maps z to steps of 5.45 from z 280, so player z -265 gives
			// (-265-280)/-5.45 = 100; the character is then pinned at z -280 with zero rotation.
			m_Transform.position	= new Vector3(m_Transform.position.x, m_Transform.position.y, -280.0f);
			m_Transform.eulerAngles	= new Vector3(0.0f, 0.0f, 0.0f);
		}
		
		
		// WIN ジングルを再生し終わってからリザルトシーンへ行くよ
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT)
		{
			// Cleared after the check above, so the record and pinning start on the tick after
			// RESULT is first seen.
			resultWait	= false;
		}
		
		// SEのみ左右独立で
		UpdateSound();
	} // FixedUpdate( )

	// 音の大きさを調整
	void UpdateSound(){
		// The left character only sets its crawl volume to 0.8.
		if(isLeft)
		{
			soundCrawl.SetVolume(0.8f);
		}
		else
		{
			float	diff	= Mathf.Abs (xr_GameData.instance.player.position.z - xr_GameData.instance.npc.position.z);
			// SOUND_MAX_DIST : 主人公1の位置を最大SOUND_MAX_DIST分後ろに下げた所にいる時にNPCの音が最大値になる設定なので、
			float	vol		= (SOUND_MAX_DIST-diff)/SOUND_MAX_DIST;
			vol	*= 0.5f;

			// Each sound gets a further 0.7 factor, so at gap 0 footsteps play at 0.35 and crawl
			// at 0.28.
			soundFoot.SetVolume(vol*0.7f);
			soundCrawl.SetVolume(vol*0.8f*0.7f);
			soundShout.SetVolume(vol*0.7f);
			soundGoal.SetVolume(vol*0.7f);
		}
	} // UpdateSound( )
    /// <summary>
    /// Counts RUN ticks for the footstep interval and is never reset, so the cadence carries across
    /// run bursts.
    /// </summary>
    int runSoundCnt = 0;
} // xr_sCharControl
