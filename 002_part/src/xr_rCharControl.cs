/*
 * Drives one rhino character, the player's when isLeft is true and the NPC's otherwise, from the
 * powerRate and rState pair stored in xr_GameData. FixedUpdate reads that pair, decays power,
 * plays the animation for the current state, advances the timed transitions and writes the pair
 * back. During play, LateUpdate reads it again, picks a pull state from the power level, sets the
 * camera offset and eases the character toward a distance derived from power, then writes back and
 * clamps both sides' power. Both methods do nothing while the scene is fading; on pause
 * FixedUpdate also freezes every animation.
 */
using UnityEngine;

public class xr_rCharControl : MonoBehaviour 
{
    /// <summary>
    /// Counts FixedUpdate ticks, but LateUpdate resets it whenever power is under 0.9 or the state
    /// is shoot, so passing 60 means about 60 ticks held at high power; that is what toggles the
    /// camera type.
    /// </summary>
    float frameCnt = 0f;
    /// <summary>
    /// Seconds spent in the current state; it returns to zero on the first tick after the state
    /// differs from stateOld.
    /// </summary>
    float frameDelta = 0f;
    int alwaysPlus = 0;

    public bool isLeft = false;
    /// <summary>
    /// Current forward offset of the character; LateUpdate moves it toward distCharTarget in steps
    /// of 0.2.
    /// </summary>
    float distChar = 0f;
    float distCharTarget = 0f;

    public AudioSource audioPullRhino;
    public AudioSource audioDamage;
    public AudioSource audioShout2;

    Transform m_Transform;
    RHINSTATE state;
    RHINSTATE stateOld;

    float powerRate = 0f;

    void Start () 
    {
        // Each instance resets both sides to idle, not only its own.
        xr_GameData.instance.player.rState = RHINSTATE.sRHIN_IDLE;
        xr_GameData.instance.npc.rState = RHINSTATE.sRHIN_IDLE;

        m_Transform = transform;
    }

    void FixedUpdate() 
    {
        if (cSceneManager.instance.Fading) return;

        if (xr_GameData.instance.pause)
        {
            // Pause sets every animation speed to 0, and the next unpaused tick sets any
            // zero-speed state back to 1.
            foreach (AnimationState anim in animation)
            {
                if (anim.speed != 0f)
                {
                    anim.speed = 0f;
                }
            }
            return;
        }
        else
        {
            foreach (AnimationState anim in animation)
            {
                if (anim.speed == 0f)
                {
                    anim.speed = 1f;
                }
            }
        }

        frameCnt ++;

        if (isLeft == true)
        {
            powerRate = xr_GameData.instance.player.powerRate;
            state = xr_GameData.instance.player.rState;
        }
        else
        {
            powerRate = xr_GameData.instance.npc.powerRate;
            state = xr_GameData.instance.npc.rState;
        }

        // Decays 0.015 per fixed tick, for example 0.5 becomes 0.485, and the result stays within
        // 0 to 1.
        powerRate -= 0.015f;
        powerRate = Mathf.Clamp(powerRate, 0f, 1f);

        // A state changed inside the switch below is only seen here on the next tick, so
        // frameDelta starts counting that state from then.
        if (state != stateOld) frameDelta = 0f;
        stateOld = state;
        frameDelta += Time.fixedDeltaTime;

        switch (state)
        {
            case RHINSTATE.sRHIN_IDLE:
                animation.CrossFade("idle", 0.2f);
                m_Transform.localEulerAngles = Vector3.zero;

                if (isLeft == true)
                {
                    // This reads the stored power before this tick's decay, so any positive stored
                    // value moves idle to pull1 even if the decayed local value is 0.
                    if (xr_GameData.instance.player.powerRate > 0f)
                    {
                        state = RHINSTATE.sRHIN_PULL1;
                    }
                }
                else
                {
                    if (xr_GameData.instance.npc.powerRate > 0f)
                    {
                        state = RHINSTATE.sRHIN_PULL1;
                    }                    
                }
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
                animation.CrossFade("shoot", 0.05f);
                // Ends the shoot at 90% of the clip; a 1.0 s clip switches to shootend once 0.9 s
                // have passed.
                if (frameDelta >= animation.GetClip("shoot").length * 0.9f)
                {
                    state = RHINSTATE.sRHIN_SHOOTEND;
                }

                // frameDelta equals one step only on the first tick after its reset to 0, so the
                // shout plays once on entering shoot.
                if (frameDelta == Time.fixedDeltaTime)
                {
                    audioShout2.Play();
                }
                break;

            case RHINSTATE.sRHIN_SHOOTEND:
                animation.CrossFade("shootend", 0.05f);
                break;
            case RHINSTATE.sRHIN_WINSTAND_GOOD_END:
                // Both winstand states end after half a second.
                if (frameDelta >= 0.5f) state = RHINSTATE.sRHIN_END;
                break;
            case RHINSTATE.sRHIN_WINSTAND_BAD_END:
                if (frameDelta >= 0.5f) state = RHINSTATE.sRHIN_END;
                break;
            case RHINSTATE.sRHIN_WIN:
                animation.CrossFade("win", 0.05f);
                break;
            case RHINSTATE.sRHIN_LOSE:
                animation.CrossFade("lose", 0.05f);
                break;
            case RHINSTATE.sRHIN_SLIDE:
                m_Transform.localEulerAngles = new Vector3(-60f, 0f, 0f);
                animation.CrossFade("fall", 0.05f);

                // Up to z 115 the slide moves 3.5 forward per tick and also drops 0.75 while z is
                // above 52; past 115 it creeps 0.05 forward and down. After 3.2 s the character
                // returns to the origin, turned 180 degrees.
                if (m_Transform.localPosition.z <= 115f)
                {
                    if (audioDamage.isPlaying == false) audioDamage.Play();

                    if (m_Transform.localPosition.z > 52f)
                    {
                        m_Transform.localPosition += new Vector3(0f, -0.75f, 0f);
                    }

                    m_Transform.localPosition += new Vector3(0f, 0f, 3.5f);
                }
                else
                {
                    m_Transform.localPosition += new Vector3(0f, -0.05f, 0.05f);
                }

                if (frameDelta >= 3.2f)
                {
                    m_Transform.localPosition = Vector3.zero;
                    m_Transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                }
                break;
        }        


        if (isLeft == true)
        {
            // Writes the local copy back so the other controller and the next tick see this tick's
            // decay and transitions.
            xr_GameData.instance.player.powerRate = powerRate;
            xr_GameData.instance.player.rState = state;
        }
        else
        {
            xr_GameData.instance.npc.powerRate = powerRate;
            xr_GameData.instance.npc.rState = state;
        }
    }

