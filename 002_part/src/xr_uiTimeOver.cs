/*
 * While xr_GameData's timeOver is sUI_PROCESS, plays a sound once and shrinks the time-over banner
 * from three times to normal size at screen centre. It then holds the banner, fades it, and
 * finally sets timeOver to sUI_DONE.
 */
using UnityEngine;

public class xr_uiTimeOver : MonoBehaviour
{
    Vector2 m_TimeOverOffset = new Vector2(0, 0);
    Vector2 m_TimeOverSize = new Vector2(260, 48);

    public Texture2D m_TimeOver;

    float currSize = 3.0f;

    float ratio = 0.92f;

    float frameCnt = 0.0f;

    Color m_Color = new Color(0.5f, 0.5f, 0.5f, 0.5f);

    public AudioClip audioTimeOver;
    /// <summary>
    /// Never reset, so the sound plays once for the life of the component.
    /// </summary>
    bool soundOneShot = false;

	// Use this for initialization
	void Start()
    {
	}
	
    void FixedUpdate()
    {

        if (xr_GameData.instance.pause)
        {
            return;
        }

        if (xr_GameData.instance.timeOver == UISTATE.sUI_PROCESS)
        {
            if (!soundOneShot)
            {
                cSoundManager.instance.playSound(audioTimeOver);
                soundOneShot = true;
            }

            // The scale falls from 3 by 0.92 per step, dropping below 1 on the 14th step (about
            // 0.93), where it is clamped.
            currSize *= ratio;
            if (currSize < 1.0f)
            {
                currSize = 1.0f;
                // The time counter starts only after the shrink finishes and grows by 0.8334 per
                // second, so fading starts about 1.2 s later. Time.deltaTime inside FixedUpdate
                // returns the fixed step.
                frameCnt += Time.deltaTime * 0.8334f;     // 초당 매수
            }

            if (frameCnt > 1.0f)
            {
                if (m_Color.a > 0.0f)
                {
                     // Alpha falls from 0.5 by 0.04167 per step, so it reaches zero after about 12
                     // steps.
                     m_Color.a -= 0.04167f;
                }
            }

            // Once past 2, about 2.4 s after the shrink, the state moves on and OnGUI stops
            // drawing.
            if (frameCnt > 2.0f)
            {
                xr_GameData.instance.timeOver = UISTATE.sUI_DONE;
            }
        }
    }

    void OnGUI()
    {
        if (Event.current.type != EventType.Repaint)
            return;

        if (xr_GameData.instance.timeOver != UISTATE.sUI_PROCESS)
        {
            return;
        }

        Vector2 size = m_TimeOverSize * currSize;
        Rect rTimeOver = new Rect(Screen.width / 2 + m_TimeOverOffset.x - size.x / 2, Screen.height / 2 + m_TimeOverOffset.y - size.y / 2, size.x, size.y);
        Graphics.DrawTexture(rTimeOver, m_TimeOver, new Rect(0f, 0f, 1f, 1f), 0, 0, 0, 0, m_Color);

    }
}
