/*
 * Drives the launched rhino for whichever side playerOrder selects. Each fixed step it reads that
 * side's rState from xr_GameData, plays the matching animation and advances the flight, slide or
 * stop, then writes the possibly changed state back. checkShoot fixes angle, power and drag, runs
 * the flight formula ahead in 0.02 steps to score the landing into rhinoRecord or rhinoRecord2,
 * and sets SHOOT. shootRhino then replays that formula one step per FixedUpdate until the rhino
 * reaches height -8.5. LateUpdate stretches the pelvis bones and, after the splash, tilts them
 * into a dive, while camera offsets, rhinoDone and UI flags are shared through xr_GameData.
 */
using UnityEngine;

public class xr_rRhinoControl : MonoBehaviour {
	/// <summary>
	/// Sentinel that ends the cameraY table; cameraVibration stops once the next entry equals it.
	/// </summary>
	private const float ENDCODE = 999f;
	
	private float frameCnt = 0f;
	private float frameDelta = 0f;
	private int alwaysPlus = 0;
	
	public Transform floor;
	public Transform pelvis;
	public Transform pelvisRoot;
	public Transform shadow;
	public Transform shadow2;
	public Transform blobShadow;
	private bool smokeFlag = false;
	public ParticleEmitter smoke;
	public ParticleEmitter smoke2;
	public ParticleEmitter water;
	public Transform waterWave;
	public float waveAlpha = 0.6f;
	public MeshRenderer wave;
	public bool debug = false;
	private float distPelv = 0f;		// 몸 늘어나는거
	private float distPelvTarget = 0f;  //수치가 높을수록 늘어난다.
	/// <summary>
	/// Offsets that diveRhino adds to pelvisRoot each frame; LateUpdate zeroes them until the
	/// splash has played.
	/// </summary>
	private Vector3 pelvPos = new Vector3(0f, 0f, 0f);
	private Vector3 pelvRot = new Vector3(0f, 0f, 0f);
	/// <summary>
	/// Launch position recorded in checkShoot; every trajectory point is measured from it.
	/// </summary>
	private Vector3 flyStart = Vector3.zero;
	/// <summary>
	/// Flight time, advanced by 0.02 per shootRhino step and reset to 0 in IDLE.
	/// </summary>
	public float shootDeltaTime = 0f;
	public float shootSpeed = 60f;
	public float shootPower = 4.5f;
	public float shootAngle = 45f;	
	public float gravity = 30f;
	/// <summary>
	/// Starts at 3, gains 0.75 per degree of shootAngle at launch, then shrinks by airResistance
	/// each step and never drops below 1.
	/// </summary>
	public float addPower = 3f;
	public float airResistance = 0.99f;
	/// <summary>
	/// Captured in Start, before any shot changes airResistance.
	/// </summary>
	private float baseAirResistance;
	/// <summary>
	/// Set by checkShoot; it chooses the shoot clip, whether the rhino rolls, and how landing is
	/// handled.
	/// </summary>
	private bool resultGood = false;
	/// <summary>
	/// Backward drift per step after a failed landing; it starts at 1 and is applied only while
	/// above 0.1.
	/// </summary>
	private float stopZ = 0f;
	
	private bool soundOneShot = false;
	public AudioSource audioFallWater;
	public AudioSource audioRlanding1, audioRlanding2;
	public AudioSource audioRflyLong, audioRloud, audioRnormal, audioRsoft;
	
	public Material changeEye;
	public Texture eye1, eye2;
	private int eyeCnt = 0;
	
	private RHINSTATE state = RHINSTATE.sRHIN_IDLE;
	private RHINSTATE stateOld = RHINSTATE.sRHIN_IDLE;
	/// <summary>
	/// 0 while airborne; it becomes 1 on the first step at ground height, so the landing
	/// bookkeeping runs once.
	/// </summary>
	private int savePos = 0;
	
	/// <summary>
	/// Vertical camera offsets used one per step by cameraVibration, beginning at index 0 when
	/// endCnt is set to 1.
	/// </summary>
	private float[] cameraY = new float[] {
		-1.6f, -1.3f, -1f, -0.5f, 0f, 0f, 0.5f, 1f, 1.3f, 1.6f,
		1.3f, 1f, 0.5f, 0f, 0f, -0.5f, -1f, -0.5f, 0f, ENDCODE
	};
	/// <summary>
	/// 0 means no shake; otherwise it is a 1-based index into cameraY.
	/// </summary>
	private int endCnt = 0;
	
