/*
 * Scrolls this renderer's own material texture offset every frame in UV units per second;
 * m_VerticalSpeed drives the x offset and m_HorizonticalSpeed drives the y offset.
 */
using UnityEngine;

public class cUVScrollAnimation : MonoBehaviour {
	public float m_VerticalSpeed;
	public float m_HorizonticalSpeed;
	Material m_Material;

	void Awake() {
		m_Material = renderer.material;
	}

	void Update() {
		m_Material.mainTextureOffset += new Vector2(m_VerticalSpeed * Time.deltaTime, m_HorizonticalSpeed * Time.deltaTime);
	}
}
