/*
 * Shows one shoot button. It slides up from y 360 to 265 while the player's powerRate is positive
 * and slides back down otherwise. A click in the lower-right screen area plays a growing, fading
 * burst and drops the button back down. Nothing is drawn for the button once rState reaches
 * sRHIN_SHOOT.
 */
using UnityEngine;

public class xr_uiShootButton : MonoBehaviour
{
    public Texture2D btnL;

    /// <summary>
    /// Burst scale: 500 means idle, a press sets 0.5, and it grows by 0.15 per unpaused frame back
    /// to 500.
    /// </summary>
    float btnLEffect = 500.0f;
    Vector2 btnLOffset = new Vector2(438, 360);
    Vector2 btnSize = new Vector2(56, 56);

	// Use this for initialization
	void Start()
    {
	}
	
	// Update is called once per frame
	void Update()
    {

        if (xr_GameData.instance.pause)
        {
            return;
        }

        btnLEffect = Mathf.Clamp(btnLEffect += 0.15f, 0.0f, 500.0f);

        if (xr_GameData.instance.player.rState >= RHINSTATE.sRHIN_SHOOT)
            return;
        if (xr_GameData.instance.player.powerRate > 0.0f)
        {
            if (btnLOffset.y > 270.0f)
            {
                btnLOffset.y -= 5.0f;
            }
            else
            {
                btnLOffset.y = 265.0f;
                // Clicks count only after the button has settled at 265.
                if (Input.GetMouseButtonDown(0))
                {
                    // Input.mousePosition has its origin at the bottom left, so this tests a
                    // lower-right region in screen pixels, not the rect drawn in OnGUI.
                    if (Input.mousePosition.x > 410.0f)
                    {
                        if (Input.mousePosition.y < 85.0f)
                        {
                            btnLEffect = 0.5f;
                            btnLOffset.y = 360.0f;
                        }
                    }
                }
            }
        }
        else
        {
            btnLEffect = 500.0f;
            if (btnLOffset.y < 360.0f)
            {
                btnLOffset.y += 5.0f;
            }
        }
	}

    void OnGUI()
    {
        if (Event.current.type != EventType.Repaint)
            return;

        if (btnLEffect < 500)
        {
            Rect L = new Rect(438 - btnSize.x / 2 * btnLEffect, 265 - btnSize.y / 2 * btnLEffect, btnSize.x * btnLEffect, btnSize.y * btnLEffect);
            // The burst is drawn only once the scale passes 1, with alpha 0.6 - (e - 1) / 2.
            // Starting from 0.5, it appears on the fourth frame (1.1) and is fully faded by about
            // 2.2, roughly the eleventh frame.
            if (btnLEffect > 1)
            {
                Graphics.DrawTexture(L, btnL, new Rect(0, 0, 1, 1), 0, 0, 0, 0, new Color(1.0f, 1.0f, 1.0f, 0.6f - (btnLEffect - 1) / 2));
            }
        }

        if (xr_GameData.instance.player.rState >= RHINSTATE.sRHIN_SHOOT)
        {
            // OnGUI also parks the button at 360 here, so it starts from below if it is shown
            // again.
            btnLOffset.y = 360;
            return;
        }
        Rect RL = new Rect(btnLOffset.x - btnSize.x / 2, btnLOffset.y - btnSize.y / 2, btnSize.x, btnSize.y);
        Graphics.DrawTexture(RL, btnL);
    }
}
