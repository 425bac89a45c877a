/*
 * Emits a one-off burst of m_MaxCreateNum particles at start. Each particle gets a random velocity
 * that tends upward, a random size and a random lifetime between the energy bounds.
 */
using UnityEngine;

public class cEffectBombParticle : MonoBehaviour {
    private ParticleEmitter m_PE;
    public int m_MaxCreateNum;
    public float m_VelRatio;
    public float m_SizeRatio;
    public float m_MinEnergy;
    public float m_MaxEnergy;
    public float m_Gravity;
    public float m_Friction;
    private Particle[] m_Particles;

	void Start () {
        m_PE = GetComponent<ParticleEmitter>();
        CreateParticle();
	}

	void Update () {
	}

    private void CreateParticle() {
        for (int i = 0; i < m_MaxCreateNum; ++i) {
            Vector3 vel = new Vector3();
            vel.x = Random.Range(-40f, 40f);
            vel.y = Random.Range(20f, 50f);
            vel.z = Random.Range(-40f, 40f);
            // Sideways speed sets the rotation: x from -40 to 40 maps to -90 to 90 degrees and is
            // applied negated, so x of 20 gives a rotation of -45.
            float rotAngle = vel.x / 40f * 90f;
            vel *= m_VelRatio;
            float randSize = Random.Range(-1f, 1f);
            m_PE.Emit(Vector3.zero, vel, randSize * m_SizeRatio, Random.Range(m_MinEnergy, m_MaxEnergy), Color.white, -rotAngle, 0f);
        }
    }
}
