/*
 * Runs one side's octo character in a head-shaking contest, where isLeft picks the player or the
 * npc record in xr_GameData. Each Unity callback first loads that side's oState and oStateTarget
 * from the shared data and writes them back at the end, so the shared record carries the state
 * between callbacks and other scripts. Update picks the material, samples click input and sends
 * PAIN/ROLL/SLIDE/VERTICAL through selectState. FixedUpdate runs the timed states that slide
 * octoSkin on and off, plays sounds, and turns head movement from rollHead, slideHead or
 * verticalHead into neckAngle and powerRate. LateUpdate then adds the smoothed neck rotation onto
 * the animated neck bone.
 */
using UnityEngine; 

public class xr_oCharControl : MonoBehaviour {
    /// <summary>
    /// Counts FixedUpdate ticks since the last state change. It is reset when state differs from
    /// stateOld, and selectState also resets it.
    /// </summary>
    private float frameCnt;
    /// <summary>
    /// Seconds spent in the current timed state, reset to 0 on every state change. ATTACH and
    /// DETACH test it against exactly 0 so their sounds fire only on the first tick.
    /// </summary>
    private float frameDelta;

	/// <summary>
	/// True drives the player record, mouse input and full-volume sounds; false drives the npc
	/// record, network or AI input, and quieter sounds.
	/// </summary>
	public bool isLeft;

    public GameObject octoSkin;
    /// <summary>
    /// octoPos is the resting local position of octoSkin with the clothes offset removed.
    /// octoPosAdd is an x offset added to it: -0.5 while the octo is away and 0 once it has
    /// attached.
    /// </summary>
    private Vector3 octoPos = Vector3.zero;
    private Vector3 octoPosAdd = Vector3.zero;
	/// <summary>
	/// Set in Start only when isLongHead reports true for the equipment in use, and subtracted from
	/// the skin's start position.
	/// </summary>
	private Vector3 octoClothesPos = Vector3.zero;

    /// <summary>
    /// Set to 0 each time a roll quadrant is passed and incremented once per LateUpdate.
    /// </summary>
    private int frameJudge;

    /// <summary>
    /// Which roll threshold the judge is waiting for, 0 to 3. The initial -1 falls to the default
    /// case, which sets 0 on the first ROLL tick without scoring.
    /// </summary>
    private int judge = -1;
    /// <summary>
    /// Either 0 or 1. It flips when the neck overshoots the opposite threshold, which reverses the
    /// order in which judge walks the quadrants.
    /// </summary>
    private int judgeDir;

    /// <summary>
    /// Base powerRate gain for each roll quadrant the neck passes.
    /// </summary>
    private float judgePoint = 0.04f;
    /// <summary>
    /// Roll thresholds in degrees: index 0 must be undershot and index 1 exceeded on the axis each
    /// judge case checks.
    /// </summary>
    private float[] rollJudge = new float[2] { -25f, 25f };
    private float[] slideJudge = new float[2] { -30f, 30f };
    private float[] verticalJudge = new float[2] { -40f, 40f };

    /// <summary>
    /// Accumulated head offset in degrees, x sideways and y vertical. LateUpdate clamps it to ±45,
    /// and FixedUpdate zeroes it whenever no click is held.
    /// </summary>
    private Vector2 neckAngle = Vector2.zero;
    private Vector2 neckAngleOld = Vector2.zero;
    private Vector3 neckTarget = Vector3.zero;
    /// <summary>
    /// Smoothed rotation added to the neck bone every LateUpdate. It persists across frames so the
    /// head eases toward its target, and releasing the mouse resets it to identity.
    /// </summary>
    private Quaternion neckAdd = Quaternion.identity;

    public Transform neckBone;
    /// <summary>
    /// Slerp fraction per LateUpdate: 0.5 closes half the remaining gap between neckAdd and its
    /// target each frame.
    /// </summary>
    private float neckSlerp = 0.5f;

    /// <summary>
    /// Last pointer position used by the head functions; they overwrite it after reading, so each
    /// call returns only the movement since the previous tick.
    /// </summary>
    private Vector2 mouseStartPos = Vector2.zero;
    private Vector2 mouseOldPos = Vector2.zero;
    /// <summary>
    /// Playback speed of the roll, slide and vertical clips, clamped to 0.1 to 2 every FixedUpdate.
    /// </summary>
    private float mouseSpeed;
    private bool mouseClick;
    /// <summary>
    /// Shake-sound volume from 0 to 1, set from the size of the last detected swing.
    /// </summary>
    private float mouseVolume;
    /// <summary>
    /// mouseDir alternates between 0 and 1 on each swing reversal so the shake sound plays once per
    /// swing. mouseCnt counts swings, and every second counted swing also plays a shout on the left
    /// side.
    /// </summary>
    private int mouseDir;
    private int mouseCnt;

    private bool aiSlideDir = true;
    private int aiSlideCnt;
    private bool aiVerticalDir = true;
    private int aiVerticalCnt;

	public AudioSource audioFallOcto;
	public AudioSource audioFallOcto1;
	public AudioSource audioFlyOcto;
	public AudioSource audioShakeHead;
	public AudioSource audioShout1;
	public AudioSource audioShout3;
	public AudioSource audioDamage1;
	public AudioSource audioDamage2;
	/// <summary>
	/// Controllers fetched in Start from the matching AudioSources. UpdateSound writes their
	/// volumes every fixed tick.
	/// </summary>
	private cSoundController soundShakeHead;
	private cSoundController soundShout1;
	private cSoundController soundFallOcto1;
	private cSoundController soundFallOcto;
	private cSoundController soundFlyOcto;
	private cSoundController soundShout3;
	private cSoundController soundDamage1;
	private cSoundController soundDamage2;
	public AudioSource audioWin;
	public AudioSource audioLose;

	/// <summary>
	/// Indexed 0 for slide and as default, 1 for vertical, 2 for roll, and 3 when this side's
	/// randomOcto slot is 10, so it needs at least four entries.
	/// </summary>
	public Material[] materialOcto;
	public SkinnedMeshRenderer meshRendererOcto;

	private OCTOSTATE state;
	private OCTOSTATE stateOld;

