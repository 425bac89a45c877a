/*
 * Draws full-screen fade transitions over the view and ties the global audio volume to them.
 * Callers start a transition with fadeIn or fadeOut, or jump to its end with setIn or setOut, and
 * then poll FadeEnd. FixedUpdate advances the running transition, and OnGUI draws it from the
 * shared scale, angle and alpha fields. The star type grows or shrinks a rotating star-shaped hole
 * framed by black bars, while the black type blends a full-screen black texture. Nothing is drawn
 * after an in transition, but the covered screen stays drawn after an out transition.
 */
using UnityEngine;

public class cCameraCommonScript : MonoBehaviour {
	public Texture2D m_StarTexture;
	public Texture2D m_BlackTexture;

    /// <summary>
    /// Min and max velocities are equal, so the star changes size at a constant 2700 pixels per
    /// second, and going from 0 to m_MaxScale 1800 takes about 0.67 s.
    /// </summary>
    float m_MinScaleVelocity = 2700.0f;
    float m_MaxScaleVelocity = 2700.0f;
    float m_AngleVelocity = 350.0f;
    float m_MaxScale = 1800.0f;
	float m_Scale;
	float m_Angle;
	float m_Alpha;
    float m_AlphaSpeed = 2.5f;

	/// <summary>
	/// cs_in and cs_out are running transitions, and cs_inEnd and cs_outEnd are their finished
	/// states; FadeEnd is true only in those last two.
	/// </summary>
	public enum CameraState
    {	
    	cs_none,
    	cs_inEnd,
    	cs_in,
    	cs_out,
    	cs_outEnd,
    }

	public enum FadeType {
		ft_star,
		ft_black,
	}

    CameraState m_State;
    FadeType m_FadeType;

    void FixedUpdate()
    {
    	switch (m_State)
        {
        case CameraState.cs_in:
            processIn();
            break;
        case CameraState.cs_out:
            processOut();
            break;
        default:
            break;
        }
    }

