using UnityEngine;

public class cMakeSound : MonoBehaviour {

	public AudioClip m_Sound;

	// Use this for initialization
	void Start () {
		// Plays once when the object first becomes active, not on each re-enable.
		cSoundManager.instance.playSound(m_Sound);
	}
}
