/*
 * Sets this GUITexture at start to one of two textures, chosen by cGlobalManager's ActualMode
 * flag.
 */
using UnityEngine;

public class cTrainingTextureChange : MonoBehaviour
{
	public Texture2D m_ActualMode;
	public Texture2D m_NonActualMode;

	void Start()
	{
		if (cGlobalManager.instance.ActualMode)
			guiTexture.texture = m_ActualMode;
		else
			guiTexture.texture = m_NonActualMode;
	}
}
