/*
 * Sets up the stage chosen by cGlobalManager.instance.StageID: spawns its prefab and picks skybox
 * texture, light intensity and ambient color from arrays indexed by the same ID, so each array
 * needs an entry per stage.
 */
using UnityEngine;

public class cPunchStageCreator : MonoBehaviour
{
	public GameObject[] m_StagePrefab;
	
	public GameObject m_Skybox;
	public Texture2D[] m_SkyboxTexture;
	
	public GameObject m_Light;
	public float[] m_LightIntensity;
	public Color[] m_LightAmbient;
	
	public GameObject m_SnowEffect;
	
	
	void Awake()
	{
		// 스테이지 바닥
		Transform stage = ((GameObject)Instantiate( m_StagePrefab[cGlobalManager.instance.StageID], Vector3.zero, Quaternion.identity )).transform;
		
		
		// Moved to a fixed spot after spawning at the origin.
		stage.position = new Vector3( 1.0f, 0.0f, -0.8f );
		
		
		// 스카이 박스
		m_Skybox.renderer.material.mainTexture = m_SkyboxTexture[cGlobalManager.instance.StageID];
		
		// 빛
		m_Light.light.intensity = m_LightIntensity[cGlobalManager.instance.StageID];
		RenderSettings.ambientLight = m_LightAmbient[cGlobalManager.instance.StageID];
		
	}
}
