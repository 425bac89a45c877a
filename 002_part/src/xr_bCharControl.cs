/*
 * Drives one character standing on the tilting floor, either the local player (isLeft) or the
 * opponent, and keeps its record in xr_GameData in step. Each fixed step reads that record, picks
 * an animation, and during play adds tilt input, AI or network steering, gravity, damping, jump
 * impulse and a slide from the floor's yaw into ball_Force. That force accumulates into
 * ball_Position, and local position is start_Position + ball_Position * 0.001 * ball_Speed.
 * Crossing |x| = 0.37 starts a fall that ends in sBALA_END. The state and a position scaled by
 * 63.75 are written back for xr_bFloorControl to read.
 */
using UnityEngine;

public class xr_bCharControl : MonoBehaviour {

	public Vector3 slide_Force = Vector3.zero;
	public Vector3 ball_Force = Vector3.zero;
	public Vector3 ball_Position = Vector3.zero;
	public Vector3 ball_Rotation = Vector3.zero;

	public float jumpForce = 25.0f;
	public float gravity = -3.0f;

	/// <summary>
	/// Counts fixed steps since the last state change; frameDelta sums fixed time over the same
	/// span, and both are reset to zero when the state changes.
	/// </summary>
	private float frameCnt = 0.0f;
	private float frameDelta = 0.0f;

	public float resistance;
	public float mouse_Accel = 0.0f;

	private Vector3 start_Position = Vector3.zero;
	private Vector3 start_Rotation = Vector3.zero;
	public float ball_Speed;
	
	public bool spinFlag = true;

	/// <summary>
	/// Facing yaw that the character eases toward: 180 when idle, 90 when steering positive, 270
	/// when steering negative. setJump reads it to pick the jump direction.
	/// </summary>
	public Vector3 targetRot = new Vector3(0.0f, 180.0f, 0.0f);

	public bool isLeft = false;

	public Transform floor;
	public ParticleEmitter smoke;
	public AudioSource audioDamage;
	public AudioSource audioDashJump;
	public AudioSource audioRopeJump;
	public AudioSource audioShout1;
	public AudioSource audioShout2;
	public AudioSource audioFoot;
	
	private cSoundController soundFoot;

	public Transform shadow;

	public float increase = 0.094f;
	public float decrease = 0.005f;
	public float speedBase = 0.1f;
	public float speedPower = 0.25f;
	public float speedAngle = 0.06f;

	private BALASTATE state;
	private BALASTATE stateOld;

	/// <summary>
	/// Extra damping subtracted next to resistance; it is non-zero only while walking slowly
	/// without steering.
	/// </summary>
	private float breakSpeed = 0.0f;

	/// <summary>
	/// A jump request; for the player it is copied from xr_GameData.readyRun, and for the local AI
	/// it is set when a jump roll succeeds.
	/// </summary>
	private bool readyJump = false;

	private Transform m_Transform;

	public int level = 0;
	public int AICount = 0;
	public float AITarget = 0.0f;
	public bool npcJump = false;


	void Awake(){
		m_Transform = transform;
	}
	
	// Use this for initialization
	void Start () {
		// Both characters start idle with full jump power.
		xr_GameData.instance.player.oState = OCTOSTATE.sOCTO_STARTIDLE;
		xr_GameData.instance.npc.oState = OCTOSTATE.sOCTO_STARTIDLE;
		
		xr_GameData.instance.player.powerRate = 1.0f;
		xr_GameData.instance.npc.powerRate = 1.0f;
		
		// Difficulty is rolled only for single play or a dummy network: 0 to 4 with chances 5%,
		// 10%, 10%, 35% and 40% (num 0–4, 5–14, 15–24, 25–59, 60–99).
		if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy){
			int num = Random.Range(0, 100);
			if(num < 5){
				level = 0; 
			}
			else if(num < 15){
				level = 1; 
			}
			else if(num < 25){
				level = 2; 
			}
			else if(num < 60){
				level = 3; 
			}
			else {
				level = 4; 
			}
		}
		CobDebug.Log("Level : " + level);

		// Start x is ±0.1, mirrored between user index 0 and 1; any other index leaves
		// start_Position at zero.
		if(cGlobalManager.instance.ActiveUserIndex == 0){
			if(isLeft) start_Position = new Vector3(-0.1f, 0.0f, 0.0f);
			else start_Position = new Vector3(0.1f, 0.0f, 0.0f);
		}
		else if(cGlobalManager.instance.ActiveUserIndex == 1){
			if(isLeft) start_Position = new Vector3(0.1f, 0.0f, 0.0f);
			else start_Position = new Vector3(-0.1f, 0.0f, 0.0f);
		}