    void OnGUI() {
    	// Drawing happens only while a transition runs or after it has finished out. The pivot is
    	// the screen centre, so the star and the bars rotate together.
    	if (CameraState.cs_none != m_State && CameraState.cs_inEnd != m_State && FadeType.ft_star == m_FadeType) {
	    	GUIUtility.RotateAroundPivot(m_Angle, new Vector2(Screen.width * 0.5f, Screen.height * 0.5f));			
			GUI.depth = -1000;
			GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_Scale * 0.5f, Screen.height * 0.5f - m_Scale * 0.5f, m_Scale, m_Scale), m_StarTexture);
			// The four bars fill the m_MaxScale square around the star square. Each bar is widened
			// by 2 and shifted by 1 pixel so no gap shows at the seams; at m_Scale 600, the side
			// bars are 602 wide and the top and bottom bars are 602 high.
			GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_MaxScale * 0.5f - 1.0f, Screen.height * 0.5f - m_MaxScale * 0.5f - 1.0f, (m_MaxScale - m_Scale) * 0.5f + 2.0f, m_MaxScale + 2.0f), m_BlackTexture);	
			GUI.DrawTexture(new Rect(Screen.width * 0.5f + m_Scale * 0.5f - 1.0f, Screen.height * 0.5f - m_MaxScale * 0.5f - 1.0f, (m_MaxScale - m_Scale) * 0.5f + 2.0f, m_MaxScale + 2.0f), m_BlackTexture);
			GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_Scale * 0.5f - 1.0f, Screen.height * 0.5f - m_MaxScale * 0.5f - 1.0f, m_Scale + 2.0f, (m_MaxScale - m_Scale) * 0.5f + 2.0f), m_BlackTexture);
			GUI.DrawTexture(new Rect(Screen.width * 0.5f - m_Scale * 0.5f - 1.0f, Screen.height * 0.5f + m_Scale * 0.5f - 1.0f, m_Scale + 2.0f, (m_MaxScale - m_Scale) * 0.5f + 2.0f), m_BlackTexture);
		} else if (CameraState.cs_none != m_State && CameraState.cs_inEnd != m_State && FadeType.ft_black == m_FadeType) {
			GUI.depth = -1000;
			// Only alpha is changed, and GUI.color is set back to white afterwards so later GUI
			// drawing is not tinted.
			GUI.color = new Color(1.0f, 1.0f, 1.0f, m_Alpha);	
			GUI.DrawTexture(new Rect(0.0f, 0.0f, Screen.width, Screen.height), m_BlackTexture);
			GUI.color = Color.white;
		}
    }

    void processIn()
    {
    	switch (m_FadeType) {
    		case FadeType.ft_star:
    			processInStar();
    			break;
    		case FadeType.ft_black:
    			processInBlack();
    			break;
    	}
    }

    void processInStar()
    {
    	m_Angle += m_AngleVelocity * Time.deltaTime;
		while (360.0f < m_Angle) {
			m_Angle -= 360.0f;
		}

		// per works out to m_Scale / m_MaxScale, which blends the two velocities; with both at
		// 2700, the result is 2700 for any per.
		float per = (m_MaxScale - m_Scale) / m_MaxScale;
		per = 1.0f - per;
		float scaleVelocity = m_MinScaleVelocity + (m_MaxScaleVelocity - m_MinScaleVelocity) * per;
		m_Scale += scaleVelocity * Time.deltaTime;
		// Volume rises with the opening, for example to 0.5 when the star is 900 wide, and is set
		// to exactly 1 on completion.
		AudioListener.volume = m_Scale / m_MaxScale;
		if (m_MaxScale < m_Scale) {
			AudioListener.volume = 1.0f;
			m_State = CameraState.cs_inEnd;	
		}	
    }

    void processInBlack() {
    	m_Alpha -= m_AlphaSpeed * Time.deltaTime;
		// At 2.5 per second the black fade lasts 0.4 s, and the volume follows as 1 minus alpha.
		AudioListener.volume = 1.0f - m_Alpha;
		if (m_Alpha < 0.0f) {
			AudioListener.volume = 1.0f;	
			m_Alpha = 0.0f;	
			m_State = CameraState.cs_inEnd;
		}
    }

    void processOut()
    {
    	switch (m_FadeType) {
    		case FadeType.ft_star:
    			processOutStar();
    			break;
    		case FadeType.ft_black:
    			processOutBlack();
    			break;
    	}
    }

    void processOutStar()
    {
    	m_Angle += m_AngleVelocity * Time.deltaTime;
		while (360.0f < m_Angle) {
			m_Angle -= 360.0f;
		}
		
		float per = (m_MaxScale - m_Scale) / m_MaxScale;
		per = 1.0f - per;
		float scaleVelocity = m_MinScaleVelocity + (m_MaxScaleVelocity - m_MinScaleVelocity) * per;
		m_Scale -= scaleVelocity * Time.deltaTime;
		// Volume falls by a fixed 0.05 per physics step rather than with the scale, so it reaches
		// 0 after 20 steps even if the star is still closing.
		AudioListener.volume -= 0.05f;
		if (AudioListener.volume < 0.0f) {
			AudioListener.volume = 0.0f;
		}
		// The last step can go below zero, so scale is clamped to 0 when the state becomes
		// cs_outEnd.
		if (m_Scale <= 0.0f) {
			AudioListener.volume = 0.0f;
			m_Scale = 0.0f;
			m_State = CameraState.cs_outEnd;	
		}
    }

    void processOutBlack()
    {
    	m_Alpha += m_AlphaSpeed * Time.deltaTime;
		AudioListener.volume = 1.0f - m_Alpha;
		if (m_Alpha > 1.0f) {
			AudioListener.volume = 0.0f;
			m_Alpha = 1.0f;
			m_State = CameraState.cs_outEnd;
		}    
    }

    /// <summary>
    /// Starts an opening from a fully covered screen, with star size 0 and black alpha 1.
    /// </summary>
    public void fadeIn(FadeType fadeType = FadeType.ft_star)
    {
        m_Scale = 0.0f;
        m_Alpha = 1.0f; 
        m_State = CameraState.cs_in;
        m_FadeType = fadeType;
    }

    /// <summary>
    /// Skips the opening by restoring full volume and marking it finished, so OnGUI draws nothing.
    /// </summary>
    public void setIn(FadeType fadeType = FadeType.ft_star)
    {
        AudioListener.volume = 1.0f;
        m_State = CameraState.cs_inEnd;
        m_FadeType = fadeType;	    	
    }

    /// <summary>
    /// Starts a closing from an uncovered screen, with the star at full size and black alpha 0.
    /// </summary>
    public void fadeOut(FadeType fadeType = FadeType.ft_star)
    {
        m_Scale = m_MaxScale;
        m_Alpha = 0.0f;
        m_State = CameraState.cs_out;
        m_FadeType = fadeType;
    }

    /// <summary>
    /// Jumps straight to the covered end state without touching the volume; from the next OnGUI,
    /// the star or black overlay is drawn fully closed.
    /// </summary>
    public void setOut(FadeType fadeType = FadeType.ft_star)
    {
    	m_Scale = 0.0f;
        m_Alpha = 1.0f; 
        m_State = CameraState.cs_outEnd;
        m_FadeType = fadeType;	    	
    }
	
    public bool FadeEnd
    {
        get
        {
    		return CameraState.cs_inEnd == m_State || CameraState.cs_outEnd == m_State;
    	}
    }

}
