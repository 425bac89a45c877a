// Part of the stand-in for the Unity engine: audio (clips without content; sources keep play state, nothing is heard).
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		public float length { get { return 1f; } }
	}

	public sealed class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		bool m_Playing;
		float m_Time;

		public bool isPlaying { get { return m_Playing; } }
		public void Play() { m_Playing = clip != null; m_Time = 0; }
		public void Stop() { m_Playing = false; m_Time = 0; }
		public void Pause() { m_Playing = false; }

		internal void Advance(float dt)
		{
			if (!m_Playing) return;
			m_Time += dt * System.Math.Abs(pitch);
			if (!loop && (clip == null || m_Time >= clip.length)) m_Playing = false;
		}
	}

	public sealed class AudioListener : Behaviour
	{
		public static float volume = 1f;
	}
}
