/*
 * Hit-tests a GUITexture button against cInputManager every frame and latches press and release
 * flags until a reader clears them with ResetUpDown. ButtonState reflects only the current frame,
 * while ButtonUp and ButtonDown stay set until cleared or until input leaves the button area. It
 * also swaps between the up and down textures and offers coroutines that fade the alpha between 0
 * and 0.5.
 */
using UnityEngine;
using System.Collections;

public class cInputButton : MonoBehaviour {
	GUITexture m_GuiTexture;
	public Texture2D m_UpTexture;
	public Texture2D m_DownTexture;
	bool m_ButtonUp;
	bool m_ButtonDown;
	bool m_ButtonState;
	bool m_ButtonTap;	
	bool m_ForceDown;
    bool m_ShowUI = true;
    float m_Alpha = 0.5f;
    float m_AlphaSpeed = 0.1f;
	Rect m_ButtonRect;
	Transform m_Transform;
    public bool m_AbleWhenWindowOn;

    static Touch[] Touches;

	void Awake() {
		m_GuiTexture = GetComponent<GUITexture>();
		m_GuiTexture.texture = m_UpTexture;
		m_Transform = transform;
        ResetButtonRect();
	}

    /// <summary>
    /// The hit area is a copy of pixelInset taken here, so Update does not see later pixelInset
    /// changes until this is called again.
    /// </summary>
    public void ResetButtonRect() {
        m_ButtonRect = m_GuiTexture.pixelInset;
    }

    public virtual void Update () {
        // While a window is open, buttons without m_AbleWhenWindowOn skip the whole update and
        // keep their flags and texture unchanged.
        if (cWindowManager.instance.WindowOn && (false == m_AbleWhenWindowOn))
        {
            return;
        }
		m_ButtonState = false;	
		// Transform position is read as a fraction of the screen; with x 0.5, an 800-pixel-wide
		// screen and inset x -240, the area starts at 160.
		Rect r = new Rect(Screen.width * m_Transform.position.x + m_ButtonRect.x, Screen.height * m_Transform.position.y + m_ButtonRect.y , m_ButtonRect.width , m_ButtonRect.height);
        // A negative inset width mirrors the rectangle, so width -80 gives an area starting at r.x
        // - 80 and 80 pixels wide.
        if (0.0f > m_ButtonRect.width) {
            r = new Rect(r.x + m_ButtonRect.width, r.y, -r.width, r.height);
        }
		cInputManager.InputState inputState = cInputManager.instance.GetInputState(r);
		if (inputState.Hit) {
            if (inputState.Up) {
				m_ButtonUp = true;
			}	
			if (inputState.Down) {
				m_ButtonDown = true;
			}
			if (inputState.State) {
				m_ButtonState = true;
			}	
		} else {
			// Leaving the area drops the latched up and down flags.
			ResetUpDown();
		}
		Texture2D currentTexture;
		if (m_ButtonDown || m_ButtonState || m_ForceDown) {
			currentTexture = m_DownTexture;
		} else {
			currentTexture = m_UpTexture;
		}
		if (m_GuiTexture.texture != currentTexture) {
			m_GuiTexture.texture = currentTexture;
		}				
    }	

	public bool ButtonUp {
		get {
			return m_ButtonUp; 
		} set {
			m_ButtonUp = value;
		}
	}

	public bool ButtonDown {
		get {
			return m_ButtonDown;
		} set {
			m_ButtonDown = value;
		}
	}

	public bool ButtonState {
		get {
			return m_ButtonState;
		} set {
			m_ButtonState = value;
		}
	}

	public bool ButtonTap {
		get {
			return m_ButtonTap;
		}
	}

	public bool ForceDown {
		get {
			return m_ForceDown;
		} set {
			m_ForceDown = value;
		}
	}

    public bool ShowUI
    {
    	get {
    		return m_ShowUI;
    	} set {
    		m_ShowUI = value;
            m_GuiTexture.enabled = m_ShowUI;
    	}
    }

    public IEnumerator FadeIn() {
        m_Alpha = 0.0f;
        m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
        // Alpha rises by 0.1 every 0.1 seconds, and the clamp sets it to exactly 0.5 so the float
        // inequality can end the loop after about five steps.
        while (0.5f != m_Alpha) {
            m_Alpha += m_AlphaSpeed;
            yield return new WaitForSeconds(0.1f);
            if (0.5f <= m_Alpha) {
                m_Alpha = 0.5f;
            }
            m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
        }
        yield return null;
    }

    public IEnumerator FadeOut() {
        m_Alpha = 0.5f;
        m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
        // Mirrors FadeIn and clamps to exactly 0 so the loop ends.
        while (0.0f != m_Alpha) {
            m_Alpha -= m_AlphaSpeed;
            yield return new WaitForSeconds(0.1f);
            if (0.0f >= m_Alpha) {
                m_Alpha = 0.0f;
            }
            m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
        }
        yield return null;
    }

	public void ResetUpDown() {
		m_ButtonUp = false;
		m_ButtonDown = false;
	}

	public void ResetState() {
		m_ButtonState = false;
	}
	
	public GUITexture GT {
		get {
			return m_GuiTexture;
		}
	}
}