    void LateUpdate()
    {
        if (cSceneManager.instance.Fading) return;
        if (xr_GameData.instance.pause) return;

        if (xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT || xr_GameData.instance.mainState == MAINSTATE.sMAIN_END)
        {
            // Turned to face 180 degrees on every frame of the result and end screens.
            m_Transform.localEulerAngles = new Vector3(0f, 180f, 0f);
        }

        if (xr_GameData.instance.mainState != MAINSTATE.sMAIN_PLAY) return;

        if (isLeft == true)
        {
            powerRate = xr_GameData.instance.player.powerRate;
            state = xr_GameData.instance.player.rState;
        }
        else
        {
            powerRate = xr_GameData.instance.npc.powerRate;
            state = xr_GameData.instance.npc.rState;
        }

        // States numbered below 4 form the pull phase here: power under 0.7 gives pull1, otherwise
        // pull2, and under 0.01 the later check overrides both with idle. For example, 0.75 gives
        // pull2.
        if ((int)state < 4)
        {
            if (powerRate < 0.7f)
            {
                state = RHINSTATE.sRHIN_PULL1;
            }
            else
            {
                state = RHINSTATE.sRHIN_PULL2;
            }

            if (powerRate != 0f)
            {
                if (audioPullRhino.isPlaying == false) audioPullRhino.Play();
            }

            if (powerRate < 0.9f)
            {
                frameCnt = 0f;
            }

            if (frameCnt > 60f) 
            {
                // Only camera types 1 and 2 toggle; any other value stays as it is.
                if (xr_GameData.instance.cameraType == 1)
                {
                    xr_GameData.instance.cameraType = 2;
                }
                else if (xr_GameData.instance.cameraType == 2)
                {
                    xr_GameData.instance.cameraType = 1;
                }

                frameCnt = 0f;
            }

            if (powerRate < 0.01f)
            {
                state = RHINSTATE.sRHIN_IDLE;
            }
            
            xr_GameData.instance.cameraMoveSpeed = 0.1f;
            // Camera depth offset is power times 8 for type 1 and times 15 for type 2; power 0.5
            // with type 2 gives 7.5.
            xr_GameData.instance.cameraGap = new Vector3(0f, xr_GameData.instance.cameraGap.y, powerRate * (8f + (xr_GameData.instance.cameraType -1) * 7f));

            // Target distance is power times 20, so power 0.5 aims at 10.
            distCharTarget = powerRate * 20f;
        }
        else
        {
            // Outside the pull phase both distances drop to 0 at once rather than easing.
            distChar = 0f;
            distCharTarget = 0f;
        }

        if (state == RHINSTATE.sRHIN_SHOOT)
        {
            frameCnt = 0f;
        }

        // Steps 0.2 per frame until within 1 of the target, then snaps. From 0 toward 10 it
        // reaches 9 after 45 frames and lands on 10 on the 46th.
        if ((int)state < 11)
        {
            if (distCharTarget - distChar > 1f)
            {
                distChar += 0.2f;
            }
            else if (distCharTarget - distChar < -1f)
            {
                distChar -= 0.2f;
            }
            else
            {
                distChar = distCharTarget;
            }
            
            m_Transform.localPosition = new Vector3(0f, 0f, distChar * 1f);
        }

        if (isLeft == true)
        {
            xr_GameData.instance.player.powerRate = powerRate;
            xr_GameData.instance.player.rState = state;
        }
        else
        {
            xr_GameData.instance.npc.powerRate = powerRate;
            xr_GameData.instance.npc.rState = state;
        }

        // Taps in xr_rGameControl add power without a cap, so both sides are clamped here to 0 to
        // 1 after each frame.
        xr_GameData.instance.player.powerRate = Mathf.Clamp(xr_GameData.instance.player.powerRate, 0f, 1f);
        xr_GameData.instance.npc.powerRate = Mathf.Clamp(xr_GameData.instance.npc.powerRate, 0f, 1f);

        alwaysPlus++;
    }
}