	/// <summary>
	/// Per-level base for npc AI steps. Autoplay always uses index 0; otherwise AILevel is at most
	/// 4 + 2 = 6, which is the last of the seven entries.
	/// </summary>
	public int[] AIData = new int[] { 20, 29, 38, 47, 56, 65, 75 };
	public int AICount;
	/// <summary>
	/// Quadrant 0 to 3 in the roll AI. In slide and vertical only its parity is read: even moves
	/// the neck negative, odd moves it positive.
	/// </summary>
	public int AITarget;
	/// <summary>
	/// Random bonus rolled in Start for offline or dummy-network games and added to AILevel.
	/// </summary>
	public int addLevel;
	public int AILevel;
	/// <summary>
	/// Time the right side has held a click. Every 0.5 s its mouseSpeed is recomputed from how much
	/// the shared npc.powerRate grew, with oldPowerRate holding the previous sample.
	/// </summary>
	private float networkTime;
	private float oldPowerRate;
	/// <summary>
	/// Score gathered locally each tick. Every powerRateGap ticks, counted by powerRateCnt, it is
	/// added to the shared powerRate and cleared; ROLL sets the gap to 2 and SLIDE/VERTICAL set it
	/// to 10.
	/// </summary>
	private float powerRate;
	private int powerRateCnt;
	private int powerRateGap = 10;

	private Transform m_Transform;

    void Awake() {
        m_Transform = transform;
    }

    void Start() {
		// Each instance resets both records, so both sides start in STARTIDLE whichever Start runs
		// first.
		xr_GameData.instance.player.oState = OCTOSTATE.sOCTO_STARTIDLE;
		xr_GameData.instance.npc.oState = OCTOSTATE.sOCTO_STARTIDLE;
		
		// Random.Range(0, 100) returns 0..99, so addLevel is 0 with a 55% chance, 1 with 30% and 2
		// with 15%. In networked play with a real peer it stays at its serialized value.
		if(cGlobalManager.instance.MultiPlay == false ||cNetworkClient.instance.m_NetworkIsDummy == true) {
						int _ai = Random.Range (0, 100);
						if (_ai < 55)
		addLevel = 0;
				else if (_ai < 85)
		addLevel = 1;
				else
		addLevel = 2;

		}
		
		// The left side checks the local equipment. The right side checks the peer's equipment in
		// multiplayer and the CPU's equipment otherwise.
		if (isLeft){
			if(cClientInfo.instance.isLongHead()){
				octoClothesPos = new Vector3(0.023198977f, 0, 0);
			}
		}
		else {
			if (cGlobalManager.instance.MultiPlay == true){
				if(cClientInfo.instance.isLongHead(cNetworkClient.instance.m_NetworkEquip)){
					octoClothesPos = new Vector3(0.023198977f, 0, 0);
				}
			}
			else {
				if(cClientInfo.instance.isLongHead(cArcadeManager.instance.CpuEquip)){
					octoClothesPos = new Vector3(0.023198977f, 0, 0);
				}
			}
		}

		// The octo starts 0.5 units along negative x from its rest position, and the IDLE state
		// later brings it back to 0.
		octoPos = octoSkin.transform.localPosition - octoClothesPos;
        octoPosAdd = new Vector3(-0.5f, 0, 0);
        octoSkin.transform.localPosition = octoPos + octoPosAdd;

        // Stores the neck bone's starting angles in neckTarget.
        neckTarget = neckBone.localEulerAngles;

		// Each of these AudioSources must carry a cSoundController, because UpdateSound calls into
		// every reference without a null check.
		soundShakeHead = audioShakeHead.GetComponent<cSoundController>();
		soundShout1 = audioShout1.GetComponent<cSoundController>();
		soundFallOcto1 = audioFallOcto1.GetComponent<cSoundController>();
		soundFallOcto = audioFallOcto.GetComponent<cSoundController>();
		soundFlyOcto = audioFlyOcto.GetComponent<cSoundController>();
		soundShout3 = audioShout3.GetComponent<cSoundController>();
		soundDamage1 = audioDamage1.GetComponent<cSoundController>();
		soundDamage2 = audioDamage2.GetComponent<cSoundController>();
		
		// The right side's animation-event sounds play at half volume.
		if( isLeft == false ) {
			GetComponent<cCommonAnimationEvents>().setVolumeRatio( 0.5f );
		}
	}

