/*
 * Every frame, sets the default animation clip's playback speed to m_Speed.
 */
using UnityEngine;

public class cAnimationSpeedControl : MonoBehaviour {		
    public float m_Speed = 1.0f;
    void Update () {         
        animation [animation.clip.name].speed = m_Speed;
    }
}
