/*
 * Drives a gorilla character's animation, horizontal position and sounds from shared state in
 * xr_GameData. Update chooses the next state: it forces a fall when mainTimer equals mainTimerMax,
 * forces idle on the result screen, and otherwise, in play mode, picks a random turn or walk each
 * time a countdown runs out. FixedUpdate then plays the clip for that state, advances moveX and
 * ends finished turns and walks. It either publishes position and state or, as a non-authoritative
 * network player, eases toward the published gorillaPos. Pause freezes every animation and skips
 * both methods.
 */
using System;
using UnityEngine;

public class xr_bGorillaControl : MonoBehaviour
{
	/// <summary>
	/// Facing set by Update: -1 left, 1 right, 0 before the first choice.
	/// </summary>
	private int gorilDir;
	/// <summary>
	/// Countdown of Update calls until the next random action, also reset by FixedUpdate when a
	/// turn or walk ends.
	/// </summary>
	private int moveCnt;
	public bool autoMove = true;
	/// <summary>
	/// Logical offset kept in [-25, 25] and scaled by 0.006375 into localPosition.x, so 25 maps to
	/// about 0.159.
	/// </summary>
	private float moveX;
	/// <summary>
	/// Per-step walk distance: mainTimer * 0.005 clamped to [0.3, 1], e.g. mainTimer 100 gives 0.5,
	/// and 20 gives 0.1 raised to 0.3.
	/// </summary>
	private float moveSpeed;
	/// <summary>
	/// Seconds spent in the current shared state, compared with clip length to end turns.
	/// </summary>
	private float frameDelta;
	private GORIL_STATE state;
	private GORIL_STATE stateOld;
	public AudioSource audioBreath;
	public AudioSource audioFall;
	public AudioSource audioFall2;
	public AudioSource audioMoveStart;
	/// <summary>
	/// 0 when not walking, 1 walking right, 2 walking left; stops the start sound replaying during
	/// the same walk.
	/// </summary>
	private int moveSound;
	private bool soundFlag;
	/// <summary>
	/// Counts of chosen actions: right turns, left turns, right walks, left walks.
	/// </summary>
	private int[] check = new int[4];
	
	private void Start()
	{}
	
