/*
 * Works as an on-screen GUITexture button. Each frame it asks the input manager for multi-touch
 * state inside its screen rectangle and swaps between the up and down textures. The up and down
 * flags stay set until a consumer clears them through ResetUpDown or the setters, while the held
 * state is worked out again every frame. The fade coroutines move its alpha between 0 and 0.5.
 */
using UnityEngine;
using System.Collections;

public class cInputButtonMulti : MonoBehaviour {
	private GUITexture m_GuiTexture;
	public Texture2D m_UpTexture;
	public Texture2D m_DownTexture;
	private bool m_ButtonUp = false;	
	private bool m_ButtonDown = false;
	private bool m_ButtonState = false;
	private bool m_ButtonTap = false;
	private bool m_ForceDown = false;
	private bool m_ShowUI = true;
	private float m_Alpha = 0.5f;
	private float m_AlphaSpeed = 0.1f;
	public bool m_AbleWhenWindowOn = false;

	static Touch[] Touches;

	void Awake()
	{
		m_GuiTexture = GetComponent<GUITexture>();
		m_GuiTexture.texture = m_UpTexture;
	}
	
	public virtual void Update() {


		// While a window is open, the button stays frozen unless m_AbleWhenWindowOn is set, and
		// keeps all its flags and its texture as they were.
		if(cWindowManager.instance.WindowOn && !m_AbleWhenWindowOn)
			return;

		m_ButtonState = false;

		// The x and y of transform.position are fractions of the screen. With a screen width of
		// 800, x of 0.1 and an inset x of 10, the left edge is at pixel 90.
		Rect rt = new Rect(Screen.width*transform.position.x + m_GuiTexture.pixelInset.x, Screen.height*transform.position.y + m_GuiTexture.pixelInset.y, m_GuiTexture.pixelInset.width, m_GuiTexture.pixelInset.height);
		cInputManager.InputState state = cInputManager.instance.GetInputStateMulti(rt);
		if(state.Hit) {
			if(state.Up) {
				m_ButtonUp = true;
			}
			if(state.Down) {
				m_ButtonDown = true;
			}
			if(state.State) {
				m_ButtonState = true;
			}
		} else {
			// Input outside the rectangle clears the stored up and down events.
			ResetUpDown();
		}

		

		if(m_ButtonDown || m_ButtonState || m_ForceDown) {
			m_GuiTexture.texture = m_DownTexture;
		} else {
			m_GuiTexture.texture = m_UpTexture;
		}
	}
	
	public bool ButtonUp		{ get{return m_ButtonUp;}	set{m_ButtonUp = value;}}
	public bool ButtonDown		{ get{return m_ButtonDown;}	set{m_ButtonDown = value;}}
	public bool ButtonState	{ get{return m_ButtonState;} set{m_ButtonState = value;}}
	public bool ButtonTap		{ get{return m_ButtonTap;}}
	public bool ForceDown		{ get{return m_ForceDown;}	set{m_ForceDown = value;}}
	public bool ShowUI			{ get{return m_ShowUI;}
		set{
			m_ShowUI = value;
			if(m_ShowUI) {
				m_GuiTexture.enabled = true;
			} else {
				m_GuiTexture.enabled = false;
			}	
		}
	}

	public IEnumerator FadeIn() {
		
		m_Alpha = 0.0f;
		m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
		// Each 0.1-second step adds 0.1 and the value is clamped to 0.5, so the loop ends after
		// about five steps.
		while(m_Alpha != 0.5f) {
			m_Alpha += m_AlphaSpeed;
			yield return new WaitForSeconds(0.1F);
			if(m_Alpha >= 0.5f) m_Alpha = 0.5f;
			m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
		}
		yield return null;
	}

	public IEnumerator FadeOut() {
		m_Alpha = 0.5f;
		m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
		while(m_Alpha != 0.0f) {
			m_Alpha -= m_AlphaSpeed;
			yield return new WaitForSeconds(0.1F);
			if(m_Alpha <= 0f) m_Alpha = 0f;
			m_GuiTexture.color = new Color(m_GuiTexture.color.r, m_GuiTexture.color.g, m_GuiTexture.color.b, m_Alpha);
		}
		yield return null;
	}

	public void ResetUpDown() {
		m_ButtonUp = false;
		m_ButtonDown = false;
	}

	public GUITexture GT {
		get {return m_GuiTexture;}
	}

}
