/*
 * Drives one rope-jumping character through a jump state machine kept in xr_GameData.instance: the
 * player when isLeft is set, the npc otherwise. Update turns touches, network commands or a random
 * rope-timing roll into a jump start or a mid-air roll. FixedUpdate moves the body vertically,
 * counts cleared rope passes and runs the shock, fall, tremble and stand sequence after a hit.
 * LateUpdate poses the body and neck from the rope angle. Update and FixedUpdate each copy the
 * shared jState into a local, change it and write it back at their end, so each sees the other's
 * transitions. frameCnt, counted in fixed steps, times every timed state.
 */
using UnityEngine;

public class xr_jCharControl : MonoBehaviour {  
  
  public AudioClip audioDashJump;
  public AudioClip audioDamage;
  public AudioClip audioShout1;
  public AudioClip audioShout2;
  public AudioClip audioShock;
  public AudioClip audioJump;

  public Transform neckBone;
  public ParticleEmitter smoke;
  /// <summary>
  /// Shown at local (0, 0.06, 0.03) during a shock and hidden by shifting it 1000 units up, as
  /// Start does.
  /// </summary>
  public GameObject effect;
  public SkinnedMeshRenderer voltMan;
  /// <summary>
  /// The renderer on this GameObject; during a shock it is hidden and voltMan is shown.
  /// </summary>
  private SkinnedMeshRenderer normalMan;

  /// <summary>
  /// Selects which side of xr_GameData (player or npc) this instance reads and writes, and whether
  /// touches or the npc logic drive it.
  /// </summary>
  public bool isLeft = true;
  /// <summary>
  /// Base upward force of a jump; swipe and speed factors multiply it, and a knock-back uses
  /// jumpForce / 1.2 along -z.
  /// </summary>
  public float jumpForce = 0.7f;
  /// <summary>
  /// Added to force.y every fixed step in play, but cancelled while the body is at or below ground.
  /// </summary>
  public float gravity = -0.058f;
  private float airResistance =  0.99f;
  /// <summary>
  /// Per-step velocity; FixedUpdate adds twice its y and z to jumpY and jumpZ.
  /// </summary>
  private Vector3 force = Vector3.zero;
  public float interpolation = 0.03f;
  /// <summary>
  /// Fixed steps since the last state change; jump starts in Update also reset it.
  /// </summary>
  private int frameCnt = 0;
  /// <summary>
  /// 0 selects the jump_b clip, 1 jump_a.
  /// </summary>
  private int jumpType = 0;
  private float jumpY = 0.0f;
  private float jumpZ = 0.0f;
  /// <summary>
  /// Set while a player jump is seen in the rope's bottom zone, until the rope leaves that zone.
  /// </summary>
  private bool recording = false;
  /// <summary>
  /// 0 when the current touch began as a swipe, 1 when it already jumped on press; only 0 lets the
  /// release trigger a jump.
  /// </summary>
  private int touchType = 0;
  private float volume = 0f;

  private Transform m_Transform;

