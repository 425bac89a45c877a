/*
 * Each frame, unless paused, sets this object's local position to one hundredth of the player's
 * stored position. In networked multiplayer, on the result or end screen, active user index 1
 * follows the npc position instead.
 */
using UnityEngine;

public class xr_bCameraTarget : MonoBehaviour {
    private Transform   m_Transform;
    private Vector3     cameraTarget = Vector3.zero;

    void Awake()
    {
        m_Transform = transform;
    }

    void Start () 
    {
	}

    void Update () 
    {
		if (xr_GameData.instance.pause) {
			return;
		}
		
		// For example, a stored position of (0, -8.5, 120) gives a local position of (0, -0.085,
		// 1.2).
		cameraTarget = xr_GameData.instance.player.position*0.01f;

        if (cGlobalManager.instance.MultiPlay && !cNetworkClient.instance.m_NetworkIsDummy)
        {
            if ((xr_GameData.instance.mainState == MAINSTATE.sMAIN_RESULT) || (xr_GameData.instance.mainState == MAINSTATE.sMAIN_END))
            {
                if (cGlobalManager.instance.ActiveUserIndex == 0)
                    cameraTarget = xr_GameData.instance.player.position * 0.01f;
                else if (cGlobalManager.instance.ActiveUserIndex == 1)
                    cameraTarget = xr_GameData.instance.npc.position * 0.01f;
            }
        }

        m_Transform.localPosition = cameraTarget;
	}
}
