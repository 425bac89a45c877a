// Part of the stand-in for the Unity engine: legacy Animation with named states that advance each frame (no clips, no skinning).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public sealed class AnimationClip : Object
	{
		internal float m_Length = 1f;
		public float length { get { return m_Length; } }
	}

	public sealed class AnimationState
	{
		internal string m_Name;
		internal bool m_Enabled;
		internal AnimationClip m_Clip = new AnimationClip();
		public float speed = 1f;
		public WrapMode wrapMode;
		public float time;
		public float length { get { return m_Clip.m_Length; } }

		internal bool Looping { get { return wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong; } }
		internal bool Ended { get { return !Looping && (speed >= 0 ? time >= length : time <= 0); } }

		internal AnimationState Copy()
		{
			return (AnimationState)MemberwiseClone();
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();
		public AnimationClip clip;

		/// <summary>
		/// An unknown name creates a new state with a one-second clip in this stub, where Unity
		/// gives null for a name that has no state.
		/// </summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!m_States.TryGetValue(name, out s))
				{
					s = new AnimationState();
					s.m_Name = name;
					s.m_Clip.name = name;
					m_States[name] = s;
				}
				return s;
			}
		}

		/// <summary>
		/// This stub always returns true and stops the other states at once. Unity returns false
		/// when no clip has that name. CrossFade also switches here with no blend over fadeLength.
		/// </summary>
		public bool Play(string animation)
		{
			AnimationState s = this[animation];
			foreach (AnimationState o in m_States.Values) if (o != s && o.m_Enabled) { o.m_Enabled = false; o.time = 0; }
			if (s.Ended) s.time = s.speed >= 0 ? 0 : s.length;
			s.m_Enabled = true;
			return true;
		}
		public void CrossFade(string animation, float fadeLength) { Play(animation); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation); }
		public bool IsPlaying(string name)
		{
			AnimationState s;
			return m_States.TryGetValue(name, out s) && s.m_Enabled && !s.Ended;
		}
		public void Rewind(string name) { this[name].time = 0; }
		public AnimationClip GetClip(string name) { return this[name].m_Clip; }
		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }

		internal void Advance(float dt)
		{
			foreach (AnimationState s in m_States.Values)
			{
				if (!s.m_Enabled) continue;
				s.time += dt * s.speed;
				if (s.Ended && (s.wrapMode == WrapMode.Once || s.wrapMode == WrapMode.Default)) { s.m_Enabled = false; s.time = 0; }
			}
		}

		internal override void OnCloned()
		{
			Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
			foreach (KeyValuePair<string, AnimationState> kv in m_States) states[kv.Key] = kv.Value.Copy();
			m_States = states;
		}
	}
}