		transform.localPosition = start_Position + (ball_Position * 0.001f * ball_Speed);
		if(spinFlag)	transform.localEulerAngles = start_Rotation - (ball_Rotation * 1.0f * ball_Speed);

		if(isLeft) xr_GameData.instance.player.position = transform.localPosition * 63.75f;
		else xr_GameData.instance.npc.position = transform.localPosition * 63.75f;

		shadow.GetComponent<MeshRenderer>().material.color = new Color(1.0f, 1.0f, 1.0f, 0.5f);
		
		// soundFoot is only set here, and UpdateSound uses it every fixed step.
		soundFoot = audioFoot.GetComponent<cSoundController>();
	}

	void FixedUpdate(){
		if(xr_GameData.instance.pause){
			// Pausing sets every animation speed to 0, and resuming sets any zero speed back to 1.
			foreach (AnimationState state in animation) {
				if(state.speed != 0.0f)	state.speed = 0.0f;
			}
			return;
		}
		else {
			foreach (AnimationState state in animation) {
				if(state.speed == 0.0f) state.speed = 1.0f;	
			}
		}
		
		frameCnt++;

		if(isLeft){
			state = xr_GameData.instance.player.bState;
			readyJump = xr_GameData.instance.readyRun;
			// The field named decrease is added each step, so power refills until falling or
			// ending; the clamp keeps it in 0–1 and also lifts it back to 0 after setJump takes it
			// below zero.
			if(state != BALASTATE.sBALA_FALL && state != BALASTATE.sBALA_END) xr_GameData.instance.player.powerRate += decrease;
			xr_GameData.instance.player.powerRate = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0.0f, 1.0f);
		}
		else{
			state = xr_GameData.instance.npc.bState;
			if(state != BALASTATE.sBALA_FALL && state != BALASTATE.sBALA_END) xr_GameData.instance.npc.powerRate += decrease;
			xr_GameData.instance.npc.powerRate = Mathf.Clamp(xr_GameData.instance.npc.powerRate, 0.0f, 1.0f);
		}
		
		// On any state change the counters and npcJump are reset, and entering sBALA_FALL from
		// anything but sBALA_END plays damage (plus vibration for the player).
		if(state != stateOld){
			frameCnt = 0.0f;
			frameDelta = 0.0f;
			npcJump = false;
			if(stateOld != BALASTATE.sBALA_END && state == BALASTATE.sBALA_FALL){
				if(isLeft) cDeviceManager.Vibrate();
				audioDamage.Play();
			}
		}
		stateOld = state;

	    switch (state)
        {
	        case BALASTATE.sBALA_IDLE:
	            animation.CrossFade("idle", 0.1f);
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_WALK:
	            // Above |ball_Force.x| = 20 the state switches to sBALA_WALK2, and it switches
	            // back below that. Playback speed rises with force, e.g. force 10 gives 0.6 + 0.5
	            // = 1.1.
	            if (Mathf.Abs(ball_Force.x) > 20.0f)
	                state = BALASTATE.sBALA_WALK2;
	            else
	            {
	                animation["walk"].speed = 0.6f + Mathf.Abs(ball_Force.x) * 0.05f;
	                animation.CrossFade("walk", 0.1f);
	            }
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_WALK2:
	            if (frameCnt / 4 % 2 == 0 && isLeft) audioFoot.Play();
	            if (Mathf.Abs(ball_Force.x) > 20.0f)
	            {
	                animation["walk2"].speed = 0.6f + Mathf.Abs(ball_Force.x) * 0.05f;
	                animation.CrossFade("walk2", 0.1f);
	            }
	            else
	                state = BALASTATE.sBALA_WALK;
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_JUMP:
	            animation.CrossFade("jump_a", 0.1f);
	            // frameDelta is zero only on the first step after the state change, so one of the
	            // two shouts plays once per jump.
	            if (frameDelta == 0)
	            {
	                if (Random.Range(0, 2) == 0)
	                    audioShout1.Play();
	                else
	                    audioShout2.Play();
	            }
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_FALL:
	            animation.CrossFade("fall", 0.3f);
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_WIN:
	            animation.CrossFade("win", 0.3f);
	            frameDelta += Time.fixedDeltaTime;
	            break;
	        case BALASTATE.sBALA_LOSE:
	            animation.CrossFade("lose", 0.3f);
	            frameDelta += Time.fixedDeltaTime;
	            break;
        }

		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY){
			#region MainCal

			// While |x| < 0.37 the character is on the floor; beyond that the fall branch runs.
			if(Mathf.Abs(transform.localPosition.x) < 0.37f){
				mouse_Accel = 0.0f;
				// Steering applies only once mainTimerMax − mainTimer exceeds 0.5; before that
				// both forces and power are zeroed and gravity is set to −20.
				if(xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer > 0.5f){
					if(isLeft) {
						// Device tilt is doubled and sign-flipped in Landscape orientation, and
						// xr_GameData.accel keeps a copy clamped to ±1.
						mouse_Accel = Input.acceleration.y * 2.0f;
						if(Screen.orientation == ScreenOrientation.Landscape) mouse_Accel *= -1.0f;
						xr_GameData.instance.accel = Mathf.Clamp(mouse_Accel, -1.0f, 1.0f);
					}
					else {
						if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy){
							// The AI re-targets after (5 − level) * 2 + 3 calls, e.g. every 6 at
							// level 4 and every 14 at level 0. The target pushes back toward
							// centre, e.g. x = 0.2 gives −0.6, which is later clamped to ±1.
							if(AICount++ > (5 - level) * 2 + 2){
								AICount = 0;
								AITarget = -transform.localPosition.x * 3.0f;;
							}
							
							if(!npcJump){
								// Past |x| = 0.27 the AI rolls a jump each step with chance |x| *
								// 0.3, e.g. 9% at x = 0.3; npcJump stops further rolls until the
								// state changes.
								if(Mathf.Abs(transform.localPosition.x) > 0.27f){
									if(Random.Range(0.0f, 1.0f) < Mathf.Abs(transform.localPosition.x) * 0.3f){
										npcJump = true;
										readyJump = true;
									}
								}
							}
							
							mouse_Accel = AITarget;
						}
						else {
							mouse_Accel = xr_GameData.instance.receiveFData[0] % 1000 - 10;
						}
					}
				}
				else{
					ball_Force = Vector3.zero;
					slide_Force = Vector3.zero;
					xr_GameData.instance.player.powerRate = 0.0f;
					xr_GameData.instance.npc.powerRate = 0.0f;
					gravity = -20.0f;
				}
				mouse_Accel = Mathf.Clamp(mouse_Accel, -1.0f, 1.0f);
				
				// Force accumulates and is damped each step by 1 − resistance − breakSpeed, e.g.
				// 0.1 and 0.01 give a factor of 0.89.
				ball_Force += new Vector3(mouse_Accel, gravity, 0.0f);
				ball_Force *= (1.0f - resistance - breakSpeed);

				// At or below the floor the vertical force and height are cancelled. A jump ends
				// on landing, except for a networked opponent, whose state comes from the shared
				// npc record.
				if(transform.localPosition.y <= 0.0f){
					ball_Force += new Vector3(0.0f, -ball_Force.y, 0.0f);
					ball_Position = new Vector3(ball_Position.x, 0.0f, ball_Position.z);

					if(state == BALASTATE.sBALA_JUMP) {
						readyJump = false;
						audioRopeJump.Play();
						if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy || isLeft) state = BALASTATE.sBALA_IDLE;
					}
				}

				if(state != BALASTATE.sBALA_JUMP) {
					// Little force and little input mean idle and facing front; otherwise the
					// character faces the steering side and walks.
					if(Mathf.Abs(ball_Force.x) < 1.0f && Mathf.Abs(mouse_Accel) < 0.15f) {
						targetRot = new Vector3(0.0f, 180.0f, 0.0f);
						state = BALASTATE.sBALA_IDLE;
					}
					else{
						if(mouse_Accel > 0.0f) targetRot = new Vector3(0.0f, 90.0f, 0.0f);
						if(mouse_Accel < 0.0f) targetRot = new Vector3(0.0f, 270.0f, 0.0f);
						
						if(state != BALASTATE.sBALA_WALK && state != BALASTATE.sBALA_WALK2) state = BALASTATE.sBALA_WALK;
						
						// Above |force| 15 smoke shows and no braking applies; below it, with no
						// input, braking grows as force drops, e.g. force 5 gives (15 − 5) * 0.001
						// = 0.01.
						if(Mathf.Abs(ball_Force.x) > 15.0f){
							breakSpeed = 0.0f;
							smoke.emit = true;
						}
						else{
							if(Mathf.Abs(mouse_Accel) < 0.15f){
								breakSpeed = (15.0f - Mathf.Abs(ball_Force.x)) * 0.001f;
							}
							else {
								breakSpeed = 0.0f;
							}
							smoke.emit = false;
						}
					}
	
					if(isLeft)	xr_GameData.instance.player.powerRate = setJump(xr_GameData.instance.player.powerRate);
					else xr_GameData.instance.npc.powerRate = setJump(xr_GameData.instance.npc.powerRate);
				}
				else{
					smoke.emit = false;
				}
				
				// A networked opponent gets its jump impulse once, when its shared state becomes
				// sBALA_JUMP.
				if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy && !isLeft && !npcJump && state == BALASTATE.sBALA_JUMP){
					npcJump = true;
					ball_Force += new Vector3(0.0f, jumpForce, 0.0f);
				}

				ball_Position += ball_Force + slide_Force;
				ball_Rotation += new Vector3(0.0f, 0.0f, ball_Force.x);

				// A networked opponent takes x from the shared npc position and y from local
				// simulation. It moves 10% of the way when more than 0.1 away and snaps otherwise.
				if(cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy && !isLeft) {
					if(state != BALASTATE.sBALA_FALL && state != BALASTATE.sBALA_END){
						Vector3 newpos = new Vector3(xr_GameData.instance.npc.position.x / 63.75f, (start_Position + (ball_Position * 0.001f * ball_Speed)).y, transform.localPosition.z);
						
						if(Mathf.Abs( (newpos - transform.localPosition).magnitude ) > 0.1f) {
							transform.localPosition = Vector3.Lerp(transform.localPosition, newpos, 0.1f);
						}
						else {
							transform.localPosition = newpos;
						}
					}
				} 
				else {
					transform.localPosition = start_Position + (ball_Position * 0.001f * ball_Speed);
					if(spinFlag)	transform.localEulerAngles = start_Rotation - (ball_Rotation * 1.0f * ball_Speed);
				}
				
				// Floor yaw is mapped from 0–360 to −180–180, e.g. 350 becomes −10, and drives the
				// slide force directly, with a ±2 degree dead zone.
				float floorYaw = floor.localEulerAngles.y;
				if(floorYaw > 180.0f) floorYaw = floorYaw - 360.0f;
				if(Mathf.Abs(floorYaw) > 2.0f) {
					slide_Force.x = floorYaw * 1.0f;
				}
				else {
					slide_Force.x = 0.0f;
				}
			}
			else {
				smoke.emit = false;
				shadow.gameObject.active = false;
				// Between 0.37 and 0.42 the character is turned to face outward and shifted in its
				// own axes, so the offset follows the new facing. This branch also enters
				// sBALA_FALL.
				if(Mathf.Abs(transform.localPosition.x) < 0.42f) {
					if(transform.localPosition.x > 0.37f) {
						targetRot = new Vector3(0.0f, 90.0f, 0.0f);
						transform.localEulerAngles = new Vector3(0.0f, 90.0f, 0.0f);
						transform.Translate(-0.35f, -0.12f, 0.0f);
					}
					else if(transform.localPosition.x < -0.37f) {
						targetRot = new Vector3(0.0f, 270.0f, 0.0f);
						transform.localEulerAngles = new Vector3(0.0f, 270.0f, 0.0f);
						transform.Translate(0.35f, -0.12f, 0.0f);
					}
					state = BALASTATE.sBALA_FALL;
				}
				else {
					// Farther out the character drops 0.95 per step while above −1, and the fall
					// becomes sBALA_END once y < −0.2.
					if(transform.localPosition.y > -1.0f) {
						transform.Translate(0.0f, -0.95f, 0.0f);
					}
					if(state == BALASTATE.sBALA_FALL) {
						if(transform.localPosition.y < -0.2f) {
							state = BALASTATE.sBALA_END;
						}
					}
				}
			}

			// Euler angles close 25% of the remaining gap each step and snap once the gap is tiny.
			Vector3 spin = targetRot - transform.localEulerAngles;
			float dist = spin.magnitude;
			if (dist > 0.0001) {
				spin.Normalize();
				transform.localEulerAngles += spin * dist * 0.25f;
			}
			else {
				transform.localEulerAngles = targetRot;
			}
			#endregion
		}
		else{
			smoke.emit = false;
		}

		// On result or end both characters stand side by side facing front, and shared positions
		// are cleared, except for user index 2.
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT || xr_GameData.instance.mainState == MAINSTATE.sMAIN_END){
			shadow.gameObject.active = true;
			targetRot = new Vector3(0.0f, 180.0f, 0.0f);
			transform.localEulerAngles = new Vector3(0.0f, 180.0f, 0.0f);
			if(cGlobalManager.instance.ActiveUserIndex == 0){
				if(isLeft) transform.localPosition = new Vector3(-0.08f, 0.0f, 0.0f);
				else transform.localPosition = new Vector3(0.08f, 0.0f, 0.0f);
				xr_GameData.instance.player.position = Vector3.zero;
				xr_GameData.instance.npc.position = Vector3.zero;
			}
			else if(cGlobalManager.instance.ActiveUserIndex == 1){
				if(isLeft) transform.localPosition = new Vector3(0.08f, 0.0f, 0.0f);
				else transform.localPosition = new Vector3(-0.08f, 0.0f, 0.0f);
				xr_GameData.instance.player.position = Vector3.zero;
				xr_GameData.instance.npc.position = Vector3.zero;
			}
			else if(cGlobalManager.instance.ActiveUserIndex == 2) {
				transform.localPosition = new Vector3(-0.08f, 0.0f, 0.0f);
				xr_GameData.instance.player.position = transform.localPosition * 63.75f;
			}
		}
		else if(isLeft){
			// The local state is published unless a win or lose result has already been written
			// into the shared record.
			if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_RESULT 
			&& (xr_GameData.instance.player.bState != BALASTATE.sBALA_WIN && xr_GameData.instance.player.bState != BALASTATE.sBALA_LOSE)) {
				xr_GameData.instance.player.bState = state;
			}
			
			xr_GameData.instance.readyRun = readyJump;
			
			// The player also zeroes both shared positions during the opening half second, so the
			// floor stays level.
			if(xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer < 0.5f){
				xr_GameData.instance.player.position =Vector3.zero;
				xr_GameData.instance.npc.position = Vector3.zero;
			}
			else if(state != BALASTATE.sBALA_FALL && state != BALASTATE.sBALA_END) xr_GameData.instance.player.position = transform.localPosition * 63.75f;
		}
		else{
			if(xr_GameData.instance.npc.bState != BALASTATE.sBALA_WIN && xr_GameData.instance.npc.bState != BALASTATE.sBALA_LOSE) xr_GameData.instance.npc.bState = state;
			
			if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy) {
				if(xr_GameData.instance.mainTimerMax - xr_GameData.instance.mainTimer < 0.5f){
					xr_GameData.instance.player.position = Vector3.zero;
					xr_GameData.instance.npc.position = Vector3.zero;
				}
				else if(state != BALASTATE.sBALA_FALL && state != BALASTATE.sBALA_END) xr_GameData.instance.npc.position = transform.localPosition * 63.75f;
			}
		}

		// Offsets the shadow by minus the character's height, so it stays just above the floor
		// while jumping.
		shadow.localPosition = new Vector3(0.0f, 0.001f - transform.localPosition.y, 0.0f);

		UpdateSound();
	}
	
	void Update () {
	}
	
	/// <summary>
	/// Performs a requested jump when power exceeds 0.2, costing 0.3; otherwise the request is
	/// dropped. Side force follows facing, e.g. jumpForce 25 and stPower 10 give x = ±(5 + 1);
	/// facing front jumps straight up.
	/// </summary>
	private float setJump(float powerRate)
    {
		if(readyJump){
			if(powerRate > 0.2f){
				
				float superpower = 0.0f;
				if(isLeft) superpower = xr_GameData.instance.player.stPower;
				else superpower = xr_GameData.instance.npc.stPower;				
				
				if(targetRot.y < 100.0f) ball_Force += new Vector3((jumpForce * 0.2f) + (superpower * 0.1f), jumpForce, 0.0f);
				else if(targetRot.y > 260.0f) ball_Force += new Vector3(-(jumpForce * 0.2f) - (superpower * 0.1f), jumpForce, 0.0f);
				else ball_Force += new Vector3(0.0f, jumpForce, 0.0f);
				state = BALASTATE.sBALA_JUMP;
				powerRate -= 0.3f;
				
				audioDashJump.Play();
				if(isLeft){
					xr_GameData.instance.jumpFlag = true;
				}
			}
			else{
				readyJump = false;
			}
		}
		return powerRate;
	}
	
	private void UpdateSound(){
		// Footstep volume is reset to 0.3 on every fixed step.
		soundFoot.SetVolume(0.3f);
	}
}
