/*
 * Plays one-shot and looping sound effects by spawning copies of a prefab that carries an
 * AudioSource. It plays background music through the AudioSource on its own GameObject. A
 * singleton, found or created on first use and kept across scene loads, is the entry point. Effect
 * calls are skipped when the client's Effect setting is 0, and music only starts when its BGM
 * setting is 1. Most of the named helpers fetch a clip from cResourcesManager and pass it to
 * playSound or playSoundLoop.
 */
using UnityEngine;

public class cSoundManager : MonoBehaviour
{
	private static cSoundManager s_Instance = null;
	public GameObject m_PlaySoundPrefab;
	private AudioSource m_AudioSource;

	/// <summary>
	/// Returns the instance found in the scene if there is one; otherwise it creates a new
	/// GameObject and adds this component to it. Awake runs during AddComponent, so a new instance
	/// is set up before it is returned.
	/// </summary>
	public static cSoundManager instance { 
		get {
			if (null == s_Instance) {
				s_Instance = FindObjectOfType (typeof(cSoundManager)) as cSoundManager;
			}
 
			if (null == s_Instance) {
				GameObject singleton = new GameObject ("cSoundManager");
				s_Instance = singleton.AddComponent (typeof(cSoundManager)) as cSoundManager;
			} 
 
			return s_Instance;
		}
	}
 
	void Awake ()
	{
		CobDebug.Log ("cSoundManager Awake");
		DontDestroyOnLoad (this);
		// Music uses the AudioSource on this same GameObject, while each effect gets its own
		// spawned source, so effects do not interrupt the music.
		m_AudioSource = this.audio;
	}
 
	public void playSound (AudioClip sound)
	{
		if (cClientInfo.instance.Effect == 0)
			return;
		
		GameObject instanceObj = Instantiate (m_PlaySoundPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		AudioSource instanceSource = instanceObj.GetComponent<AudioSource> ();
		instanceSource.clip = sound;
		instanceSource.Play ();
	}
	
	public void playSound (AudioClip sound, float volume)
	{
		if (cClientInfo.instance.Effect == 0)
			return;
		
		GameObject instanceObj = Instantiate (m_PlaySoundPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		AudioSource instanceSource = instanceObj.GetComponent<AudioSource> ();
		instanceSource.clip = sound;
		instanceSource.volume = volume;
		instanceSource.Play ();
	}	
	
	/// <summary>
	/// Returns the spawned source so the caller can stop the loop later. It returns null when
	/// effects are off, so callers must check the result before using it.
	/// </summary>
	public AudioSource playSoundLoop (AudioClip sound)
	{
		if (cClientInfo.instance.Effect == 0)
			return null;
		
		GameObject instanceObj = Instantiate (m_PlaySoundPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		AudioSource instanceSource = instanceObj.GetComponent<AudioSource> ();
		instanceSource.clip = sound;
		instanceSource.loop = true;
		instanceSource.Play ();
		
		return instanceSource;
	}	
	
	public AudioClip getBabyVoiceDamage (int playerIndex)
	{
		int babyWho = cGlobalManager.instance.getBabyWho (playerIndex);
		// Random.Range with ints excludes the upper bound, so this is 0 or 1 and each shock clip
		// is picked about half the time.
		int selectShock = Random.Range (0, 2);
		if (selectShock == 0)
			return cResourcesManager.getBabyDamageShock1 ((babyWho_e)babyWho);
		else
			return cResourcesManager.getBabyDamageShock2 ((babyWho_e)babyWho);
	}
	
	public AudioClip getBabyVoiceFallDead (int playerIndex)
	{
		int babyWho = cGlobalManager.instance.getBabyWho (playerIndex);
		return cResourcesManager.getBabyFallDead ((babyWho_e)babyWho);
	}
	
	public AudioClip getHitSound ()
	{
		return cResourcesManager.getHitSound ();
	}
	
	public void PlayButtonSound ()
	{
		playSound (cResourcesManager.getButtonSound ());
	}
	
	public void PlayBackButtonSound ()
	{
		playSound (cResourcesManager.getBackButtonSound ());
	}
	
	public void PlayShopBuySound ()
	{
		playSound (cResourcesManager.getBuySound ());
	}
	
	public void PlayYesButtonSound ()
	{
		playSound (cResourcesManager.getYesButtonSound ());
	}
	
	public void PlayNoButtonSound ()
	{
		playSound (cResourcesManager.getNoButtonSound ());
	}
	
	public void PlayStartButtonSound ()
	{
		playSound (cResourcesManager.getStartButtonSound ());
	}
	
	public void PlayWindowInSound ()
	{
		playSound (cResourcesManager.getWindowInSound ());
	}
	
	public void playPeopleLoseSoundLoop ()
	{
		playSoundLoop (cResourcesManager.getPeopleLoseSound ());
	}
	
	public void playPeopleWinSoundLoop ()
	{
		playSoundLoop (cResourcesManager.getPeopleWinSound ());
	}
	
	public void playPeopleWinSound ()
	{
		playSound (cResourcesManager.getPeopleWinSound ());
	}
	
	public void playResultSound ()
	{
		playSound (cResourcesManager.getResultSound ());	
	}
	
	public void playBossTalkSound ()
	{
		cResourcesManager.getBossTalkSound ();
	}
	
	public void playLoseVoiceSound ()
	{
		playSound (cResourcesManager.getVoiceYouLose ());
	}
	
	public void playWinVoiceSound ()
	{
		playSound (cResourcesManager.getVoiceYouWin ());
	}
	
	public void playWelcomBabySound ()
	{
		playSound (cResourcesManager.getVoiceWelcomeBaby ());
	}
	
	public void playSubLogoSound ()
	{
		// This is gated by the BGM setting, not by Effect as the other clips here are.
		if (cClientInfo.instance.BGM == 0)
			return;

		GameObject curObj = Instantiate (m_PlaySoundPrefab, Vector3.zero, Quaternion.identity) as GameObject;
		AudioSource curSource = curObj.GetComponent<AudioSource> ();
		curSource.clip = cResourcesManager.getVoiceComeonBaby ();
		curSource.Play ();
		
	}
	
	/// <summary>
	/// With refresh set, the music always restarts, even when the clip is unchanged. Without it, a
	/// call passing the clip already assigned does nothing, so repeated calls don't restart the
	/// track. The clip is stored even while BGM is off, so a later SetBGMOn(true) can start it.
	/// </summary>
	public void playBGM(AudioClip bgmSource, bool refresh) {
		if(refresh == true) {
			m_AudioSource.Stop ();
			m_AudioSource.clip = bgmSource;
			if (cClientInfo.instance.BGM == 1)
				m_AudioSource.Play ();
		}
		else {
			if(m_AudioSource.clip != bgmSource) {
				m_AudioSource.clip = bgmSource;
				if (cClientInfo.instance.BGM == 1)
					m_AudioSource.Play ();
			}	
		}
	}
	
	public void SetBGMOn(bool on){
		// Turning music on only plays it when the BGM setting is 1; turning it off pauses it
		// rather than stopping it.
		if (on) {
			if (cClientInfo.instance.BGM == 1)
				m_AudioSource.Play ();
		}
		else
			m_AudioSource.Pause ();
	}
}