	private void FixedUpdate()
	{
	    // While paused, speeds are zeroed and later restored to 1 only if still zero.
	    if(xr_GameData.instance.pause == true) 
	    {
	        foreach(AnimationState state in animation)
	        {
	            if(state.speed != 0f)
	                state.speed = 0f;
	        }
	        return;
	    }
	    
	    foreach(AnimationState state in animation)
	    {
	        if(state.speed == 0f)
	            state.speed = 1f;
	    }
	    
		// Restart the timer on a state change so a turn is timed from its own start.
		if(xr_GameData.instance.gorillaState != stateOld) {
			frameDelta = 0f;
		}

		frameDelta += Time.fixedDeltaTime;
		state = xr_GameData.instance.gorillaState;
		stateOld = xr_GameData.instance.gorillaState;
		moveSpeed = Mathf.Clamp(xr_GameData.instance.mainTimer * 0.005f, 0.3f, 1f);
		switch(xr_GameData.instance.gorillaState) {
		case GORIL_STATE.GS_IDLE: {
			moveSound = 0;
			animation.CrossFade("idle_f", 0.1f);
			break;
		}
		case GORIL_STATE.GS_IDLE_R: {
			moveSound = 0;
			// Range(0, 100) == 0 gives a 1 in 100 chance per step of a breath when none is
			// playing.
			if(!audioBreath.isPlaying && UnityEngine.Random.Range(0, 100) == 0) {
				audioBreath.Play();
			}
			animation.CrossFade("idle_l", 0.1f);
			break;
		}
		case GORIL_STATE.GS_IDLE_L: {
			moveSound = 0;
			if(!audioBreath.isPlaying && UnityEngine.Random.Range(0, 100) == 0) {
				audioBreath.Play();
			}
			animation.CrossFade("idle_r", 0.1f);
			break;
		}
		case GORIL_STATE.GS_TURN_R: {
			moveSound = 0;
			animation.CrossFade("turn_r", 0.1f);
			// After the clip's length, settle into idle facing the same way with a countdown of 10
			// to 54.
			if(frameDelta >= animation.GetClip("turn_r").length) {
				state = GORIL_STATE.GS_IDLE_R;
				moveCnt = UnityEngine.Random.Range(10, 55);
			}
			break;
		}
		case GORIL_STATE.GS_TURN_L: {
			moveSound = 0;
			animation.CrossFade("turn_l", 0.1f);
			if(frameDelta >= animation.GetClip("turn_l").length) {
				state = GORIL_STATE.GS_IDLE_L;
				moveCnt = UnityEngine.Random.Range(10, 55);
			}
			break;
		}
		case GORIL_STATE.GS_MOVE_R: {
			if(!audioMoveStart.isPlaying && moveSound != 1) {
				audioMoveStart.Play();
			}
			moveSound = 1;
			moveX += moveSpeed;
			// A walk ends when the countdown hits zero or moveX passes mainTimer clamped to [5,
			// 25]; mainTimer 10 stops it past 10.
			if(moveCnt == 0 || moveX > Mathf.Clamp(xr_GameData.instance.mainTimer, 5f, 25f)) {
				state = GORIL_STATE.GS_IDLE_R;
				moveCnt = UnityEngine.Random.Range(80, 120);
			}
			animation.CrossFade("move_l", 0.1f);
			break;
		}
		case GORIL_STATE.GS_MOVE_L: {
			if(!audioMoveStart.isPlaying && moveSound != 2) {
				audioMoveStart.Play();
			}
			moveSound = 2;
			moveX -= moveSpeed;
			if(moveCnt == 0 || moveX < -Mathf.Clamp(xr_GameData.instance.mainTimer, 5f, 25f)) {
				state = GORIL_STATE.GS_IDLE_L;
				moveCnt = UnityEngine.Random.Range(80, 120);
			}
			animation.CrossFade("move_r", 0.1f);
			break;
		}
		case GORIL_STATE.GS_FALL: {
			animation["fall"].speed = 1.5f;
			animation.CrossFade("fall", 0.1f);
			break;
		}
		default: {
			break;
		}
		}

		moveX = Mathf.Clamp(moveX, -25f, 25f);
		// Single play, a dummy network, user index 0 or 2, or the result screen make this instance
		// the authority that publishes position and state.
		if(cGlobalManager.instance.MultiPlay == false || cNetworkClient.instance.m_NetworkIsDummy == true
		        || cGlobalManager.instance.ActiveUserIndex == 0 || cGlobalManager.instance.ActiveUserIndex == 2 || xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT ) { //if actioneer or master, go as you willed!
    		transform.localPosition = new Vector3(moveX * 0.006375f, transform.localPosition.y, transform.localPosition.z);
    		xr_GameData.instance.gorillaPos = transform.localPosition.x;
    		xr_GameData.instance.gorillaState = state;
        }
        else //else, apply lerp for soft moving of the gorilla
        {
            //apply lerp
    	    if(Mathf.Abs(( new Vector3(xr_GameData.instance.gorillaPos, transform.localPosition.y, transform.localPosition.z) - transform.localPosition).magnitude) > 0.1f)
    	    {
        	    // Moves 10% of the remaining gap each step, then snaps once within 0.1.
        	    transform.localPosition = Vector3.Lerp(transform.localPosition, new Vector3(xr_GameData.instance.gorillaPos, transform.localPosition.y, transform.localPosition.z), 0.1f);
    	    }
    	    else
    	        transform.localPosition = new Vector3(xr_GameData.instance.gorillaPos, transform.localPosition.y, transform.localPosition.z);
	    }
	}
	
