/*
 * Renders this camera into a 512x512 render texture. It shows the result either by drawing it in
 * OnGUI at m_CharPosition or by assigning it to a GUITexture, as m_Type selects.
 */
using UnityEngine;

public class cRenderCharacter : MonoBehaviour
{
	public enum renderType_e
	{
		graphics,
		gui,
		guiTexture,
	}
	
	private Camera m_Camera;
	private RenderTexture m_RenderTexture;

	private Vector2 m_TextureSize = new Vector2(512f, 512f);
	public Vector2 m_CharPosition = new Vector2(50f, 0f);
	
	public GUITexture m_GUITexture;

	public renderType_e m_Type;
	void Start ()
	{
		m_Camera = GetComponent<Camera>();
		m_RenderTexture = new RenderTexture((int)m_TextureSize.x, (int)m_TextureSize.y, 24, RenderTextureFormat.ARGB32);
		if (m_RenderTexture.Create())
		{
			m_Camera.targetTexture = m_RenderTexture;
			m_Camera.fov = 40f;
		}

		if (m_Type == renderType_e.guiTexture)
			m_GUITexture.texture = m_RenderTexture;
	}

	void OnGUI()
	{
		if (Event.current.type != EventType.Repaint)
			return;
		
		// The gui value has no branch in either method, so with it this component shows nothing
		// itself.
		if (m_Type == renderType_e.graphics)
		{
			Graphics.DrawTexture(new Rect(m_CharPosition.x, m_CharPosition.y,  m_TextureSize.x, m_TextureSize.y), m_RenderTexture);
		}
		m_Camera.fov = 45f;
	}
}
