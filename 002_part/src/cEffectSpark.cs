/*
 * Emits a single burst of equally sized particles at start, each with a random velocity that tends
 * upward and a random lifetime, and tilts each particle by its velocity as seen from the main
 * camera.
 */
using UnityEngine;

public class cEffectSpark : MonoBehaviour {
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

            // The rotation comes from the x part of the velocity laid along the main camera's
            // axes. The emitted velocity stays the unrotated one, scaled by m_VelRatio.
            Vector3 camVel = Camera.main.transform.right * vel.x +
                Camera.main.transform.forward * vel.z +
                Camera.main.transform.up * vel.y;
            float rotAngle = camVel.x / 40f * 90f;

            vel *= m_VelRatio;
            m_PE.Emit(Vector3.zero, vel, m_SizeRatio, Random.Range(m_MinEnergy, m_MaxEnergy), Color.white, -rotAngle, 0f);
        }
    }
}
