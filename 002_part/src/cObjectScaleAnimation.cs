/*
 * Cycles the object's local scale through m_Scale, holding each entry for a step count taken from
 * the matching m_Frame entry. It pauses while time scale is zero.
 */
using UnityEngine;

public class cObjectScaleAnimation : MonoBehaviour {
	public Vector3[] m_Scale;
	public int[] m_Frame;
	int m_FrameCnt;
	int m_CurIndex;	
	Transform m_Transform;

	void Awake() {
		m_Transform = transform;
		m_Transform.localScale = m_Scale[m_CurIndex];
	}

	void FixedUpdate () {
        if (0.0f == Time.timeScale)
        {
            return;
        }
		m_FrameCnt++;
		// Each entry is held for m_Frame[i] + 1 steps, so m_Frame 3 switches on the fourth step;
		// m_Frame needs at least as many entries as m_Scale.
		if (m_Frame[m_CurIndex] < m_FrameCnt) {
			m_CurIndex = (m_CurIndex + 1) % m_Scale.Length;
			m_FrameCnt = 0;
			m_Transform.localScale = m_Scale[m_CurIndex];
		}
	}
}