	void Start() {
		smoke.emit = false;
		baseAirResistance = airResistance;
		// The renderer found under waterWave replaces whatever wave was assigned in the Inspector.
		wave = waterWave.GetComponentInChildren<MeshRenderer>();
	}
	
	void FixedUpdate() {
		if (cSceneManager.instance.Fading) {
			return;
		}
		
		if (xr_GameData.instance.pause) {
			// Only speeds of exactly 0 or not 0 are swapped, so a clip playing at 0.5 keeps that
			// speed after a pause.
			foreach(AnimationState anim in animation) {
				if(anim.speed != 0f) {
					anim.speed = 0f;
				}
			}
			smoke.emit = false;
			return;
		}
		else {
			foreach(AnimationState anim in animation) {
				if(anim.speed == 0f) {
					anim.speed = 1f;
				}
			}
		}
		
		frameCnt++;
		
		if (xr_GameData.instance.playerOrder == 0) {
			state = xr_GameData.instance.player.rState;
		}
		else {
			state = xr_GameData.instance.npc.rState;
		}
		// A state change restarts frameDelta and re-arms the one-shot sound, so frameDelta always
		// measures time spent in the current state.
		if (state != stateOld) {
			soundOneShot = false;
			frameDelta = 0f;
		}
		stateOld = state;
		frameDelta += Time.fixedDeltaTime;


		eyeCnt++;
		// eyeCnt/8 % 15 is 0 for eight of every 120 steps (eyeCnt 0–7, 120–127, …), showing eye2
		// briefly as a blink.
		if ((eyeCnt/8)%15 != 0) {
			changeEye.mainTexture = eye1;
		}
		else {
			changeEye.mainTexture = eye2;
		}
		
		switch (state) {
		case RHINSTATE.sRHIN_IDLE:
			if (xr_GameData.instance.playerOrder == 0) {
				// rhinoDone starts at 0 for a side's first round and at 1 once it has a win; the
				// per-shot values below are reset while waiting.
				if (xr_GameData.instance.player.winCount == 0) {
					xr_GameData.instance.rhinoDone = 0;
				}
				else {
					xr_GameData.instance.rhinoDone = 1;
				}
			}
			else {
				if (xr_GameData.instance.npc.winCount == 0) {
					xr_GameData.instance.rhinoDone = 0;
				}
				else {
					xr_GameData.instance.rhinoDone = 1;
				}
			}
			
		    stopZ = 0f;
			addPower = 3f;
			waveAlpha = 0f;
			soundOneShot = false;
			shootDeltaTime = 0f;
			flyStart = Vector3.zero;
			animation.CrossFade("idle", 0.2f);
			break;

		case RHINSTATE.sRHIN_PULL1:
			animation.CrossFade("pull1", 0.2f);
			break;
			
		case RHINSTATE.sRHIN_PULL2:
			animation.CrossFade("pull2", 0.2f);
			break;
	
		case RHINSTATE.sRHIN_RETURN:
			animation.CrossFade("pull1", 0.05f);
			break;
			
		case RHINSTATE.sRHIN_SHOOT:
			if (resultGood) {
				animation.CrossFade("shoot", 0.05f);
			}
			else {
				animation["shoot2"].speed = 1f;
				animation.CrossFade("shoot2", 0.05f);
			}
			break;
			
		case RHINSTATE.sRHIN_ROLLING:
			animation.CrossFade("rolling", 0.05f);
			break;
			
		case RHINSTATE.sRHIN_WINSTAND_GOOD:
			{
				// The winstand_good clip is started by shootRhino on landing; this state just
				// waits out its full length.
				if (frameDelta >= animation.GetClip("winstand_good").length) {
					state = RHINSTATE.sRHIN_WINSTAND_GOOD_END;
				}
			}
			break;
			
		case RHINSTATE.sRHIN_WINSTAND_GOOD_END:
			animation.CrossFade("winstand_good_end", 0.05f);
			break;
			
		case RHINSTATE.sRHIN_WINSTAND_BAD:
			{
				animation.CrossFade("winstand_bad", 0.05f);
				
				// This adds a second fixedDeltaTime on top of the one added each step, so BAD_END
				// begins after half the clip length has passed.
				frameDelta += Time.fixedDeltaTime;
				if (frameDelta >= animation.GetClip("winstand_bad").length) {
					state = RHINSTATE.sRHIN_WINSTAND_BAD_END;
				}
			}
			break;
			
		case RHINSTATE.sRHIN_WINSTAND_BAD_END:
			animation.CrossFade("winstand_bad_end", 0.05f);
			break;
			
		case RHINSTATE.sRHIN_SLIDE:
			animation.CrossFade("slide", 0.05f);
			slideRhino();
			break;
			
		default:
			break;
		}
		
		// 파도 초기화
		wave.material.SetColor("_TintColor", new Color(1f, 1f, 1f, waveAlpha));
		
		if (xr_GameData.instance.playerOrder == 0) {
			// Writing back here lets state changes made in the switch reach the shared record even
			// when not in PLAY.
			xr_GameData.instance.player.rState = state;
		}
		else {
			xr_GameData.instance.npc.rState = state;
		}
	
		// stopZ
		if (stopZ > 0.1f) {
			// From 1, stopZ falls 0.0175 per step, so the drift lasts about 52 steps and moves the
			// rhino roughly 28.8 further along -z.
			transform.position += new Vector3(0f, 0f, -stopZ);
			stopZ -= 0.0175f;
			smoke2.emit = true;
		}
		else {
			smoke2.emit = false;
		}
		
		shadowControl();
		
		// Input, flight and camera shake run only during PLAY.
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) {
			return;
		}
		