  void Start() {
    normalMan = GetComponent<SkinnedMeshRenderer>();
    // The effect stays hidden until a shock moves it back to its fixed local spot.
    effect.transform.localPosition += new Vector3(0f,1000f,0f);
    voltMan.enabled = false;
    smoke.emit = false;
    m_Transform = transform;
    // Starts the remote side's power at full, since FixedUpdate copies receiveFData[1] into
    // npc.powerRate during network play.
    xr_GameData.instance.receiveFData[1] = 1f;
    if (isLeft) {
      volume = 1f;
    } else {
      // The right-hand character plays its sounds and its animation-event sounds at half volume.
      volume = 0.5f;
      GetComponent<cCommonAnimationEvents>().setVolumeRatio(0.5f);
    }
  }
  void LateUpdate() {
    if (isLeft) {
      // 1 / (5 + (stPower - 20) / 15) is the power lost per hit, used throughout this class:
      // stPower 20 gives 0.2, stPower 35 gives 1/6. At or below one hit left, the body's local Y
      // rotation is forced to 0 every frame.
      if (xr_GameData.instance.player.powerRate <= 1f / (5f + (xr_GameData.instance.player.stPower - 20f) / 15f)) {
        m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x, 0f, m_Transform.localEulerAngles.z);
      }
    } else {
      if (xr_GameData.instance.npc.powerRate <= 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f)) {
        m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x, 0f, m_Transform.localEulerAngles.z);
      }
    }
    // Only once frameCnt exceeds 2, so not in the first fixed steps after a jump or a state reset.
    if (frameCnt > 2) {
      if (isLeft) {
        if (xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_IDLE) {
          // angleZ = 140 - |ropeAngle - 180|, clamped to 10..90: ropeAngle 180 gives 140, clamped
          // to 90; 60 gives 20; 0 gives -40, clamped to 10. Running in LateUpdate, this overrides
          // the animated neck pose.
          float angleZ = 140f - Mathf.Abs(xr_GameData.instance.ropeAngle - 180f) / 1f;
          angleZ = Mathf.Clamp(angleZ,10f,90f);
          neckBone.localEulerAngles = new Vector3(0f, 0f, angleZ);
        }
      } else {
        if (xr_GameData.instance.npc.jState == JUMPSTATE.sJUMP_IDLE) {
          float angleZ = 140f - Mathf.Abs(xr_GameData.instance.ropeAngle - 180f) / 1f;
          angleZ = Mathf.Clamp(angleZ,10f,90f);
          neckBone.localEulerAngles = new Vector3(0f, 0f, angleZ);
        }
      }
    }
  }

  void Update() {
    if(xr_GameData.instance.pause) return;
    // Button centres with y measured from the bottom; flipped against 320 below, the left rect
    // becomes (-3, 179, 70, 70) and the right one (413, 179, 70, 70).
    Vector2 leftJumpCenter = new Vector2(32f, 214f - 108f);
    Vector2 rightJumpCenter = new Vector2(448f, 214f - 108f);
    Vector2 leftJumpSize = new Vector2(70f, 70f);
    Vector2 rightJumpSize = new Vector2(70f, 70f);
    // Two 120x120 corner areas; a press there jumps at once instead of by swipe.
    cInputManager.InputState inputStateStandard = cInputManager.instance.GetInputStateMulti(new Rect(0f, 0f, 120f, 120f));
    cInputManager.InputState inputStateEvent = cInputManager.instance.GetInputStateMulti(new Rect(360f, 0f, 120f, 120f));
    cInputManager.InputState inputStateJump;
    // ActiveUserIndex 1 uses the right-hand button rect, any other value the left.
    if (cGlobalManager.instance.ActiveUserIndex == 1) {
      inputStateJump = cInputManager.instance.GetInputStateMulti(new Rect(rightJumpCenter.x - rightJumpSize.x / 2f, 320f - rightJumpCenter.y - rightJumpSize.y / 2f, rightJumpSize.x, rightJumpSize.y));
    } else {
      inputStateJump = cInputManager.instance.GetInputStateMulti(new Rect(leftJumpCenter.x - leftJumpSize.x / 2f, 320f - leftJumpCenter.y - leftJumpSize.y / 2f, leftJumpSize.x, leftJumpSize.y));
    }
    JUMPSTATE tempState;
    if (isLeft) {
    	tempState = xr_GameData.instance.player.jState;
    } else {
    	tempState = xr_GameData.instance.npc.jState;
    }
    switch(tempState) {
    case JUMPSTATE.sJUMP_IDLE:
      if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY) {
	 if (isLeft) {
	  // Touches inside the jump rect start nothing here.
	  if (!inputStateJump.Hit) {
	    if (!inputStateStandard.Hit && !inputStateEvent.Hit) {
	      // A press below y 250 (pixels from the bottom) marks the swipe start; a zero mouseStart
	      // means no swipe is in progress.
	      if (Input.GetMouseButtonDown(0)) {
		touchType = 0;
		if (Input.mousePosition.y < 250) {
		  xr_GameData.instance.mouseStart = Input.mousePosition;
		}
	      }
	      if (xr_GameData.instance.mouseStart != Vector3.zero) {
		xr_GameData.instance.mouseMove = Input.mousePosition - xr_GameData.instance.mouseStart;
	      }
	      // On release the strength is jumpForce * clamp(mouseMove.y, 35, 55) * 0.02 * (stSpeed *
	      // 0.003 + 1). For example, a 50-pixel upward swipe with stSpeed 100 gives 0.7 * 1.0 *
	      // 1.3 = 0.91.
	      if (touchType == 0 && Input.GetMouseButtonUp(0)) {
		if (Input.mousePosition.y < 250 || xr_GameData.instance.mouseStart != Vector3.zero) {
		  frameCnt = 0;
		  force = Vector3.zero;
		  force += new Vector3(0, jumpForce * (Mathf.Clamp(xr_GameData.instance.mouseMove.y, 35f, 55f) * 0.02f) * (xr_GameData.instance.player.stSpeed * 30.0f * 0.0001f + 1f), 0);
		  if (Random.Range(0, 2) == 0) {
		    cSoundManager.instance.playSound(audioShout1, volume);
		  } else {
		    cSoundManager.instance.playSound(audioShout2, volume);
		  }
		  cSoundManager.instance.playSound(audioDashJump, volume);
		  jumpType = Random.Range(0, 2);
		  tempState = JUMPSTATE.sJUMP_JUMP;
		  // Clearing both ends the swipe, so the next jump needs a new press.
		  xr_GameData.instance.mouseStart = Vector3.zero;
		  xr_GameData.instance.mouseMove = Vector3.zero;
		}
	      }
	    } else {
	      if (Input.GetMouseButtonDown(0)) {
		// touchType 1 keeps the release of this same touch from firing the swipe jump as well.
		touchType = 1;
		frameCnt = 0;
		force = Vector3.zero;
		force += new Vector3(0, jumpForce * (Mathf.Clamp(xr_GameData.instance.mouseMove.y, 45f, 35f) * 0.02f) * (xr_GameData.instance.player.stSpeed * 30.0f * 0.0001f + 1f), 0);
		if (Random.Range(0, 2) == 0) {
		  cSoundManager.instance.playSound(audioShout1, volume);
		} else {
		  cSoundManager.instance.playSound(audioShout2, volume);
		}
		cSoundManager.instance.playSound(audioDashJump, volume);
		jumpType = Random.Range(0, 2);
		tempState = JUMPSTATE.sJUMP_JUMP;
		xr_GameData.instance.mouseStart = Vector3.zero;
		xr_GameData.instance.mouseMove = Vector3.zero;
	      }
	    }
	  }
        } else {
	   // In network play the remote side's command arrives in receiveFData[0] as floor(value) /
	   // 10000, so 12345 reads as 1. Command 1 starts a jump here; 2 (roll) and 4 (shock) are
	   // handled in FixedUpdate.
	   if (cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy == false) {
	     if (Mathf.FloorToInt(xr_GameData.instance.receiveFData[0]) / 10000 == 1) {
	      frameCnt = 0;
	      force += new Vector3(0, jumpForce * (xr_GameData.instance.npc.stSpeed * 30.0f * 0.0001f + 1f), 0);
	      if (Random.Range(0, 2) == 0) {
		cSoundManager.instance.playSound(audioShout1, volume);
	      } else {
		cSoundManager.instance.playSound(audioShout2, volume);
	      }
	      cSoundManager.instance.playSound(audioDashJump, volume);
	      jumpType = Random.Range(0, 2);
	      tempState = JUMPSTATE.sJUMP_JUMP;
	     }
	   } else {
	    // Without a network peer, a jump is possible only while the rope is just short of the
	    // bottom for its turning direction: ropeAngle > 350 - ropeSpeed for direction 0, < 10 -
	    // ropeSpeed for direction 1.
	    bool flag = false;
	    switch (xr_GameData.instance.ropeDir) {
	    case 0:
	      if (xr_GameData.instance.ropeAngle > 350 - xr_GameData.instance.ropeSpeed) {
		flag = true;
	      }
	      break;
	    case 1:
	      if (xr_GameData.instance.ropeAngle < 10  - xr_GameData.instance.ropeSpeed) {
		flag = true;
	      }
	      break;
	    }
	    float odd1 = xr_GameData.instance.player.powerRate;
	    float odd2 = xr_GameData.instance.npc.powerRate;
	    // odds grows with the npc's lead in power. npc 1.0 against player 0.5 gives 5, so a jump
	    // survives about 1 roll in 20. An equal or weaker npc gets odds 1, about 1 in 4. Each
	    // frame inside the window rolls again.
	    int odds = Mathf.Clamp(Mathf.FloorToInt((odd2 - odd1)*10),1,10);
	    if (flag && Random.Range(int.MinValue,int.MaxValue)%(odds*4) != 0) {
	      flag = false;
	    }
	    if (flag) {
	      frameCnt = 0;
	      force += new Vector3(0, jumpForce * (xr_GameData.instance.npc.stSpeed * 30.0f * 0.0001f + 1f), 0);
	      if (Random.Range(0, 2) == 0) {
		cSoundManager.instance.playSound(audioShout1, volume);
	      } else {
		cSoundManager.instance.playSound(audioShout2, volume);
	      }
	      cSoundManager.instance.playSound(audioDashJump, volume);
	      jumpType = Random.Range(0, 2);
	      tempState = JUMPSTATE.sJUMP_JUMP;
	    }
	   }
	}
      }
      break;
	// While airborne, a second swipe or press replaces the upward force and turns the jump into a
	// roll.
	case JUMPSTATE.sJUMP_JUMP:
      if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY) {
   if (isLeft) {
      if (!inputStateJump.Hit) {
	    if (!inputStateStandard.Hit && !inputStateEvent.Hit) {
	      if (Input.GetMouseButtonDown(0)) {
		touchType = 0;
		if (Input.mousePosition.y < 250) {
		  xr_GameData.instance.mouseStart = Input.mousePosition;
		}
	      }
	      if (xr_GameData.instance.mouseStart != Vector3.zero) {
		xr_GameData.instance.mouseMove = Input.mousePosition - xr_GameData.instance.mouseStart;
	      }
	      if (touchType == 0 && Input.GetMouseButtonUp(0)) {
		if (Input.mousePosition.y < 250 || xr_GameData.instance.mouseStart != Vector3.zero) {
		  frameCnt = 0;
		  force = Vector3.zero;
		  force += new Vector3(0, jumpForce * (Mathf.Clamp(xr_GameData.instance.mouseMove.y, 35f, 55f) * 0.02f) * (xr_GameData.instance.player.stSpeed * 30.0f * 0.0001f + 1f), 0);
		  if (Random.Range(0, 2) == 0) {
		    cSoundManager.instance.playSound(audioShout1, volume);
		  } else {
		    cSoundManager.instance.playSound(audioShout2, volume);
		  }
		  cSoundManager.instance.playSound(audioDashJump, volume);
		  jumpType = Random.Range(0, 2);
		  tempState = JUMPSTATE.sJUMP_JUMPROLL;
		  animation.CrossFade("jump_roll", interpolation);
		  xr_GameData.instance.mouseStart = Vector3.zero;
		  xr_GameData.instance.mouseMove = Vector3.zero;
		}
	      }
	    } else {
	      if (Input.GetMouseButtonDown(0)) {
		touchType = 1;
		frameCnt = 0;
		force = Vector3.zero;
		force += new Vector3(0, jumpForce * (Mathf.Clamp(xr_GameData.instance.mouseMove.y, 35f, 55f) * 0.02f) * (xr_GameData.instance.player.stSpeed * 30.0f * 0.0001f + 1f), 0);
		if (Random.Range(0, 2) == 0) {
		  cSoundManager.instance.playSound(audioShout1, volume);
		} else {
		  cSoundManager.instance.playSound(audioShout2, volume);
		}
		cSoundManager.instance.playSound(audioDashJump, volume);
		jumpType = Random.Range(0, 2);
		tempState = JUMPSTATE.sJUMP_JUMPROLL;
 		animation.CrossFade("jump_roll", interpolation);
		xr_GameData.instance.mouseStart = Vector3.zero;
		xr_GameData.instance.mouseMove = Vector3.zero;
	      }
	    }
     }
     }
      }
      break;
    }
    // Written back so FixedUpdate and LateUpdate act on the new state.
    if (isLeft) {
      xr_GameData.instance.player.jState = tempState;
    } else {
      xr_GameData.instance.npc.jState = tempState;
    }
  }

  void FixedUpdate() {
    if(xr_GameData.instance.pause) {
      // Pausing sets every animation state's speed to 0 and stops the smoke. On resume, every
      // state whose speed is 0 is set back to 1.
      foreach (AnimationState state in animation) {
        if (state.speed != 0.0f) {
          state.speed = 0.0f;
        }
      }
      smoke.emit = false;
      return;
    } else {
      foreach (AnimationState state in animation) {
        if (state.speed == 0.0f) {
          state.speed = 1.0f;
        }
      }
    }
    // Counts cleared rope passes. A player jump seen while the rope is in its bottom zone (below
    // 15 or above 345 degrees) starts recording. When the rope leaves the zone, record grows by
    // one unless the player is in shock, down, tremble or stand. Only the left instance ever sets
    // recording.
    if (!recording) {
      if (xr_GameData.instance.ropeAngle < 15f || xr_GameData.instance.ropeAngle > 345f) {
        if (isLeft && (xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_JUMP || xr_GameData.instance.player.jState == JUMPSTATE.sJUMP_JUMPROLL)) {
          recording = true;
        }
      }
    } else {
      if (xr_GameData.instance.ropeAngle > 15f && xr_GameData.instance.ropeAngle < 345f) {
        if (xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_SHOCK && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_DOWN && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_TREMBLE && xr_GameData.instance.player.jState != JUMPSTATE.sJUMP_STAND) {
          xr_GameData.instance.record++;
        }
        recording = false;
      }
    }
    if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_PLAY) {
      // On the ground gravity is taken back out, so a 0.91 launch from y 0 just damps to 0.9009
      // and lifts jumpY by about 1.80. Higher up, each step also subtracts 0.058 before damping.
      force += new Vector3(0, gravity, 0);
      if (m_Transform.localPosition.y <= 0f) {
        force -= new Vector3(0, gravity, 0);
      }
      force *= airResistance;
      jumpY += force.y * 2f;
      jumpZ += force.z * 2f;
      // jumpY never goes below ground; jumpZ has no such clamp and carries the knock-back.
      if (jumpY <= 0f) {
        jumpY = 0f;
      }
      Vector3 moveAt = new Vector3(m_Transform.localPosition.x,jumpY,jumpZ);
      m_Transform.localPosition = moveAt;
    } else {
      // Outside play the body is held at y 0 and z 0.
      m_Transform.localPosition = new Vector3(m_Transform.localPosition.x,0,0);
    }
    JUMPSTATE tempState;
    if (isLeft) {
    	tempState = xr_GameData.instance.player.jState;
    } else {
    	tempState = xr_GameData.instance.npc.jState;
    }
    // Incremented before the switch, so a state that set frameCnt to 20 sees 21 on the next step.
    frameCnt++;
    // For a networked remote npc, power comes from the other side. Command 4 applies the shock
    // locally: one hit is subtracted from the received value, and the sounds play only when
    // entering the shock.
    if (cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy == false && !isLeft) {
      xr_GameData.instance.npc.powerRate = xr_GameData.instance.receiveFData[1];
      if (Mathf.FloorToInt(xr_GameData.instance.receiveFData[0]) / 10000 == 4) {
        frameCnt = 0;
        smoke.emit = true;
        voltMan.enabled = true;
        effect.transform.localPosition = new Vector3(0f,0.06f,0.03f);
        normalMan.enabled = false;
        m_Transform.localPosition = new Vector3(m_Transform.localPosition.x,0f,m_Transform.localPosition.z);
        xr_GameData.instance.npc.powerRate -= 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f);
        // Power left below one hit drops to 0: with a hit of 0.2, 0.3 becomes 0.1 and then 0.
        if (xr_GameData.instance.npc.powerRate < 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f)) {
          xr_GameData.instance.npc.powerRate = 0f;
        }
        if (tempState != JUMPSTATE.sJUMP_SHOCK) {
          cSoundManager.instance.playSound(audioDamage, volume);
          cSoundManager.instance.playSound(audioShock, volume);
        }
        tempState = JUMPSTATE.sJUMP_SHOCK;
      }
    }
    switch(tempState) {
    case JUMPSTATE.sJUMP_IDLE:
      animation.CrossFade("idle", interpolation);
      m_Transform.localPosition = new Vector3(m_Transform.localPosition.x,0,m_Transform.localPosition.z);
      // A networked remote npc is shocked only by command 4, never by the local rope check.
      if (cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy == false && !isLeft) {
        break;
      }
      // After more than 20 grounded steps, a rope in its bottom zone hits this character. Landing
      // sets frameCnt to 20, so landing while the rope is in the zone is hit on the very next
      // step. Coming back from STAND starts at 0 and gives 21 steps of grace.
      if (frameCnt > 20) {
        if (xr_GameData.instance.ropeAngle < 15f || xr_GameData.instance.ropeAngle > 345f) {
          frameCnt = 0;
          effect.transform.localPosition = new Vector3(0f,0.06f,0.03f);
          smoke.emit = true;
          if (isLeft) {
            xr_GameData.instance.player.powerRate -= 1f / (5f + (xr_GameData.instance.player.stPower - 20f) / 15f);
            if (xr_GameData.instance.player.powerRate < 1f / (5f + (xr_GameData.instance.player.stPower - 20f) / 15f)) {
              xr_GameData.instance.player.powerRate = 0f;
            }
          } else {
            xr_GameData.instance.npc.powerRate -= 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f);
            if (xr_GameData.instance.npc.powerRate < 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f)) {
              xr_GameData.instance.npc.powerRate = 0f;
            }
          }
          voltMan.enabled = true;
          normalMan.enabled = false;
          cSoundManager.instance.playSound(audioDamage, volume);
          cSoundManager.instance.playSound(audioShock, volume);
	  if (isLeft) {
	    // Only the left character vibrates the device.
	    cDeviceManager.Vibrate();
	  }
          tempState = JUMPSTATE.sJUMP_SHOCK;
        }
      }
      break;
    case JUMPSTATE.sJUMP_JUMP:
      if (jumpType == 0) {
        animation.CrossFade("jump_b", interpolation);
      } else {
        animation.CrossFade("jump_a", interpolation);
      }
      if (cGlobalManager.instance.MultiPlay && cNetworkClient.instance.m_NetworkIsDummy == false && !isLeft) {
        // Command 2 from the remote side turns its jump into a roll, reusing the local roll's
        // force formula.
        if (Mathf.FloorToInt(xr_GameData.instance.receiveFData[0]) / 10000 == 2) {
         frameCnt = 0;
         force = Vector3.zero;
         force += new Vector3(0, jumpForce * (Mathf.Clamp(xr_GameData.instance.mouseMove.y, 35f, 55f) * 0.02f) * (xr_GameData.instance.player.stSpeed * 30.0f * 0.0001f + 1f), 0);
         if (Random.Range(0, 2) == 0) {
           cSoundManager.instance.playSound(audioShout1, volume);
         } else {
           cSoundManager.instance.playSound(audioShout2, volume);
         }
         cSoundManager.instance.playSound(audioDashJump, volume);
         jumpType = Random.Range(0, 2);
         tempState = JUMPSTATE.sJUMP_JUMPROLL;
         animation.CrossFade("jump_roll", interpolation);
        }
      }
      // A jump ends once the body is within 0.25 of the ground; it then re-enters IDLE with jumpY
      // 0, no force and frameCnt 20.
      if (m_Transform.localPosition.y <= 0.25f) {
        frameCnt = 20;
        jumpY = 0f;
        force = Vector3.zero;
        cSoundManager.instance.playSound(audioJump, volume);
        tempState = JUMPSTATE.sJUMP_IDLE;
      }
      break;
    case JUMPSTATE.sJUMP_JUMPROLL:
      // Set every step, so the roll plays at 1.1 speed even after a resume resets speeds to 1.
      animation["jump_roll"].speed = 1.1f;
      if (m_Transform.localPosition.y <= 0.25f) {
        frameCnt = 20;
        jumpY = 0f;
        force = Vector3.zero;
        cSoundManager.instance.playSound(audioJump, volume);
        tempState = JUMPSTATE.sJUMP_IDLE;
      }
      break;
    case JUMPSTATE.sJUMP_SHOCK:
      // The shock lasts 31 steps; then the effect and volt mesh are hidden and the fall starts.
      if (frameCnt > 30) {
        frameCnt = 0;
        effect.transform.localPosition += new Vector3(0f,1000f,0f);
        smoke.emit = false;
        voltMan.enabled = false;
        normalMan.enabled = true;
        if (isLeft) {
          // With less than one hit of power left, the fall also knocks the body back along -z with
          // force jumpForce / 1.2, about 0.58 at the default.
          if (xr_GameData.instance.player.powerRate < 1f / (5f + (xr_GameData.instance.player.stPower - 20f) / 15f)) {
            force = Vector3.zero;
            force += new Vector3(0, 0, -jumpForce/1.2f);
          }
        } else {
          if (xr_GameData.instance.npc.powerRate < 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f)) {
            force = Vector3.zero;
            force += new Vector3(0, 0, -jumpForce/1.2f);
          }
        }
        tempState = JUMPSTATE.sJUMP_DOWN;
        animation.CrossFade("down_b", interpolation);
      }
      break;
    case JUMPSTATE.sJUMP_DOWN:
      if (frameCnt > 18) {
        frameCnt = 0;
        // Clearing force ends the knock-back drift once the fall's 19 steps are over.
        force = Vector3.zero;
        tempState = JUMPSTATE.sJUMP_TREMBLE;
        animation.CrossFade("tremble_b", interpolation);
      }
      break;
    case JUMPSTATE.sJUMP_TREMBLE:
      // Every 31 steps the tremble checks power again; while less than one hit is left, the
      // character stays in TREMBLE.
      if (frameCnt > 30) {
        frameCnt = 0;
        if (isLeft) {
          if (xr_GameData.instance.player.powerRate >= 1f / (5f + (xr_GameData.instance.player.stPower - 20f) / 15f)) {
            tempState = JUMPSTATE.sJUMP_STAND;
            animation.CrossFade("stand_b", interpolation);
          }
        } else {
          if (xr_GameData.instance.npc.powerRate >= 1f / (5f + (xr_GameData.instance.npc.stPower - 20f) / 15f)) {
            tempState = JUMPSTATE.sJUMP_STAND;
            animation.CrossFade("stand_b", interpolation);
          }
        }
      }
      break;
    case JUMPSTATE.sJUMP_STAND:
      // Standing lasts 21 steps and returns to IDLE with frameCnt 0, which gives the grace period
      // before the next rope hit.
      if (frameCnt > 20) {
        frameCnt = 0;
        tempState = JUMPSTATE.sJUMP_IDLE;
      }
      break;
    case JUMPSTATE.sJUMP_WIN:
      // Both end states hide the shock visuals, pin the body to the ground and play their clip on
      // every step they last.
      smoke.emit = false;
      voltMan.enabled = false;
      effect.transform.localPosition += new Vector3(0f,1000f,0f);
      normalMan.enabled = true;
      m_Transform.localPosition = new Vector3(m_Transform.localPosition.x,0f,m_Transform.localPosition.z);
      animation.CrossFade("win", interpolation);
      break;
    case JUMPSTATE.sJUMP_LOSE:
      smoke.emit = false;
      voltMan.enabled = false;
      effect.transform.localPosition += new Vector3(0f,1000f,0f);
      normalMan.enabled = true;
      m_Transform.localPosition = new Vector3(m_Transform.localPosition.x,0f,m_Transform.localPosition.z);
      animation.CrossFade("lose", interpolation);
      break;
    }
    // The state may have changed above, and it is shared with Update and with the other side's
    // logic.
    if (isLeft) {
      xr_GameData.instance.player.jState = tempState;
    } else {
      xr_GameData.instance.npc.jState = tempState;
    }
  }
}
