/*
 * Bobs the object along local Y around its starting local position on a sine wave, advancing speed
 * degrees per unpaused fixed step.
 */
using UnityEngine;

public class xr_Floating : MonoBehaviour
{
    public float start;

    float frameCnt = 0.0f;

    public float speed = 1.0f;

    public float degree = 1.0f;

    Vector3 initialPos = Vector3.zero;

    void Start()
    {
        initialPos = transform.localPosition;
    }

    void FixedUpdate()
    {
        if (xr_GameData.instance.pause)
        {
            return;
        }
        frameCnt += speed;
        if (frameCnt > 360.0f)
        {
            frameCnt -= 360.0f;
        }
        // start shifts the phase by start*180 degrees and degree is the peak height, so start = 1
        // runs half a cycle ahead of start = 0.
        transform.localPosition = new Vector3(0, Mathf.Sin((frameCnt + start * 360 / 2) * Mathf.Deg2Rad) * degree, 0) + initialPos;
    }
}