    void FixedUpdate() {
        // While paused, every animation state of this object is frozen and the tick returns before
        // any counter, timer or score moves. On resume, only states left at speed 0 are set back
        // to 1, so clips given other speeds keep them.
        if (xr_GameData.instance.pause) {
			octoSkin.animation["idle"].speed = 0.0f;

			foreach (AnimationState aniState in animation)
    		{
				if(aniState.speed != 0){
					aniState.speed = 0;
				}
    		}
			return;
		}
		else {
			foreach (AnimationState aniState in animation){
				octoSkin.animation["idle"].speed = 1.0f;
				
				if(aniState.speed == 0)
					aniState.speed = 1;
			}
		}

        // AILevel = Clamp(player wins - npc wins, 0, 4) + addLevel. For example 3 wins against 1
        // with addLevel 1 gives 2 + 1 = 3, so the AI uses AIData[3] = 47.
        if (isLeft){
            state = xr_GameData.instance.player.oState;
        }
        else{
			AILevel = Mathf.Clamp(xr_GameData.instance.player.winCount - xr_GameData.instance.npc.winCount , 0, 4) + addLevel;
            state = xr_GameData.instance.npc.oState;
        }

        // A state that differs from last tick's state, whether changed by the switch below or
        // through the shared record, restarts frameCnt and frameDelta for the new state.
        frameCnt++;
        if (state != stateOld){
            frameCnt=0;
            frameDelta=0;
        }

		// For the left side, the speed is 0.1 plus the change in the pointer's distance from the
		// screen origin divided by 12; a 12-pixel change gives 1.1. If the pointer did not move,
		// the previous speed stays.
		if(isLeft) {
            if (mouseClick) {
				if (xr_GameData.instance.player.autoPlay){
					mouseSpeed = 1f;
				}
                else if (Mathf.Abs(Input.mousePosition.magnitude - mouseOldPos.magnitude) != 0f){
					mouseSpeed = 0.1f + Mathf.Abs(Input.mousePosition.magnitude - mouseOldPos.magnitude) / 12f;
				}
	        }
	        else{
	            mouseSpeed = 0.1f;
	            neckAngle = Vector2.zero;
	        }
		}
		else{
			// For the right side, the speed is ten times the npc.powerRate gained over each 0.5 s
			// window; a gain of 0.05 gives 0.5.
			if (mouseClick){
				networkTime += Time.fixedDeltaTime;
				if(networkTime > 0.5f){
					networkTime = 0;
					mouseSpeed = (xr_GameData.instance.npc.powerRate - oldPowerRate) * 10;
					oldPowerRate = xr_GameData.instance.npc.powerRate;
				}
	        }
	        else{
	            networkTime = 0;
	            mouseSpeed = 0.1f;
	            neckAngle = Vector2.zero;
	        }
		}

        mouseSpeed = Mathf.Clamp(mouseSpeed, 0.1f, 2f);
		// The last pointer position is stored even when no click is held, so the first dragged
		// tick measures only one step of movement.
		mouseOldPos = Input.mousePosition;
        // stateOld is recorded before the switch, so a transition made inside the switch is seen
        // as a change on the next tick and resets the counters.
        stateOld = state;

        switch (state){
        	// After 0.05 s, a side with fewer than 5 wins plays motion1 at 1.2× speed and enters
        	// START. A side with 5 or more wins goes to BASE.
        	case OCTOSTATE.sOCTO_STARTIDLE:
	            animation.CrossFade("startidle", 0.1f);
	            frameDelta += Time.fixedDeltaTime;
	            if (frameDelta >= 0.05f){
					if (isLeft) {
						if (xr_GameData.instance.player.winCount < 5) {
							animation["motion1"].speed = 1.2f;
							animation.CrossFade("motion1", 0.1f);
							state = OCTOSTATE.sOCTO_START;
						}
						else
							state = OCTOSTATE.sOCTO_BASE;
					}
					else {
						if (xr_GameData.instance.npc.winCount < 5) {
							animation["motion1"].speed = 1.2f;
							animation.CrossFade("motion1", 0.1f);
							state = OCTOSTATE.sOCTO_START;
						}
						else
							state = OCTOSTATE.sOCTO_BASE;
					}
	            }
	            break;
	        case OCTOSTATE.sOCTO_START:
				
				// When ActiveUserIndex is 2, mainTimer is held at 0 throughout START, ATTACH and
				// DETACH.
				if(cGlobalManager.instance.ActiveUserIndex == 2){
					xr_GameData.instance.mainTimer = 0;
				}

	            // Because motion1 runs at 1.2× speed, its real duration is length / 1.2. After
	            // that the character crossfades to idle.
	            if (frameDelta >= animation.GetClip("motion1").length / 1.2f - 0f)
					animation.CrossFade("idle", 0.3f);
	            frameDelta += Time.fixedDeltaTime;
	            // After 1.6 s a target move is chosen. With ActiveUserIndex 2 the target is random
	            // but never the same as the current one, and it is uniform over the three moves
	            // when none was set. Random.Range(0, 3) returns 0..2, so the default case cannot
	            // be reached.
	            if (frameDelta >= 1.6f) {
					if(cGlobalManager.instance.ActiveUserIndex == 2){
						if (xr_GameData.instance.player.oStateTarget == OCTOSTATE.sOCTO_SLIDE){
							if (Random.Range(0, 2) == 0)
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_VERTICAL;
							else
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_ROLL;
						}
						else if (xr_GameData.instance.player.oStateTarget == OCTOSTATE.sOCTO_VERTICAL){
							if (Random.Range(0, 2) == 0)
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_SLIDE;
							else
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_ROLL;
						}
						else if (xr_GameData.instance.player.oStateTarget == OCTOSTATE.sOCTO_ROLL){
							if (Random.Range(0, 2) == 0)
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_VERTICAL;
							else
								xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_SLIDE;
						}
						else{
							switch (Random.Range(0, 3)){
								case 0 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_SLIDE; break;
								case 1 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_VERTICAL; break;
								case 2 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_ROLL; break;
								default : Debug.Break(); break;
							}
						}

						// A record ending in 9 sets slot 0 to 10, which makes Update show
						// materialOcto[3]; any other record clears it to 0.
						if(xr_GameData.instance.record % 10 == 9){
							xr_GameData.instance.randomOcto[0] = 10;
						}
						else{
							xr_GameData.instance.randomOcto[0] = 0;
						}
					}
					else if (isLeft){
		                // The target is taken from octoOrder by win count. START is only entered
		                // below 5 wins, so octoOrder needs entries 0 to 4.
		                switch (xr_GameData.instance.octoOrder[xr_GameData.instance.player.winCount]){
		                    case 0 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_SLIDE; break;
		                    case 1 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_VERTICAL; break;
		                    case 2 : xr_GameData.instance.player.oStateTarget = OCTOSTATE.sOCTO_ROLL; break;
		                }

						// When the slot equals the current win count, that round gets the special
						// value 10. The next round turns 10 into -1, so the special look lasts one
						// round: a slot of 2 becomes 10 at 2 wins and -1 at 3 wins.
						if(xr_GameData.instance.randomOcto[0] == xr_GameData.instance.player.winCount){
							xr_GameData.instance.randomOcto[0] = 10;
						}
						else if(xr_GameData.instance.randomOcto[0] == 10){
							xr_GameData.instance.randomOcto[0] = -1;
						}
		            }
		            else{
		                switch (xr_GameData.instance.octoOrder[xr_GameData.instance.npc.winCount]){
		                    case 0 : xr_GameData.instance.npc.oStateTarget = OCTOSTATE.sOCTO_SLIDE; break;
		                    case 1 : xr_GameData.instance.npc.oStateTarget = OCTOSTATE.sOCTO_VERTICAL; break;
		                    case 2 : xr_GameData.instance.npc.oStateTarget = OCTOSTATE.sOCTO_ROLL; break;
		                }

						if(xr_GameData.instance.randomOcto[1] == xr_GameData.instance.npc.winCount){
							xr_GameData.instance.randomOcto[1] = 10;
						}
						else if(xr_GameData.instance.randomOcto[1] == 10){
							xr_GameData.instance.randomOcto[1] = -1;
						}
		            }
		            animation.CrossFade("idle", 0.3f);
		            state = OCTOSTATE.sOCTO_IDLE;
	            }
	            break;
	        // The octo moves +0.045 per tick from -0.5, so it needs 12 ticks to reach x ≥ 0 (-0.5
	        // + 12 × 0.045 = 0.04). It then snaps to 0 and enters ATTACH.
	        case OCTOSTATE.sOCTO_IDLE:
	            octoPosAdd += new Vector3(0.045f, 0, 0);
	            if (octoPosAdd.x >= 0){
	                octoPosAdd = Vector3.zero;
	                animation.CrossFade("attach", 0.05f);
	                state = OCTOSTATE.sOCTO_ATTACH;
	            }
	            octoSkin.transform.localPosition = octoPos + octoPosAdd;
	            break;
	        case OCTOSTATE.sOCTO_ATTACH:
				// frameDelta is exactly 0 only on the first tick after entering, so vibration
				// (left side only), the fall sound and one of two damage sounds chosen 50/50 each
				// play once.
				if (frameDelta == 0) {
					if (isLeft){
						cDeviceManager.Vibrate();
					}
					audioFallOcto1.Play();
					if (Random.Range(0, 2) == 0){
						audioDamage1.Play();
					}
					else{
						audioDamage2.Play();
					}
				}

				if(cGlobalManager.instance.ActiveUserIndex == 2){
					xr_GameData.instance.mainTimer = 0;
				}

	            frameDelta += Time.fixedDeltaTime;
	            // After 0.77 s the state moves to PAIN, and Update's selectState then promotes
	            // PAIN to the target move.
	            if (frameDelta >= 0.77f)
	                state = OCTOSTATE.sOCTO_PAIN;
	            break;
	        // No branch here sets DETACH; it comes in through the shared oState. Sounds fire on
	        // the first tick, and from tick 15 the octo moves 0.055 units per tick toward negative
	        // x.
	        case OCTOSTATE.sOCTO_DETACH:
				if (frameDelta == 0) {
					audioFlyOcto.Play();
					audioShout3.Play();
				}

				if(cGlobalManager.instance.ActiveUserIndex == 2){
					xr_GameData.instance.mainTimer = 0;
				}

				animation.CrossFade("detach", 0.05f);
	            if (frameCnt > 14){
	                octoPosAdd -= new Vector3(0.055f, 0, 0);
	                octoSkin.transform.localPosition = octoPos + octoPosAdd;
	            }
	            frameDelta += Time.fixedDeltaTime;
	            // After 0.6 s, a side below 5 wins goes to ENDIDLE for another round. A side at 5
	            // or more returns to STARTIDLE, which then sends it to BASE.
	            if (frameDelta >= 0.6f) {
	                if (isLeft) {
						if (xr_GameData.instance.player.winCount < 5)
							state = OCTOSTATE.sOCTO_ENDIDLE;
						else {
							state = OCTOSTATE.sOCTO_STARTIDLE;
						}
					}
					else {
						if (xr_GameData.instance.npc.winCount < 5)
							state = OCTOSTATE.sOCTO_ENDIDLE;
						else {
							state = OCTOSTATE.sOCTO_STARTIDLE;
						}
					}
				}
	            break;
	        // The octo keeps sliding 0.055 per tick until it reaches -0.5, then snaps there and
	        // restarts motion1 and START. At a 0.02 s fixed step DETACH has already moved it 16 ×
	        // 0.055 = 0.88, so the snap happens on the first tick.
	        case OCTOSTATE.sOCTO_ENDIDLE:
	            animation.CrossFade("idle", 0.05f);
	            octoPosAdd -= new Vector3(0.055f, 0, 0);
	            if (octoPosAdd.x <= -0.5f) {
	                octoPosAdd = new Vector3(-0.5f, 0, 0);
				    animation["motion1"].speed = 1.2f;
				    animation.CrossFade("motion1", 0.1f);
	                state = OCTOSTATE.sOCTO_START;
	            }
	            octoSkin.transform.localPosition = octoPos + octoPosAdd;
	            break;
	        // PAIN only plays its clip; leaving PAIN is handled by Update through selectState.
	        case OCTOSTATE.sOCTO_PAIN :
	            animation.CrossFade("pain", 0.3f);
	            break;
	        case OCTOSTATE.sOCTO_ROLL:
	            neckAngleOld = neckAngle;
	            neckAngle += rollHead();

				// Roll flushes its score every 2 ticks instead of 10.
				powerRateGap = 2;
	            // Each judge case waits for the neck to cross one threshold: 0 needs y < -25, 1
	            // needs x < -25, 2 needs y > 25, and 3 needs x > 25. Crossing it adds judgePoint ×
	            // (|x| / 1000 + 0.5), or × (|x| / 300 + 1) under autoplay. At x = 30 that is
	            // 0.0212 for a human and 0.044 for autoplay.
	            switch (judge)
	            {
	                case 0:
	                    if (neckAngle.y < rollJudge[0]) {
	                        frameJudge = 0;
	                        // With judgeDir 0 the judge walks 0→3→2→1→0; with judgeDir 1 it walks
	                        // 0→1→2→3→0. A full circle in the matching direction therefore scores
	                        // once per quadrant.
	                        judge = (judgeDir == 0) ? 3 : 1;
	                        if ((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 300f) + 1f);
						else
							powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 1000f) + 0.5f);
	                    }
	                    if (neckAngle.y > rollJudge[1])
	                        judgeDir = (judgeDir == 0) ? 1 : 0;
	                    break;
	                case 1:
	                    if (neckAngle.x < rollJudge[0]) {
	                        frameJudge = 0;
	                        judge = (judgeDir == 0) ? 0 : 2;
	                        if ((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 300f) + 1f);
							else
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 1000f) + 0.5f);
	                    }
	                    if (neckAngle.x > rollJudge[1])
	                        judgeDir = (judgeDir == 0) ? 1 : 0;
	                    break;
	                case 2:
	                    if (neckAngle.y > rollJudge[1]) {
	                        frameJudge = 0;
	                        judge = (judgeDir == 0) ? 1 : 3;
	                        if ((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 300f) + 1f);
							else
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 1000f) + 0.5f);
	                    }
	                    if (neckAngle.y < rollJudge[0])
	                        judgeDir = (judgeDir == 0) ? 1 : 0;
	                    break;
	                case 3:
	                    if (neckAngle.x > rollJudge[1]) {
	                        frameJudge = 0;
	                        judge = (judgeDir == 0) ? 2 : 0;
	                        if ((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 300f) + 1f);
							else
								powerRate += judgePoint * ((Mathf.Abs(neckAngle.x) / 1000f) + 0.5f);
	                    }
	                    if (neckAngle.x < rollJudge[0])
	                        judgeDir = (judgeDir == 0) ? 1 : 0;
	                    break;
	                default:
	                    judge = 0;
	                    break;
	            }

	            // A swing counts only when y changes by more than 8° in one tick. In state 0 a
	            // downward swing sets the volume to change / 50, so a 20° change gives 0.4. It
	            // plays the shake sound, plus a shout on every second swing for the left side,
	            // then waits in state 1 for an upward swing.
	            if (Mathf.Abs(neckAngleOld.y - neckAngle.y) > 8f)
	            {
	                if (mouseDir == 0)
	                {
	                    if (neckAngleOld.y - neckAngle.y > 0){
	                        mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.y - neckAngle.y) / 50f, 0f, 1f);
	                        mouseDir = 1;
	                        mouseCnt++;

	                        if (mouseCnt%2 == 0 && isLeft){
								audioShout1.Play();
							}

							audioShakeHead.Play();
						}
	                }
	                else if (mouseDir == 1 && neckAngleOld.y - neckAngle.y < 0){
	                    mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.y - neckAngle.y) / 50f, 0f, 1f);
	                    mouseDir = 0;
						audioShakeHead.Play();
	                }
	            }
	            // The roll clip speed follows how fast the input is moving.
	            animation["roll"].speed = mouseSpeed;
	            animation.CrossFade("roll", 0.05f);
	            break;
	        case OCTOSTATE.sOCTO_SLIDE:
	            neckAngleOld = neckAngle;
	            // Slide only moves x. It scores |Δx| × 0.00006, or × 0.00025 under autoplay, so a
	            // 40° step earns a human 0.0024.
	            neckAngle.x += slideHead();
				powerRateGap = 10;
				if((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
					powerRate += Mathf.Abs(neckAngleOld.x - neckAngle.x) * 0.00025f;
				else
					powerRate += Mathf.Abs(neckAngleOld.x - neckAngle.x) * 0.00006f;

	            // Uses the same swing and sound detection as roll, applied to the x axis.
	            if (Mathf.Abs(neckAngleOld.x - neckAngle.x) > 8f)
	            {
	                if (mouseDir == 0)
	                {
	                    if (neckAngleOld.x - neckAngle.x > 0){
	                        mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.x - neckAngle.x) / 50f, 0f, 1f);
	                        mouseDir = 1;
	                        mouseCnt++;
	                        if (mouseCnt%2 == 0 && isLeft){
								audioShout1.Play();
							}
							audioShakeHead.Play();
						}
	                }
	                else if (mouseDir == 1 && neckAngleOld.x - neckAngle.x < 0){
	                    mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.x - neckAngle.x) / 50f, 0f, 1f);
	                    mouseDir = 0;
						audioShakeHead.Play();
	                }
	            }
	            animation["slide"].speed = mouseSpeed;
	            animation.CrossFade("slide", 0.05f);
	            break;
	        case OCTOSTATE.sOCTO_VERTICAL:
	            neckAngleOld = neckAngle;
	            // Vertical only moves y, and a human scores a slightly lower 0.00005 per degree.
	            neckAngle.y += verticalHead();
				powerRateGap = 10;
				if((isLeft && xr_GameData.instance.player.autoPlay)||(!isLeft && xr_GameData.instance.npc.autoPlay))
					powerRate += Mathf.Abs(neckAngleOld.y - neckAngle.y) * 0.00025f;
				else
					powerRate += Mathf.Abs(neckAngleOld.y - neckAngle.y) * 0.00005f;

	            if (Mathf.Abs(neckAngleOld.y - neckAngle.y) > 8f)
	            {
	                if (mouseDir == 0)
	                {
	                    if (neckAngleOld.y - neckAngle.y > 0){
	                        mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.y - neckAngle.y) / 50f, 0f, 1f);
	                        mouseDir = 1;
	                        mouseCnt++;
	                        if (mouseCnt%2 == 0 && isLeft){
								audioShout1.Play();
							}
							audioShakeHead.Play();
						}
	                }
	                else if (mouseDir == 1 && neckAngleOld.y - neckAngle.y < 0){
	                    mouseVolume = Mathf.Clamp(Mathf.Abs(neckAngleOld.y - neckAngle.y) / 50f, 0f, 1f);
	                    mouseDir = 0;
						audioShakeHead.Play();
	                }
	            }
	            animation["vertical"].speed = mouseSpeed;
	            animation.CrossFade("vertical", 0.05f);
	            break;
			// BASE, WIN and LOSE only play clips; any change out of them comes through the shared
			// state.
			case OCTOSTATE.sOCTO_BASE :
	            animation.CrossFade("base", 0.1f);
				break;
			case OCTOSTATE.sOCTO_WIN :
	            animation.CrossFade("win", 0.05f);
				break;
			case OCTOSTATE.sOCTO_LOSE :
	            animation.CrossFade("lose", 0.05f);
				break;
	        default:
	            break;
        }


        // The flush multiplies the local score by (1 + stPower × 0.005), so stPower 40 adds 20%.
        // powerRateCnt keeps counting across gap changes, so a flush happens on whichever tick is
        // divisible by the current gap.
        powerRateCnt++;
        if (isLeft){
            xr_GameData.instance.player.oState = state;
            if (powerRateCnt % powerRateGap == 0){
                Mathf.Clamp(powerRate, 0f, 0.2f);
                xr_GameData.instance.player.powerRate += powerRate * (1f + (xr_GameData.instance.player.stPower * 0.005f));
                powerRate = 0;
            }
        }
        else{
            xr_GameData.instance.npc.oState = state;
			// The npc score is flushed only offline or on a dummy network. A non-autoplay npc gets
			// 1.5× when its target is ROLL and 2.5× otherwise, which is chosen from oStateTarget
			// rather than the current state.
			if(!cGlobalManager.instance.MultiPlay || cNetworkClient.instance.m_NetworkIsDummy == true) {
	            if (powerRateCnt % powerRateGap == 0){
	                Mathf.Clamp(powerRate, 0f, 0.2f);
					if (xr_GameData.instance.npc.autoPlay)
	                	xr_GameData.instance.npc.powerRate += powerRate * (1f + (xr_GameData.instance.npc.stPower * 0.005f));
					else if(xr_GameData.instance.npc.oStateTarget == OCTOSTATE.sOCTO_ROLL)
						xr_GameData.instance.npc.powerRate += powerRate * (1f + (xr_GameData.instance.npc.stPower * 0.005f)) * 1.5f;
					else
						xr_GameData.instance.npc.powerRate += powerRate * (1f + (xr_GameData.instance.npc.stPower * 0.005f)) * 2.5f;
	                powerRate = 0;
	            }
	        }
        }

        UpdateSound();
    }

    void LateUpdate(){
        // LateUpdate runs after Unity's animation update, so the neck offset below is added to the
        // pose the clip has just written.
        if (xr_GameData.instance.pause) return;

        if (isLeft)
            state = xr_GameData.instance.player.oState;
        else
            state = xr_GameData.instance.npc.oState;

        frameJudge++;
        switch (state){
        	
            // Both axes are clamped to ±45, then each is narrowed by the cosine of the other's
            // |angle| / 45, taken in radians. With y at 45, cos(1) ≈ 0.54, so x is limited to
            // about ±24.3; with y at 0, x keeps its full ±45.
            case OCTOSTATE.sOCTO_ROLL:
				float _x;
				float _y;
				neckAngle.x = Mathf.Clamp(neckAngle.x, -45f, 45f);
				neckAngle.y = Mathf.Clamp(neckAngle.y, -45f, 45f);
				_x = Mathf.Cos(Mathf.Abs(neckAngle.y)/45f) * 45f;
				_y = Mathf.Cos(Mathf.Abs(neckAngle.x)/45f) * 45f;

				neckAngle.x = Mathf.Clamp(neckAngle.x, -_x, _x);
				neckAngle.y = Mathf.Clamp(neckAngle.y, -_y, _y);
				
            	// x becomes the yaw and y becomes the z rotation, with a fixed -15° offset on the
            	// roll tilt.
            	neckTarget = new Vector3(0f, neckAngle.x , neckAngle.y - 15f);
	            Quaternion neckTargetQuater = Quaternion.Euler(neckTarget);
	// When the Euler difference exceeds 0.001, neckAdd moves half way toward the target; otherwise
	// it snaps to the target so it settles exactly.
	if (Mathf.Abs((neckTargetQuater.eulerAngles - neckAdd.eulerAngles).magnitude) > 0.001f)
	                neckAdd = Quaternion.Slerp(neckAdd, neckTargetQuater, neckSlerp);
	            else
	                neckAdd = neckTargetQuater;

	            neckBone.localEulerAngles += neckAdd.eulerAngles;

				break;
            // Slide turns the neck only around y, using neckAngle.x.
            case OCTOSTATE.sOCTO_SLIDE:
				neckAngle.x = Mathf.Clamp(neckAngle.x, -45f, 45f);
	            neckTarget = new Vector3(0f, Mathf.Clamp(neckAngle.x, -45f, 45f), 0f);
	            
	            Quaternion neckTargetQuater1 = Quaternion.Euler(neckTarget);
	            if (Mathf.Abs((neckTargetQuater1.eulerAngles - neckAdd.eulerAngles).magnitude) > 0.001f){
	                neckAdd = Quaternion.Slerp(neckAdd, neckTargetQuater1, neckSlerp);
	            }
	            else
	                neckAdd = neckTargetQuater1;

	            neckBone.localEulerAngles += neckAdd.eulerAngles;
	            break;
	        // Vertical tilts the neck only around z, using neckAngle.y.
	        case OCTOSTATE.sOCTO_VERTICAL:
				neckAngle.y = Mathf.Clamp(neckAngle.y, -45f, 45f);
	            neckTarget = new Vector3(0f, 0f, Mathf.Clamp(neckAngle.y, -67.5f, 67.5f));
	            Quaternion neckTargetQuater2 = Quaternion.Euler(neckTarget);
	            if (Mathf.Abs((neckTargetQuater2.eulerAngles - neckAdd.eulerAngles).magnitude) > 0.001f){
	                neckAdd = Quaternion.Slerp(neckAdd, neckTargetQuater2, neckSlerp);
	            }
	            else
	                neckAdd = neckTargetQuater2;
	            neckBone.localEulerAngles += neckAdd.eulerAngles;
	            break;
	        default:
	            break;
        }

        if (isLeft)
            xr_GameData.instance.player.oState = state;
        else
            xr_GameData.instance.npc.oState = state;
    }

    void Update() {
        OCTOSTATE stateTarget;
        if (isLeft) {
            state = xr_GameData.instance.player.oState;
            stateTarget = xr_GameData.instance.player.oStateTarget;
        }
        else {
            state = xr_GameData.instance.npc.oState;
            stateTarget = xr_GameData.instance.npc.oStateTarget;
        }

        // The material follows the target move, with slide's material used for any other target.
        switch (stateTarget) {
            case OCTOSTATE.sOCTO_ROLL:
                meshRendererOcto.material = materialOcto[2];
                break;
            case OCTOSTATE.sOCTO_SLIDE:
                meshRendererOcto.material = materialOcto[0];
                break;
            case OCTOSTATE.sOCTO_VERTICAL:
                meshRendererOcto.material = materialOcto[1];
                break;
            default:
                meshRendererOcto.material = materialOcto[0];
                break;
        }

        // A randomOcto slot of 10 overrides the material with materialOcto[3] for the current
        // round.
        if (isLeft) {
			if (xr_GameData.instance.randomOcto[0] == 10){
				meshRendererOcto.material = materialOcto[3];
			}
		}
        else {
			if (xr_GameData.instance.randomOcto[1] == 10){
				meshRendererOcto.material = materialOcto[3];
			}
		}

		// The octo mesh is hidden once the main state reaches the result screen.
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT){
			meshRendererOcto.enabled = false;
		}

        // A left press records where the drag started. Release clears the drag origin and both
        // neck smoothing values, so the next press begins from the plain animated pose.
        if (isLeft) {
            if (Input.GetMouseButtonDown(0)){
				mouseClick = true;
                mouseStartPos = Input.mousePosition;
			}
            if (Input.GetMouseButtonUp(0)){
                mouseClick = false;
                mouseStartPos = Vector2.zero;
                neckTarget = Vector3.zero;
                neckAdd = Quaternion.identity;
            }
            // The left side publishes its click flag to the shared data every frame.
            xr_GameData.instance.mouseClick = mouseClick;
        }
        else {
			// Offline or with a dummy network the right side always counts as pressed. Otherwise
			// it is pressed when receiveFData[1] / 1000 floors to 1, so a value of 1500 counts as
			// pressed and 999 or 2000 does not.
			if(cGlobalManager.instance.MultiPlay == false || cNetworkClient.instance.m_NetworkIsDummy == true) {        
				mouseClick = true;
			}
			else if( Mathf.FloorToInt(xr_GameData.instance.receiveFData[1] / 1000f) == 1 ) {
				mouseClick = true;
			}
			else {
				mouseClick = false;
			}

		}

        // Only PAIN and the three moves are re-checked every frame, so releasing the mouse drops
        // to PAIN and pressing again returns to the target. The timed states are left to
        // FixedUpdate.
        switch (state) {
            case OCTOSTATE.sOCTO_PAIN:
                state = selectState(stateTarget);
                break;
            case OCTOSTATE.sOCTO_ROLL:
                state = selectState(stateTarget);
                break;
            case OCTOSTATE.sOCTO_SLIDE:
                state = selectState(stateTarget);
                break;
            case OCTOSTATE.sOCTO_VERTICAL:
                state = selectState(stateTarget);
                break;
            default:
                break;
        }

        if (isLeft){
            xr_GameData.instance.player.oState = state;
            xr_GameData.instance.player.oStateTarget = stateTarget;
        }
        else{
            xr_GameData.instance.npc.oState = state;
            xr_GameData.instance.npc.oStateTarget = stateTarget;
        }
    }

    /// <summary>
    /// Returns PAIN when mainTimer has reached mainTimerMax. Otherwise it zeroes frameCnt and
    /// returns the target only during sMAIN_PLAY while a click is held or the left side is on
    /// autoplay. The npc's autoplay path sets mouseClick itself inside the head functions.
    /// </summary>
    private OCTOSTATE selectState(OCTOSTATE targetState) {
        if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer)
        {
            return OCTOSTATE.sOCTO_PAIN;
        }
        else
        {
            frameCnt = 0;
            if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY)
            {
                if (mouseClick || (isLeft && xr_GameData.instance.player.autoPlay))
                {
                    return targetState;
                }
            }
            return OCTOSTATE.sOCTO_PAIN;
        }
    }

    /// <summary>
    /// Returns this tick's change in neckAngle, or zero once mainTimer equals mainTimerMax. Human
    /// input returns the pointer movement since the last call, unscaled. The autoplay and AI
    /// branches return -mouseAdd × 0.25.
    /// </summary>
    private Vector2 rollHead() {
        if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer) {
            return Vector2.zero;
        } 
        else {
            Vector2 mouseAdd = Vector2.zero;
            if (isLeft) {
                if (xr_GameData.instance.player.autoPlay) {
                    // The autoplay circle turns whenever the neck passes 30° on the next axis: 0
                    // raises x, 1 raises y, 2 lowers x, 3 lowers y. Each step is Random.Range(40,
                    // 45), which gives 40..44, times 0.25, so 10 to 11° per axis per tick.
                    switch (AITarget) {
                        case 0:
                            if (neckAngle.x > 30f)
                                AITarget = 1;
                            mouseAdd = new Vector2(-Random.Range(AIData[0] + 20, AIData[0] + 25), -Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 1:
                            if (neckAngle.y > 30f)
                                AITarget = 2;
                            mouseAdd = new Vector2(Random.Range(AIData[0] + 20, AIData[0] + 25), -Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 2:
                            if (neckAngle.x < -30f)
                                AITarget = 3;
                            mouseAdd = new Vector2(Random.Range(AIData[0] + 20, AIData[0] + 25), Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 3:
                            if (neckAngle.y < -30f)
                                AITarget = 0;
                            mouseAdd = new Vector2(-Random.Range(AIData[0] + 20, AIData[0] + 25), Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                    }
                    // Autoplay marks itself as pressed so that selectState keeps the move active.
                    mouseClick = true;
                    return -mouseAdd * 0.25f;
                }
                else {
                    if (mouseClick) {
                        // The difference is start minus current, and the negation on return turns
                        // it into current minus start.
                        mouseAdd = new Vector2((mouseStartPos.x - Input.mousePosition.x), (mouseStartPos.y - Input.mousePosition.y)) * 1f;
                        mouseStartPos = Input.mousePosition;
                    }
                }
            }
            else {
                if (xr_GameData.instance.npc.autoPlay) {
                    switch (AITarget) {
                        case 0:
                            if (neckAngle.x > 30f)
                                AITarget = 1;
                            mouseAdd = new Vector2(-Random.Range(AIData[0] + 20, AIData[0] + 25), -Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 1:
                            if (neckAngle.y > 30f)
                                AITarget = 2;
                            mouseAdd = new Vector2(Random.Range(AIData[0] + 20, AIData[0] + 25), -Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 2:
                            if (neckAngle.x < -30f)
                                AITarget = 3;
                            mouseAdd = new Vector2(Random.Range(AIData[0] + 20, AIData[0] + 25), Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                        case 3:
                            if (neckAngle.y < -30f)
                                AITarget = 0;
                            mouseAdd = new Vector2(-Random.Range(AIData[0] + 20, AIData[0] + 25), Random.Range(AIData[0] + 20, AIData[0] + 25));
                            break;
                    }
                    mouseClick = true;
                    return -mouseAdd * 0.25f;
                }
                else {
                    if (mouseClick) {
                        // The npc AI follows the same circle without autoplay's fixed strength. At
                        // AILevel 3, x steps are 52..58 and y steps are 55..58, times 0.25, so
                        // roughly 13 to 14.5° per tick.
                        switch (AITarget) {
                            case 0:
                                if (neckAngle.x > 30f)
                                    AITarget = 1;
								mouseAdd = new Vector2(-Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 12), -Random.Range(AIData[AILevel] + 8, AIData[AILevel] + 12));
                                break;
                            case 1:
                                if (neckAngle.y > 30f)
                                    AITarget = 2;
                                mouseAdd = new Vector2(Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 12), -Random.Range(AIData[AILevel] + 8, AIData[AILevel] + 12));
                                break;
                            case 2:
                                if (neckAngle.x < -30f)
                                    AITarget = 3;
                                mouseAdd = new Vector2(Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 12), Random.Range(AIData[AILevel] + 8, AIData[AILevel] + 12));
                                break;
                            case 3:
                                if (neckAngle.y < -30f)
                                    AITarget = 0;
                                mouseAdd = new Vector2(-Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 12), Random.Range(AIData[AILevel] + 8, AIData[AILevel] + 12));
                                break;
                        }
                        return -mouseAdd * 0.25f;
                    }
                }
            }
            return -mouseAdd;
        }
    }

    /// <summary>
    /// Returns the x change for slide, or 0 once mainTimer equals mainTimerMax. Autoplay steps
    /// 30..34° per tick without the 0.25 scale: an even AITarget drives x down until it is below
    /// -44.99, which sets AITarget to 1 and drives it back up until it is above 44.99.
    /// </summary>
    private float slideHead() {
        if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer) {
            return 0f;
        }
        else {
            float mouseAdd = 0f;
            if (isLeft) {
                if (xr_GameData.instance.player.autoPlay) {
					if(AITarget % 2 == 0){
						mouseAdd = Random.Range(AIData[0] + 10, AIData[0] + 15);
					}
					else{
						mouseAdd = -Random.Range(AIData[0] + 10, AIData[0] + 15);
					}

					if(neckAngle.x > 44.99f){
						AITarget = 0;
					}
					if(neckAngle.x < -44.99f){
						AITarget = 1;
					}


                    mouseClick = true;
                }
                else {
                    if (mouseClick) {
                        // Human slide doubles the horizontal pointer movement and consumes only
                        // the x part of mouseStartPos.
                        mouseAdd = (mouseStartPos.x - Input.mousePosition.x) * 2f;
                        mouseStartPos.x = Input.mousePosition.x;
                    }
                }
            }
            else {
                if (xr_GameData.instance.npc.autoPlay) {
					if(AITarget % 2 == 0){
						mouseAdd = Random.Range(AIData[0] + 10, AIData[0] + 15);
					}
					else{
						mouseAdd = -Random.Range(AIData[0] + 10, AIData[0] + 15);
					}

					if(neckAngle.x > 44.99f){
						AITarget = 0;
					}
					if(neckAngle.x < -44.99f){
						AITarget = 1;
					}

                    mouseClick = true;
                }
                else {
                    if (mouseClick) {
						// The npc AI steps AIData[AILevel] + 5..19 per tick. Past an edge it
						// reverses only with a 1-in-5 chance each tick, so it lingers at the ±45
						// clamp for a while.
						if(AITarget % 2 == 0){
							mouseAdd = Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 20);
						}
						else{
							mouseAdd = -Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 20);
						}

						if(neckAngle.x > 44.99f && Random.Range (0, 5) == 0){
							AITarget = 0;
						}
						if(neckAngle.x < -44.99f && Random.Range (0, 5) == 0){
							AITarget = 1;									
						}
                    }
                }
            }
            return -mouseAdd;
        }
    }

    /// <summary>
    /// Works like slideHead on y. Human vertical input triples the pointer movement, and AITarget's
    /// parity shares its value with the other moves.
    /// </summary>
    private float verticalHead() {
        if (xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer) {
            return 0f;
        }
        else {
            float mouseAdd = 0f;
            if (isLeft) {
                if (xr_GameData.instance.player.autoPlay) {
					if(AITarget % 2 == 0){
						mouseAdd = Random.Range(AIData[0] + 10, AIData[0] + 15);
					}
					else{
						mouseAdd = -Random.Range(AIData[0] + 10, AIData[0] + 15);
					}

					if(neckAngle.y > 44.99f){
						AITarget = 0;
					}
					if(neckAngle.y < -44.99f){
						AITarget = 1;
					}	
                    mouseClick = true;
                }
                else {
                    if (mouseClick) {
                        mouseAdd = (mouseStartPos.y - Input.mousePosition.y) * 3f;
                        mouseStartPos.y = Input.mousePosition.y;
                    }
                }
            }
            else {
                if (xr_GameData.instance.npc.autoPlay) {
					if(AITarget % 2 == 0){
						mouseAdd = Random.Range(AIData[0] + 10, AIData[0] + 15);
					}
					else{
						mouseAdd = -Random.Range(AIData[0] + 10, AIData[0] + 15);
					}

					if(neckAngle.y > 44.99f){
						AITarget = 0;
					}
					if(neckAngle.y < -44.99f){
						AITarget = 1;
					}	
                    mouseClick = true;
                }
                else {
                    if (mouseClick) {
						if(AITarget % 2 == 0){
							mouseAdd = Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 20);
						}
						else{
							mouseAdd = -Random.Range(AIData[AILevel] + 5, AIData[AILevel] + 20);
						}

						if(neckAngle.y > 44.99f && Random.Range (0, 5) == 0){
							AITarget = 0;
						}
						if(neckAngle.y < -44.99f && Random.Range (0, 5) == 0){
							AITarget = 1;
						}						
                    }
                }
            }
            return -mouseAdd;
        }
    }

	/// <summary>
	/// Sets this tick's volumes. The left side plays louder. The right side halves the swing-driven
	/// shake volume and also sets its fall, fly, shout and damage sounds to 0.5.
	/// </summary>
	private void UpdateSound() {
		if(isLeft) {
			soundShout1.SetVolume( 0.3f );
			soundFallOcto1.SetVolume( 0.5f );
			soundShakeHead.SetVolume( mouseVolume * 0.6f );
		}
		else {
			soundShout1.SetVolume( 0.15f );
			soundFallOcto1.SetVolume( 0.15f );
			soundShakeHead.SetVolume( mouseVolume * 0.6f * 0.5f );

			soundFallOcto.SetVolume( 0.5f );
			soundFlyOcto.SetVolume( 0.5f );
			soundShout3.SetVolume( 0.5f );
			soundDamage1.SetVolume( 0.5f );
			soundDamage2.SetVolume( 0.5f );
		}
	}
}
