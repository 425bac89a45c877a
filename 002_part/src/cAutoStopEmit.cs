/*
 * Turns off a particle emitter's emission once a set number of fixed-update steps have passed.
 */
using UnityEngine;

public class cAutoStopEmit : MonoBehaviour {
	private ParticleEmitter m_PE;
	private int m_FrameCnt = 0;
	public int m_LimitFrame = 0;
	// Use this for initialization
	void Start () {
		m_PE = GetComponent<ParticleEmitter>();
	}
	
	void FixedUpdate () {
		m_FrameCnt++;
		if(m_LimitFrame == m_FrameCnt) {
			m_PE.emit = false;
		}
	}
}
