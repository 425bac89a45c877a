/*
 * Flips the renderer material's main texture through m_Texture, holding each texture for
 * m_Frame[i] + 1 physics steps and wrapping back to the first.
 */
using UnityEngine;

public class cSequenceAnimation : MonoBehaviour {
	public Texture2D[] m_Texture;
	public int[] m_Frame;
    public bool m_Shared;
	int m_FrameCnt;
	int m_CurIndex;
	Material m_Material;

	void Awake() {
        if (m_Shared)
        {
            m_Material = renderer.sharedMaterial;
        }
        else
        {
            m_Material = renderer.material;
        }
		m_Material.mainTexture = m_Texture[m_CurIndex];
	}

	void FixedUpdate () {
		m_FrameCnt++;
		if (m_Frame[m_CurIndex] < m_FrameCnt) {
			m_CurIndex = (m_CurIndex + 1) % m_Texture.Length;
			m_FrameCnt = 0;
			m_Material.mainTexture = m_Texture[m_CurIndex];
		}
	}

    /// <summary>
    /// Other renderers use the shared material too, so on destroy it is set back to the first
    /// texture rather than left on the current frame.
    /// </summary>
    void OnDestroy() {
        if (m_Shared) {
            renderer.sharedMaterial.mainTexture = m_Texture[0];
        }
    }
}
