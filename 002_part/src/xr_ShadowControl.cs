/*
 * Keeps this shadow mesh under the Shpere transform at height y on each unpaused frame and fades
 * its alpha as Shpere rises.
 */
using UnityEngine;

public class xr_ShadowControl : MonoBehaviour {

    public Transform Shpere;

    private Transform m_Transform;

    MeshRenderer tMeshRenderer;
    Color       tColor;

    public float y = 0.1f;

	// Use this for initialization
	void Start () {
        m_Transform = transform;

        m_Transform.position = new Vector3(Shpere.position.x, y, Shpere.position.z);
        tMeshRenderer = GetComponent<MeshRenderer>();
        tColor = tMeshRenderer.material.color;
    }
	
	// Update is called once per frame
	void Update () {

        if (xr_GameData.instance.pause) return;

        m_Transform.position = new Vector3(Shpere.position.x, y, Shpere.position.z);

        // Alpha is 0.5 at height y and falls by 1/30 per unit above it, e.g. 6 units up gives 0.3;
        // RGB stays at the color read in Start.
        tMeshRenderer.material.color = new Color(tColor.r, tColor.g, tColor.b, 0.5f - (Shpere.position.y-y)/30.0f);
	}
}