		if (xr_GameData.instance.playerOrder == 0) {
			state = xr_GameData.instance.player.rState;
		}
		else {
			state = xr_GameData.instance.npc.rState;
		}

		// distPelv
		if (state < RHINSTATE.sRHIN_SHOOT) {
			// Button flags are consumed by resetting them to 0. distPelvTarget follows power: a
			// powerRate of 0.5 gives -10.
			if (xr_GameData.instance.rhinoBtn1 == 1) {
				if (!audioRnormal.isPlaying) {
					audioRnormal.Play();
				}
				xr_GameData.instance.rhinoBtn1 = 0;
			}
			if (xr_GameData.instance.rhinoBtn2 == 1) {
				checkShoot();
				xr_GameData.instance.rhinoBtn2 = 0;
			}
			if (xr_GameData.instance.playerOrder == 0) {
				distPelvTarget = -xr_GameData.instance.player.powerRate*20f;
			}
			else {
				distPelvTarget = -xr_GameData.instance.npc.powerRate*20f;
			}
		}
		else if (state < RHINSTATE.sRHIN_SLIDE) {
			shootRhino();
		}
		
		cameraVibration();
		
		if (xr_GameData.instance.playerOrder == 0) {
			xr_GameData.instance.player.rState = state;
		}
		else {
			xr_GameData.instance.npc.rState = state;
		}

