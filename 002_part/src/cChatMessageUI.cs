/*
 * Draws a chat speech bubble that bounces in, wobbles, waits and then fades out. FixedUpdate moves
 * m_ProcessStep through the steps 0 to 3, and -1 means hidden. OnGUI draws the bubble while a step
 * is running, and otherwise shows the typing icon if m_Writing is set. A message starts either
 * through SetNewMessage or by setting m_NewMessage, which Update picks up.
 */
using UnityEngine;

public class cChatMessageUI : MonoBehaviour
{
	public Texture2D m_ChatBaseTexture;
	public Texture2D m_ChatWritingTexture;
	public string m_Message;
	
	public Vector2 m_WritingPosition = Vector2.zero;
	
	public Vector2 m_Position;
	public bool m_Writing;
	int m_ProcessStep = -1;	// 0:바운스, 1:흔들흔들, 2:대기, 3:페이드 아웃
	
	public float m_Scale = 1f;
	float m_Alpha = 1f;
	
	float SCALE_SPEED = 0.2f;
	float ALPHA_SPEED = 0.1f;
	
	public bool m_NewMessage;
	
	int m_ProcessCnt = 0;
	
	public void SetWriting(bool writing)
	{
		m_Writing = writing;
	}
	
	public void SetNewMessage(string message)
	{
		m_Message = message;
		m_Writing = false;
		
		// Restarts the animation from the bounce at scale 0 and full opacity.
		m_ProcessStep = 0;
		m_ProcessCnt = 0;
		m_Scale = 0f;
		m_Alpha = 1f;
	}
	
	public void HideMessage()
	{
		m_Writing = false;
		m_ProcessStep = -1;
	}
	
	void Update()
	{
		// Setting this flag restarts the animation just as SetNewMessage does, but it leaves
		// m_Message and m_Writing unchanged.
		if (m_NewMessage)
		{
			m_NewMessage = false;
			m_ProcessStep = 0;
			m_ProcessCnt = 0;
			m_Scale = 0f;
			m_Alpha = 1f;
		}
	}
	
	float[] m_ScaleList = {1.1f, 1.2f, 1.2f, 1.1f,
		1.0f, 0.9f, 0.9f, 1.0f};
	void FixedUpdate()
	{
		switch (m_ProcessStep)
		{
		case 0:	// 바운스
			// The scale grows by 0.2 each fixed step and is clamped to 1 once it passes 1.
			m_Scale += SCALE_SPEED;
			if (m_Scale > 1f)
			{
				m_Scale = 1f;
				++m_ProcessStep;
			}
			break;
		
		case 1:	// 흔들흔들
			// Plays the eight wobble scales, one per fixed step, and then resets the counter for
			// the wait.
			m_Scale = m_ScaleList[m_ProcessCnt];
			++m_ProcessCnt;
			if (m_ProcessCnt >= m_ScaleList.Length)
			{
				m_ProcessCnt = 0;
				++m_ProcessStep;
			}
			break;
		
		case 2:	// 대기
			++m_ProcessCnt;
			// Holds the bubble for 120 fixed steps after the wobble.
			if (m_ProcessCnt == 120)
			{
				m_ProcessCnt = 0;
				++m_ProcessStep;
			}
			break;
		
		case 3:	// 페이드 아웃
			// Alpha drops by 0.1 per step, so the fade takes about ten steps before the bubble is
			// hidden again.
			m_Alpha -= ALPHA_SPEED;
			if (m_Alpha <= 0f)
				m_ProcessStep = -1;
			break;
		}
	}
	
	void OnGUI()
	{
		GUI.depth = -3;
		if (m_ProcessStep >= 0)
		{
			// The origin is set to the bubble's centre, and 57 and 41 are half of 114 by 82, so
			// scaling grows from the middle. A scale of 0 is replaced by 0.01.
			GUI.matrix = Matrix4x4.TRS(new Vector3(m_Position.x + 57, m_Position.y + 41), 
				Quaternion.identity,
				Vector3.one * (m_Scale == 0 ? 0.01f : m_Scale));
			
			GUI.color = new Color(GUI.color.r, GUI.color.g, GUI.color.b, m_Alpha);
			GUI.skin.label.font = cFontManager.instance.Font14;
			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			

			GUI.DrawTexture(new Rect(-57, -41, 114, 82), m_ChatBaseTexture);
			
			// The message text is black but fades with the same alpha as the bubble.
			GUI.color = new Color(0, 0, 0, m_Alpha);
			GUI.Label(new Rect(-52, -41,  100,  60),
				m_Message);
		}
		else
		{
			// 입력 중...
			if (m_Writing)
				GUI.DrawTexture(new Rect(m_Position.x + m_WritingPosition.x, m_Position.y + m_WritingPosition.y, 
					60, 60), m_ChatWritingTexture);
			return;
		}
	}
}
