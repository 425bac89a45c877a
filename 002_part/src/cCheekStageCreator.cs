/*
 * Sets up the stage scene on Awake. In Olympic mode it first replaces StageID with a random entry
 * of the client's map list. StageID then picks the stage prefab, skybox texture, light intensity,
 * ambient colour and camera near plane, so each array needs an entry at every StageID used.
 */
using UnityEngine;

public class cCheekStageCreator : MonoBehaviour {
    public GameObject[] m_StagePrefab;
    public GameObject m_Skybox;
    public Texture2D[] m_SkyboxTexture;
    public GameObject m_Light;
    public float[] m_LightIntensity;
    public Color[] m_LightAmbient;
    public float[] m_CameraNear;
    public GameObject m_SnowEffect;

    void Awake() {
        //OLYMPIC MODE : SELECT RANDOM MAP FROM OLYMPIC LIST
        if (PlayerPrefs.GetInt("OlympicMode", 0) == 1) {
            // Integer Random.Range excludes the upper bound, so _idx falls in 0..Count-1; MapList
            // must not be empty.
            int _idx = Random.Range(0, cClientInfo.instance.MapList.Count);
            cGlobalManager.instance.StageID = cClientInfo.instance.MapList[_idx];
        }

        if ( cGlobalManager.instance.STAGE_ENABLE ) {
            Instantiate( m_StagePrefab[cGlobalManager.instance.StageID], Vector3.zero, Quaternion.identity );
        }

        m_Skybox.renderer.material.mainTexture = m_SkyboxTexture[cGlobalManager.instance.StageID];
        m_Light.light.intensity = m_LightIntensity[cGlobalManager.instance.StageID];
        RenderSettings.ambientLight = m_LightAmbient[cGlobalManager.instance.StageID];
        Camera.mainCamera.near = m_CameraNear[cGlobalManager.instance.StageID];

        if ( cGlobalManager.instance.StageID == 3 || cGlobalManager.instance.StageID == 4 ) {
            // Gives 0 or 1, so snow appears half the time.
            if ( Random.Range( 0, 2 ) == 0 ) {
                Instantiate( m_SnowEffect, new Vector3( 0f, 1f, 0f ), Quaternion.identity );
            }
        }
    }
}