		alwaysPlus++;
		if (alwaysPlus > 99999) {
			alwaysPlus -= 99999;
		}
	}
	
	/// <summary>
	/// LateUpdate runs after animation has posed the bones, so the pelvis translations added here
	/// sit on top of the animated pose; stretching continues while paused so the pose holds.
	/// </summary>
	void LateUpdate() {
		if (xr_GameData.instance.pause) {
			stretchRhino();
			return;
		}
		
		if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) {
			return;
		}
		
		if (xr_GameData.instance.playerOrder == 0) {
			state = xr_GameData.instance.player.rState;
		}
		else {
			state = xr_GameData.instance.npc.rState;
		}
		
		stretchRhino();
		
		// soundOneShot is set by the water splash in slideRhino, so the dive pose starts only
		// after the rhino hits the water.
		if (soundOneShot) {
			diveRhino();
		}
		else {
			pelvPos = new Vector3(0f, 0f, 0f);
			pelvRot = new Vector3(0f, 0f, 0f);
		}
		
		// slide Rhino started
		if (state == RHINSTATE.sRHIN_SLIDE) {
			xr_GameData.instance.cameraMoveSpeed = 0.1f;
			// Subtracting this moves the gap by (0.13, 0.18, -0.18) every frame in SLIDE until
			// slideRhino clears it at 3.2 seconds.
			xr_GameData.instance.cameraGap -= new Vector3(-0.13f, -0.18f, 0.18f);
		}
		
		if (xr_GameData.instance.playerOrder == 0) {
			xr_GameData.instance.player.rState = state;
		}
		else {
			xr_GameData.instance.npc.rState = state;
		}
	}
	
	//--------------------------------------------
	// RHINO CONTROL
	//--------------------------------------------
	void checkShoot() {
		frameCnt = 0;
		
		if (!debug) {
			// The angle comes from the floor's yaw: a yaw of 325 gives 360 - 325 + 10 = 45
			// degrees.
			shootAngle = 360f - floor.localEulerAngles.y + 10f;
			if (xr_GameData.instance.playerOrder == 0) {
				// For example, a powerRate of 0.8 with stPower 100 gives 0.8 × 0.62 = 0.496.
				shootPower = xr_GameData.instance.player.powerRate * (0.52f + xr_GameData.instance.player.stPower*0.001f);
			}
			else {
				float pwrRate = xr_GameData.instance.npc.powerRate;
				// On the npc side, half the time power is raised by 30 percent, capped at 1.
				if (Random.Range(0, 2) == 0) {
					pwrRate = Mathf.Clamp(pwrRate*1.3f, 0f, 1f);
				}
				shootPower = pwrRate * (0.52f + xr_GameData.instance.npc.stPower*0.001f);
			}
		}
		
		// In networked play, side 0 publishes its values and side 1 replaces the ones just
		// computed with the received pair.
		if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy) {
			if (xr_GameData.instance.playerOrder == 0) {
				xr_GameData.instance.player.shootAngle = shootAngle;
				xr_GameData.instance.player.shootPower = shootPower;
			}
			else {
				shootAngle = xr_GameData.instance.npc.shootAngle;
				shootPower = xr_GameData.instance.npc.shootPower;
			}
		}
		
		// Steeper shots lose speed faster: 45 degrees takes 0.003 off the per-step factor. Each
		// shot starts again from the original factor.
		airResistance = baseAirResistance;
		if (shootAngle > 30f) {
			airResistance -= (shootAngle - 30f)*0.0002f;
		}
		
		// addPower is reset only in IDLE, so at 45 degrees it goes from 3 to 36.75.
		addPower += shootAngle*0.75f;
		// The simulation below decays addPower, so it is restored afterward and shootRhino replays
		// the same decay from the launch value.
		float addPowerSave = addPower;
		
		// The rhino is detached from its parent and turned to face backward, and its launch point
		// becomes the trajectory origin.
		transform.parent = null;
		transform.localEulerAngles = new Vector3(0f, 180f, 0f);
		flyStart = transform.position;
		
		float calcTime = 0f;
		float flyHeight = 0f;
		// Steps the same formula as shootRhino in 0.02 increments until the height reaches -8.5,
		// giving the landing time.
		while (flyHeight > -8.5f) {
			calcTime += 0.02f;
			addPower *= airResistance;
			addPower = Mathf.Clamp(addPower, 1f, float.MaxValue);
			flyHeight = flyStart.y + ((shootPower*addPower + 4f)*calcTime*shootSpeed*Mathf.Sin(shootAngle*Mathf.Deg2Rad) - (calcTime*shootSpeed)*calcTime*shootSpeed/gravity);
		}
		
		// flyDist is the landing z; the score is ceil(-flyDist/1.612) - 4, so -161.2 scores 96. A
		// win needs -flyDist/1.612 above mainTimerMax + 5.
		float flyDist = flyStart.z - (shootPower*addPower + 4f)*calcTime*shootSpeed*Mathf.Cos(shootAngle*Mathf.Deg2Rad);
		addPower = addPowerSave;
		if (((flyDist/1.612f) + 5f) < -xr_GameData.instance.mainTimerMax) {
			resultGood = true;
			xr_GameData.instance.win = RESULT.sRESULT_COMPLETED;
			if (xr_GameData.instance.playerOrder == 0) {
				xr_GameData.instance.rhinoRecord[xr_GameData.instance.player.winCount] = Mathf.CeilToInt(-flyDist/1.612f) - 4;
			}
			else {
				// In networked play, side 1's record is not written here.
				if (!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy) {
					xr_GameData.instance.rhinoRecord2[xr_GameData.instance.npc.winCount] = Mathf.CeilToInt(-flyDist/1.612f) - 4;
				}
			}
		}
		else {
			resultGood = false;
			xr_GameData.instance.win = RESULT.sRESULT_FAILED;
			if (xr_GameData.instance.playerOrder == 0) {
				// A failed shot is stored as a negative value: a flyDist of -100 gives
				// -(ceil(62.03)) - 4 = -67.
				xr_GameData.instance.rhinoRecord[xr_GameData.instance.player.winCount] = 0 - Mathf.CeilToInt(-(flyDist/1.612f)) - 4;
			}
			else {
				if (!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy) {
					xr_GameData.instance.rhinoRecord2[xr_GameData.instance.npc.winCount] = 0 - Mathf.CeilToInt(-(flyDist/1.612f)) - 4;
				}
			}
		}
		
		audioRloud.Play();
		audioRflyLong.Play();
		xr_GameData.instance.cameraRot = Vector3.zero;
		xr_GameData.instance.cameraGap = Vector3.zero;
		
		state = RHINSTATE.sRHIN_SHOOT;
	}
	
	// 코뿔소 실제 날라가는 부분
	void shootRhino() {
		// The stretch is cleared for flight, and time advances by the same 0.02 step used in
		// checkShoot.
		distPelv = 0f;
		distPelvTarget = 0f;
		shootDeltaTime += 0.02f;
		
		addPower *= airResistance;
		addPower = Mathf.Clamp(addPower, 1f, float.MaxValue);
		
		float tempY = flyStart.y + ((shootPower*addPower + 4f)*shootDeltaTime*shootSpeed*Mathf.Sin(shootAngle*Mathf.Deg2Rad) - (shootDeltaTime*shootSpeed)*shootDeltaTime*shootSpeed/gravity);
		float tempZ = flyStart.z - (shootPower*addPower + 4f)*shootDeltaTime*shootSpeed*Mathf.Cos(shootAngle*Mathf.Deg2Rad);
		
		// 구르는 모션
		if (state == RHINSTATE.sRHIN_SHOOT || state == RHINSTATE.sRHIN_SHOOTEND) {
			// Looks 2.5 rolling-clip lengths ahead; if the rhino would be below ground by then, a
			// good shot switches to ROLLING so the roll plays before touchdown.
			float afterTime = shootDeltaTime + animation.GetClip("rolling").length*2.5f;
			float afterY = flyStart.y + ((shootPower*addPower + 4f)*afterTime*shootSpeed*Mathf.Sin(shootAngle*Mathf.Deg2Rad) - (afterTime*shootSpeed)*afterTime*shootSpeed/gravity);
			if (afterY < -8.5f) {
				if (resultGood) {
					state = RHINSTATE.sRHIN_ROLLING;
				}
			}
		}
		
		// While above ground, the shared position holds height and z converted to score units.
		if (tempY > -8.5f) {
			savePos = 0;
			transform.position = new Vector3(0f, tempY, tempZ);
			if (xr_GameData.instance.playerOrder == 0) {
				xr_GameData.instance.player.position = 
					new Vector3(transform.position.x, transform.position.y, Mathf.CeilToInt(-transform.position.z/1.612f) - 4f);
			}
			else {
				xr_GameData.instance.npc.position = 
					new Vector3(transform.position.x, transform.position.y, Mathf.CeilToInt(-transform.position.z/1.612f) - 4f);			
			}
		}
		else {
			// On the ground, smoke emits for a single step: it is switched on only while smokeFlag
			// is unset and switched off on the next step.
			if (smoke.emit) {
				smoke.emit = false;
			}
			if (!smokeFlag) {
				smokeFlag = true;
				smoke.emit = true;
			}			
			// On the first grounded step, rhinoDone is incremented. A good shot reports its
			// precomputed record, and a failed one reports its actual z in score units.
			if (savePos == 0) {
				savePos++;
				++xr_GameData.instance.rhinoDone;
				transform.position = new Vector3(0f, tempY, tempZ);
				if (resultGood) {
					if (xr_GameData.instance.playerOrder == 0) {
						xr_GameData.instance.player.position = 
							new Vector3(transform.position.x, transform.position.y, (float)xr_GameData.instance.rhinoRecord[xr_GameData.instance.player.winCount]);
					}
					else {
						xr_GameData.instance.npc.position = 
							new Vector3(transform.position.x, transform.position.y, (float)xr_GameData.instance.rhinoRecord2[xr_GameData.instance.npc.winCount]);
					}
				}
				else {
					if (xr_GameData.instance.playerOrder == 0) {
						xr_GameData.instance.player.position = 
							new Vector3(transform.position.x, transform.position.y, Mathf.CeilToInt(-transform.position.z/1.612f) - 4f);
					}
					else {
						xr_GameData.instance.npc.position = 
							new Vector3(transform.position.x, transform.position.y, Mathf.CeilToInt(-transform.position.z/1.612f) - 4f);
					}
				}
			}
			// Height is held at ground level for every grounded step.
			transform.position = new Vector3(0f, -8.5f, transform.position.z);
						
			// A rolling landing starts the camera shake, plays the win sound and moves to
			// WINSTAND_GOOD.
			if (state == RHINSTATE.sRHIN_ROLLING) {
				endCnt = 1;
				audioRlanding1.Play();
				cDeviceManager.Vibrate();
				state = RHINSTATE.sRHIN_WINSTAND_GOOD;
				animation.CrossFade("winstand_good", 0.05f);
				cSoundManager.instance.playSound(cResourcesManager.getPeopleWinSound());
			}
				
			if (resultGood == false) {
				// The first failed touchdown moves to WINSTAND_BAD. In later states, the drift
				// starts at 1 once, and when it has decayed below 0.25 the camera eases to a side
				// view for camera types 3 and 4.
				if (state < RHINSTATE.sRHIN_ROLLING) {
					audioRlanding2.Play();
					cDeviceManager.Vibrate();
					state = RHINSTATE.sRHIN_WINSTAND_BAD;
				}
				else {
					if (stopZ == 0f) {
						stopZ = 1f;
					}
					if (stopZ < 0.25f) {
						xr_GameData.instance.cameraMoveSpeed = 0.06f;
						if (xr_GameData.instance.cameraType == 3) {
							xr_GameData.instance.cameraGap = new Vector3(-8f, 0f, 15f);
						}
						else if (xr_GameData.instance.cameraType == 4) {
							xr_GameData.instance.cameraGap = new Vector3(-8f, 0f, -15f);
						}
					}
				}
			}
		}
	}
	
	// 코뿔소가 물속으로 미끄러지는 부분
	void slideRhino() {
		pelvis.localPosition = new Vector3(0f, 0f, 0f);
		
		// 코뿔소 애니메이션, 위치 작업
		if (transform.localPosition.z >= -105f) {
			if (!audioRloud.isPlaying) {
				audioRloud.Play();
			}
			if (transform.localPosition.z < -52f) {
				transform.localPosition += new Vector3(0f, -1f, 0f);
			}
			transform.localPosition += new Vector3(0f, 0f, -2.5f);
		}
		else if (!soundOneShot) {
			// The first step past -105 plays the splash, increments rhinoDone, records 1 and
			// enables diveRhino; later steps only sink the rhino 0.05 per step.
			soundOneShot = true;
			
			audioFallWater.Play();
			++xr_GameData.instance.rhinoDone;
			water.emit = true;
			if (xr_GameData.instance.playerOrder == 0) {
				xr_GameData.instance.rhinoRecord[xr_GameData.instance.player.winCount] = 1;
			}
			else {
				xr_GameData.instance.rhinoRecord2[xr_GameData.instance.npc.winCount] = 1;
			}
			transform.localPosition += new Vector3(0f, -0.05f, -0.05f);
		}
		else {
			water.emit = false;
			
			// 누워있을때 안보였으니 넣어준 것,
			animation["shoot2"].speed = 0.5f;
			animation.CrossFade("shoot2", 0.05f);
			
			transform.localPosition += new Vector3(0f, -0.05f, -0.05f);;
		}
		
		// After 1.5 seconds in SLIDE the UI result flags change; at 3.2 seconds the slide ends.
		if (frameDelta >= 1.5f) {
			xr_GameData.instance.completed = UISTATE.sUI_DONE;
			xr_GameData.instance.failed = UISTATE.sUI_PROCESS;
		}
		if (transform.localPosition.z < -102.5f) {
			// 코뿔소 들어간 곳 파도...(water)
			if (waveAlpha == 0f) {
				waveAlpha = 0.3f;
			}
			if (waveAlpha > 0.01f) {
				waveAlpha -= 0.003f;
			}
			waterWave.localScale += new Vector3(4f, 4f, 4f);
		}
		if (frameDelta >= 3.2f) {
			xr_GameData.instance.cameraGap = Vector3.zero;
			waveAlpha = 0f;
			waterWave.localScale = new Vector3(150f, 75f, 100f);
			state = RHINSTATE.sRHIN_END;
		}
	}
	
	// *** 급정거 할때 폼이 나오는~ 다이빙을 함!!
	void diveRhino() {
		// Eases pelvRot toward -25 degrees by 5 percent of the gap per frame and snaps to it
		// within 0.1; both offsets are added to pelvisRoot every LateUpdate.
		if (Mathf.Abs((new Vector3(-25f, 0f, 0f) - pelvRot).magnitude) > 0.1f) {
			pelvRot = Vector3.Lerp(pelvRot, new Vector3(-25f, 0f, 0f), 0.05f);
			pelvPos = Vector3.Lerp(pelvPos, new Vector3(0f, -0.03f, -0.03f), 0.05f);
		}
		else {
			pelvRot = new Vector3(-25f, 0f, 0f);
			pelvPos = new Vector3(0f, -0.03f, -0.03f);
		}
		
		pelvisRoot.localEulerAngles += pelvRot;
		pelvisRoot.localPosition += pelvPos;
	}
	
	// 그림자~
	void shadowControl() {
		// Before launch the ground shadow follows the stretch: distPelv -10 gives z 0.19 and y
		// scale 2.8. After launch shadow2 is used, or blobShadow in SLIDE.
		if (state < RHINSTATE.sRHIN_SHOOT) {
			shadow.gameObject.active = true;
			shadow2.gameObject.active = false;
			blobShadow.gameObject.active = false;
			shadow.localPosition = new Vector3(-0.03f, 0f, 0.24f - -distPelv*0.005f);
			shadow.localScale = new Vector3(1.8f, 1.8f + -distPelv*0.1f, 1.8f);			
		}
		else {
			shadow.gameObject.active = false;
			if (state != RHINSTATE.sRHIN_SLIDE) {
				shadow2.gameObject.active = true;
			}
			else {
				blobShadow.gameObject.active = true;
			}
		}
	}
	
	void stretchRhino() {
		// distPelv moves 0.2 per frame toward the target (1.5 in SLIDE, where the target is forced
		// to 0) and snaps once within 1. From 0 to -10 this takes 45 frames to reach -9, then it
		// snaps. pelvis and pelvisRoot move in opposite directions along the floor's z.
		if (state < RHINSTATE.sRHIN_SLIDE) {
			if (distPelvTarget - distPelv > 1f) {
				distPelv += 0.2f;
			}
			else if (distPelvTarget - distPelv < -1f) {
				distPelv -= 0.2f;
			}
			else {
				distPelv = distPelvTarget;
			}		
		pelvis.Translate(new Vector3(0f, 0f, -distPelv), floor.transform);
		pelvisRoot.Translate(new Vector3(0f, 0f, distPelv), floor.transform);
		}
		else if (state == RHINSTATE.sRHIN_SLIDE) {
			distPelvTarget = 0f;
			if (distPelvTarget - distPelv > 1f) {
				distPelv += 1.5f;
			}
			else if (distPelvTarget - distPelv < -1f) {
				distPelv -= 1.5f;
			}
			else {
				distPelv = distPelvTarget;
			}
		pelvis.Translate(new Vector3(0f, 0f, -distPelv), floor.transform);
		pelvisRoot.Translate(new Vector3(0f, 0f, distPelv), floor.transform);
		}
	}
	
	void cameraVibration() {
		// Each step sets the camera height from cameraY[endCnt-1] and stops when the next entry is
		// ENDCODE, so entries 0 to 17 play over 18 steps.
		if (endCnt != 0) {
			xr_GameData.instance.cameraMoveSpeed = 0.5f;
			xr_GameData.instance.cameraGap = new Vector3(0f, cameraY[endCnt-1], 0f);
			endCnt++;
			if (cameraY[endCnt] == ENDCODE) {
				endCnt = 0;
			}
		}
	}
}
