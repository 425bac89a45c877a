using UnityEngine;

/// <summary>
/// A button drawn from OnGUI, made with new by a window or a screen. The rect is in GUI
/// coordinates (origin top left, as GUI.DrawTexture takes them). process is given the
/// cInputManager.InputState of an area around the button, whose Position is a screen position
/// (origin bottom left), and tests it against its own rect; the flags mean what cInputButton's do:
/// ButtonDown when a press begins on the button, ButtonUp when a press that began on it ends on
/// it. Both stay set until ResetUpDown, and a touch that leaves the button clears them.
/// </summary>
public class cCobButton
{
	Rect		m_Rect;
	Texture2D	m_UpTexture;
	Texture2D	m_DownTexture;
	Texture2D	m_IconTexture;
	string		m_Label;
	bool		m_Animation;

	bool		m_State;
	bool		m_Pressed;
	bool		m_Mask;
	Texture2D	m_MaskTexture;

	float		m_CurScale	= 1.0f;
	bool		m_Inc		= false;

	public bool		ButtonUp;
	public bool		ButtonDown;
	public bool		ForceDown;
	public bool		ForceAnimation;
	public bool		Show		= true;
	public Color	Color		= Color.white;

	// The pulse a held button makes, as cButtonAnimation does for GUITexture buttons.
	public float	MinSize		= 0.9f;
	public float	MaxSize		= 1.1f;
	public float	IncRatio	= 1.03f;
	public float	DecRatio	= 0.97f;

	/// <summary>
	/// animation: the button pulses in size while it is held (ForceAnimation makes any button
	/// pulse).
	/// </summary>
	public cCobButton(Rect rect, Texture2D up, Texture2D down, string label, bool animation)
	{
		m_Rect			= rect;
		m_UpTexture		= up;
		m_DownTexture	= down;
		m_Label			= label;
		m_Animation		= animation;
	}

	public cCobButton(Rect rect, Texture2D up, Texture2D down, Texture2D icon, bool animation)
		: this(rect, up, down, string.Empty, animation)
	{
		m_IconTexture = icon;
	}

	public cCobButton(Rect rect, Texture2D up, Texture2D down, Texture2D icon)
		: this(rect, up, down, icon, false)
	{
	}

	public cCobButton(Rect rect, Texture2D up, Texture2D down, string label)
		: this(rect, up, down, label, false)
	{
	}

	/// <summary>
	/// pos is a screen position (origin bottom left); state, down and up are the touch's phase
	/// flags as cInputManager reports them.
	/// </summary>
	public void process(Vector2 pos, bool state, bool down, bool up)
	{
		m_State = false;

		// Screen y runs up from the bottom, GUI y down from the top.
		float guiY = Screen.height - pos.y;
		bool hit = Show && (state || down || up)
			&& pos.x >= m_Rect.x && pos.x < m_Rect.x + m_Rect.width
			&& guiY >= m_Rect.y && guiY < m_Rect.y + m_Rect.height;

		if(hit)
		{
			if(down)
			{
				ButtonDown	= true;
				m_Pressed	= true;
			}
			if(up && m_Pressed)
			{
				ButtonUp	= true;
				m_Pressed	= false;
			}
			if(state)
			{
				m_State = true;
			}
		}
		else
		{
			m_Pressed = false;
			ResetUpDown();
		}
	}

	/// <summary>
	/// The size pulse; called once a fixed step.
	/// </summary>
	public void fixedProcess()
	{
		if(!(m_Animation && m_State) && !ForceAnimation)
		{
			m_CurScale	= 1.0f;
			m_Inc		= false;
			return;
		}
		if(m_Inc)
		{
			m_CurScale *= IncRatio;
			if(m_CurScale > MaxSize) m_Inc = false;
		}
		else
		{
			m_CurScale *= DecRatio;
			if(m_CurScale < MinSize) m_Inc = true;
		}
	}

	public void Draw()
	{
		if(!Show)
		{
			return;
		}

		// Scaled about the centre by the pulse.
		float width		= m_Rect.width * m_CurScale;
		float height	= m_Rect.height * m_CurScale;
		Rect r = new Rect(m_Rect.x - (width - m_Rect.width) * 0.5f, m_Rect.y - (height - m_Rect.height) * 0.5f, width, height);

		Color prevColor = GUI.color;
		GUI.color = Color;

		Texture2D texture = (ButtonDown || m_State || ForceDown) ? m_DownTexture : m_UpTexture;
		if(texture != null)
		{
			GUI.DrawTexture(r, texture);
		}
		if(m_IconTexture != null)
		{
			GUI.DrawTexture(r, m_IconTexture);
		}
		if(m_Mask && m_MaskTexture != null)
		{
			GUI.DrawTexture(r, m_MaskTexture);
		}
		if(!string.IsNullOrEmpty(m_Label))
		{
			TextAnchor prevAlignment = GUI.skin.label.alignment;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			GUI.Label(r, m_Label);
			GUI.skin.label.alignment = prevAlignment;
		}

		GUI.color = prevColor;
	}

	/// <summary>
	/// Moves the rect's top-left corner (GUI coordinates); the size stays.
	/// </summary>
	public void SetPosition(Vector2 pos)
	{
		m_Rect = new Rect(pos.x, pos.y, m_Rect.width, m_Rect.height);
	}

	/// <summary>
	/// A mask texture drawn over the button, e.g. for a locked or not-owned entry. It only changes
	/// the look; the button still takes input.
	/// </summary>
	public void SetMask(bool mask, Texture2D maskTexture)
	{
		m_Mask			= mask;
		m_MaskTexture	= maskTexture;
	}

	public void ResetUpDown()
	{
		ButtonUp	= false;
		ButtonDown	= false;
	}
}
