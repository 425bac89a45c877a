/*
 * Uses the same yaw-only facing toward the main camera as the cloud billboard, but finishes with a
 * relative -90 degree turn about local X instead of rewriting the Euler angles.
 */
using UnityEngine;

public class xr_BillboardSun : MonoBehaviour
{
    private Transform m_Transform;
    private Transform m_CameraTransform;

    void Awake()
    {
        m_Transform = transform;

        m_CameraTransform = Camera.main.transform;
    }

    void Update()
    {
        if (xr_GameData.instance.pause)
        {
            return;
        }

        Vector3 _Look_Vector = m_CameraTransform.position;

        _Look_Vector.y = m_Transform.position.y;

        m_Transform.LookAt(_Look_Vector);

        m_Transform.Rotate(-90.0f, 0.0f, 0.0f);
    }
}
