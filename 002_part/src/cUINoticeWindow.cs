/*
 * Scrollable notice dialog: OnGUI lays out a subject and a content string inside a scroll view
 * within the window, and Update moves the view vertically from touch or mouse drags, with inertia
 * after release. Update and OnGUI share m_ScrollPosition and m_ScrollBarAlpha, which fades the
 * scroll view while it is idle. Text sizes are measured once on the first OnGUI, while positions
 * follow m_Rect every frame so the text moves with the window as it opens and closes.
 */
using UnityEngine;

public class cUINoticeWindow : cUIOKWindow
{
	public string	m_SubjectString;
	public string	m_ContentString;

	public Font		m_SubjectFont;
	public GUISkin	m_GuiSkin;

	/// <summary>
	/// -1 until a press inside the window records which finger drives the scroll.
	/// </summary>
	int				m_ScrollFingerId = -1;
	Vector2			m_ScrollPosition;
	bool			m_SetNoticeRect;
	Rect			m_SubjectRect;
	Rect			m_ContentRect;

	Vector2			m_MousePrevPos;
	bool			m_ScrollView;
	float			m_ScrollBarAlpha;

	Vector2			m_ScrollSpeed;

	public override void Start()
	{
		base.Start();
	}

	public override void Update()
	{
		base.Update();

		// Window rectangle with y flipped against Screen.height, matching the bottom-up screen
		// coordinates of Input.mousePosition.
		Rect	r = new Rect(m_Rect.x - m_Rect.width * 0.5f, (Screen.height - (m_Rect.y + m_Rect.height * 0.5f)), m_Rect.width, m_Rect.height);
		cInputManager.InputState	state = cInputManager.instance.GetInputState(r);
		cInputManager.InputState	scrollState = cInputManager.instance.GetInputState(m_ScrollFingerId);

		if(state.Down)
		{
			m_MousePrevPos = Input.mousePosition;
			m_ScrollView = true;
			m_ScrollBarAlpha = 1.0f;
			m_ScrollFingerId = state.FingerId;
		}
		else if(m_ScrollView && scrollState.State)
		{
			Vector2 gap = m_MousePrevPos - scrollState.Position;
			// y is negated between screen space, which grows upward, and GUI space, which grows
			// downward; dragging up 5 pixels adds 5 to the scroll position.
			m_ScrollSpeed = new Vector2(gap.x, -gap.y);
			m_MousePrevPos = scrollState.Position;

			m_ScrollPosition.y += m_ScrollSpeed.y;
		}
		else
		{
			// scroll_friction
			m_ScrollPosition.y += m_ScrollSpeed.y;
			
			if(0 < m_ScrollSpeed.y)
			{
				// After release the last drag speed keeps scrolling and decays to 80% each Update,
				// for example 10, 8, 6.4, snapping to 0 below 0.01 in magnitude; only once it is
				// exactly 0 does the view count as idle.
				m_ScrollSpeed.y = Mathf.Lerp(m_ScrollSpeed.y, 0, 0.2f);
				if(m_ScrollSpeed.y < 0.01f)
				{
					m_ScrollSpeed.y = 0;
				}
			}
			else if(0 > m_ScrollSpeed.y)
			{
				m_ScrollSpeed.y = Mathf.Lerp(m_ScrollSpeed.y, 0, 0.2f);
				if(m_ScrollSpeed.y > -0.01f)
				{
					m_ScrollSpeed.y = 0;
				}
			}
			else
			{
				m_ScrollView = false;
			}
		}

		if(false == m_ScrollView)
		{
			// While idle the fade drops by 0.05 per Update, reaching 0 after 20 Updates from full.
			m_ScrollBarAlpha -= 0.05f;
			if(0 > m_ScrollBarAlpha)
			{
				m_ScrollBarAlpha = 0;
			}
		}
	}

	public override void OnGUI()
	{
		base.OnGUI();

		GUI.skin = m_GuiSkin;

		// Measured once on the first OnGUI; later frames reuse these widths and heights and only
		// move the rectangles.
		if(false == m_SetNoticeRect)
		{
			GUI.skin.label.font = m_SubjectFont;
			Vector2 size = GUI.skin.label.CalcSize( new GUIContent(m_SubjectString) );
			m_SubjectRect = new Rect( m_Rect.x - m_Rect.width * 0.5f + 5, m_Rect.y - m_Rect.height * 0.5f, m_Rect.width - 10, size.y );

			GUI.skin.label.font = m_CommonFont;
			size = GUI.skin.label.CalcSize( new GUIContent(m_ContentString) );
			m_ContentRect = new Rect( m_Rect.x - m_Rect.width * 0.5f + 10, m_Rect.y - m_Rect.height * 0.5f + m_SubjectRect.height, m_Rect.width - 20, size.y + 15 );

			m_SetNoticeRect = true;
		}

		m_SubjectRect = new Rect(	m_Rect.x - m_Rect.width * 0.5f + 5,
									m_Rect.y - m_Rect.height * 0.5f,
									m_SubjectRect.width,
									m_SubjectRect.height );

		m_ContentRect = new Rect(	m_Rect.x - m_Rect.width * 0.5f + 10,
									m_Rect.y - m_Rect.height * 0.5f + m_SubjectRect.height - 10,
									m_ContentRect.width,
									m_ContentRect.height );

		// scroll view
		GUI.color = new Color(1f, 1f, 1f, m_ScrollBarAlpha);
		// The viewport leaves 16 pixels at the bottom and the content height is subject plus
		// content; the returned position is stored so Update keeps scrolling from what the view
		// accepted.
		m_ScrollPosition = GUI.BeginScrollView(	new Rect(m_Rect.x - m_Rect.width * 0.5f + 5, m_Rect.y - m_Rect.height * 0.5f + 2, m_Rect.width - 10, m_Rect.height - 4 - 16),
												m_ScrollPosition,
												new Rect(m_Rect.x - m_Rect.width * 0.5f + 5, m_Rect.y - m_Rect.height * 0.5f + 2, m_Rect.width - 17 - 10, m_SubjectRect.height + m_ContentRect.height) );

		// Alpha returns to 1 so the labels below draw opaque whatever the fade.
		GUI.color = new Color(1f, 1f, 1f, 1f);

		// text
		GUI.skin.label.normal.textColor = Color.black;

		// subject
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.skin.label.font = m_SubjectFont;
		GUI.Label(m_SubjectRect, m_SubjectString);

		// content
		GUI.skin.label.font = m_CommonFont;
		GUI.skin.label.alignment = TextAnchor.UpperLeft;
		GUI.Label(m_ContentRect, " " + m_ContentString);

		GUI.EndScrollView();

		// The OK button is drawn again after the scroll view so it lies above the text.
		m_OkBtn.Draw();
	}
}