	private void Update()
	{
        if(xr_GameData.instance.pause == true) 
            return;
        
		// On the result screen, hold idle, stop choosing actions and recentre unless the timer has
		// reached its maximum.
		if(xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT) {
			xr_GameData.instance.gorillaState = GORIL_STATE.GS_IDLE;
			autoMove = false;
			if(xr_GameData.instance.mainTimerMax != xr_GameData.instance.mainTimer) {
				moveX = 0f;
			}
		}

		// Timer at maximum: fall, play both fall sounds once outside result and end, and sink 0.8
		// world units each Update.
		if(xr_GameData.instance.mainTimerMax == xr_GameData.instance.mainTimer) {
			xr_GameData.instance.gorillaState = GORIL_STATE.GS_FALL;
			if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_RESULT && xr_GameData.instance.mainState != MAINSTATE.sMAIN_END && !soundFlag) {
				soundFlag = true;
				audioFall.Play();
				audioFall2.Play();
			}
			transform.Translate(0f, -0.8f, 0f, Space.World);
		} else {
		    //if it's not the host or is not the actor --block
            if(cGlobalManager.instance.MultiPlay == true && cNetworkClient.instance.m_NetworkIsDummy == false 
                    && cGlobalManager.instance.ActiveUserIndex == 1 ) {
        		// In live multiplayer, user index 1 only follows and never chooses actions.
        		return;
            }
		
			if(!autoMove) {
				moveX = Mathf.Clamp(moveX, -25f, 25f);
				transform.localPosition = new Vector3(moveX * 0.006375f, transform.localPosition.y, transform.localPosition.z);
			} else {
				if(xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) {
					return;
				}
				if(moveCnt > 0) {
					moveCnt--;
				} else {
					// Draw 0 to 5 until valid: 0 turns left, 1 turns right, 2 and 3 walk right, 4
					// and 5 walk left, so walks are twice as likely. A choice is rejected past 24
					// toward that edge, or when a turn matches the facing or a walk opposes it.
					// Example: gorilDir 1 at moveX 24.5 leaves only a left turn.
					moveCnt = UnityEngine.Random.Range(80, 100);
					int idx;
					bool flg = true;
					while(flg) {
						idx = UnityEngine.Random.Range(0, 6);
						flg = false;
						switch(idx) {
						case 0: {
							if(moveX < -24f) {
								flg = true;
							} else {
								if(gorilDir == -1) {
									flg = true;
								} else {
									gorilDir = -1;
									// Turns add 80 so the turn clip has time to finish.
									moveCnt += 80;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_TURN_L;
									check[1]++;
									break;
								}
							}
							break;
						}
						case 1: {
							if(moveX > 24f) {
								flg = true;
							} else {
								if(gorilDir == 1) {
									flg = true;
								} else {
									gorilDir = 1;
									moveCnt += 80;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_TURN_R;
									check[0]++;
									break;
								}
							}
							break;
						}
						case 2: {
							if(moveX > 24f) {
								flg = true;
							} else {
								if(gorilDir == -1) {
									flg = true;
								} else {
									gorilDir = 1;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_MOVE_R;
									check[2]++;
									break;
								}
							}
							break;
						}
						case 3: {
							if(moveX > 24f) {
								flg = true;
							} else {
								if(gorilDir == -1) {
									flg = true;
								} else {
									gorilDir = 1;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_MOVE_R;
									check[2]++;
									break;
								}
							}
							break;
						}
						case 4: {
							if(moveX < -24f) {
								flg = true;
							} else {
								if(gorilDir == 1) {
									flg = true;
								} else {
									gorilDir = -1;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_MOVE_L;
									check[3]++;
									break;
								}
							}
							break;
						}
						case 5: {
							if(moveX < -24f) {
								flg = true;
							} else {
								if(gorilDir == 1) {
									flg = true;
								} else {
									gorilDir = -1;
									xr_GameData.instance.gorillaState = GORIL_STATE.GS_MOVE_L;
									check[3]++;
									break;
								}
							}
							break;
						}
						default: {
							break;
						}
						}
					}
				}
			}
		}
	}
}
