/*
 * Each unpaused frame, turns the object toward the main camera's position flattened to the
 * object's own height, then adds fixed offsets to its local X and Y angles.
 */
using UnityEngine;

public class xr_BillboardCloud : MonoBehaviour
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

        // Copying the object's own height keeps LookAt from tilting up or down.
        _Look_Vector.y = m_Transform.position.y;

        m_Transform.LookAt(_Look_Vector);

        m_Transform.localEulerAngles = new Vector3(m_Transform.localEulerAngles.x + 270.0f, m_Transform.localEulerAngles.y + 180.0f, m_Transform.localEulerAngles.z);
    }
}
