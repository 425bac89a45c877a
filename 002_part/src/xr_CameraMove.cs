/*
 * Each unpaused fixed step moves two transforms toward targets held in xr_GameData. cameraChange
 * eases cameraPos toward the cameraSite entry picked by cameraType. This object's position is
 * eased toward cameraGap, and its local rotation toward cameraRot. Setting cameraInit once
 * detaches this object and puts it at the origin before easing continues. Start snaps cameraPos to
 * site 0.
 */
using UnityEngine;

public class xr_CameraMove : MonoBehaviour
{
    public Transform playerPos;

    public Transform cameraPos;

    public Transform[] cameraSite;

    private Transform m_Transform;

    void Awake()
    {
        m_Transform = transform;
    }

    // Use this for initialization
    void Start()
    {
        cameraPos.position = cameraSite[0].position;
        cameraPos.eulerAngles = cameraSite[0].eulerAngles;
    }

    void FixedUpdate()
    {
        if (xr_GameData.instance.pause)
        {
            return;
        }

        cameraChange(xr_GameData.instance.cameraType);

        // cameraInit is a one-shot request: clearing it here makes the detach and reset happen
        // only on the step it was set.
        if (xr_GameData.instance.cameraInit)
        {
            xr_GameData.instance.cameraInit = false;
            m_Transform.parent = null;
            m_Transform.position = Vector3.zero;
        }

        Vector3 target;
        if (xr_GameData.instance.cameraMove == true)
        {
            target = playerPos.position + xr_GameData.instance.cameraGap;
        }
        else
        {
            // With cameraMove off, cameraGap is used as an absolute world position rather than an
            // offset from the player.
            target = xr_GameData.instance.cameraGap;
        }

        // cameraMoveSpeed is the fraction of the gap closed per step, so the default of 1.0 lands
        // on the target at once; within 0.001 the position snaps so the easing ends.
        if (Mathf.Abs((target - m_Transform.position).magnitude) > 0.001f)
        {
            m_Transform.position = Vector3.Lerp(m_Transform.position, target, xr_GameData.instance.cameraMoveSpeed);
        }
        else
        {
            m_Transform.position = target;
        }

        m_Transform.position = new Vector3(m_Transform.position.x, m_Transform.position.y, m_Transform.position.z);


        Quaternion target2 = Quaternion.Euler(xr_GameData.instance.cameraRot);

        if (Mathf.Abs((xr_GameData.instance.cameraRot - m_Transform.localEulerAngles).magnitude) > 0.001f)
        {
            m_Transform.localRotation = Quaternion.Slerp(m_Transform.localRotation, target2, xr_GameData.instance.cameraRotSpeed);
        }
        else
        {
            m_Transform.localRotation = target2;
        }
    }

    private void cameraChange(int cameraNumber)
    {
        int i = cameraNumber;

        // Sites 0 and 8 are jumped to immediately; every other index is eased, and any index must
        // lie inside cameraSite.
        if (i == 8 || i == 0)
        {
            cameraPos.position = cameraSite[i].position;
            cameraPos.eulerAngles = cameraSite[i].eulerAngles;
            return;
        }

        Vector3 dir = cameraSite[i].position - cameraPos.position;
        float m = dir.magnitude;
        if (m > 0.0001)
        {
            dir.Normalize();
            // Multiplying the unit direction by m restores the full offset, so each step covers
            // cameraSpeed of the remaining distance; at 0.1, a 10 unit gap shrinks to 9, then 8.1.
            cameraPos.position += dir * m * xr_GameData.instance.cameraSpeed;
        }
        else
        {
            cameraPos.position = cameraSite[i].position;
        }

        if (Mathf.Abs((cameraSite[i].localEulerAngles - cameraPos.localEulerAngles).magnitude) > 0.001f)
        {
            cameraPos.localRotation = Quaternion.Slerp(cameraPos.localRotation, cameraSite[i].localRotation, xr_GameData.instance.cameraSpeed);
        }
        else
        {
            cameraPos.localRotation = cameraSite[i].localRotation;
        }
    }
}
