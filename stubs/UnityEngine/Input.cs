// Part of the stand-in for the Unity engine: Input (touches, mouse, keys fed by Engine.Tap/Hold/Drag/Key, device tilt set by Engine.Tilt), TouchScreenKeyboard.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Plays back queued taps, holds, drags and key presses one at a time, one frame per step. The
	/// current gesture is shown as a single touch and as mouse button 0.
	/// </summary>
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;
		/// <summary>
		/// fingerId is always 0 and deltaPosition always zero, even during a drag, unlike Unity's
		/// per-finger ids and real movement.
		/// </summary>
		public int fingerId { get { return 0; } }
		public Vector2 position { get { return m_Position; } }
		public Vector2 deltaPosition { get { return Vector2.zero; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public enum DeviceOrientation { Unknown = 0, Portrait = 1, PortraitUpsideDown = 2, LandscapeLeft = 3, LandscapeRight = 4, FaceUp = 5, FaceDown = 6 }

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Menu = 319
	}

	public static class Input
	{
		class Gesture { public Vector2 pos; public int last; public int step; public Vector2[] path; }

		static Queue<Gesture> s_Gestures = new Queue<Gesture>();
		static Gesture s_Current;
		static Queue<KeyCode> s_Keys = new Queue<KeyCode>();
		static KeyCode s_Key; static int s_KeyStep = -1;
		static Touch[] s_Touches = new Touch[0];
		static Vector3 s_MousePos;
		static bool s_Down, s_Up, s_Held;
		static KeyCode s_KeyDown, s_KeyUp;
		internal static Vector3 s_Acceleration = new Vector3(0, 0, -1);	// flat, screen up

		internal static void Enqueue(float x, float y, int frames) { s_Gestures.Enqueue(new Gesture { pos = new Vector2(x, y), last = frames }); }
		// a finger that moves along the points, at an even speed, from the press to the release
		internal static void EnqueuePath(Vector2[] path, int frames) { s_Gestures.Enqueue(new Gesture { pos = path[0], last = frames, path = path }); }

		static Vector2 PathAt(Vector2[] path, float f)
		{
			float at = Mathf.Clamp01(f) * (path.Length - 1);
			int i = System.Math.Min((int)at, path.Length - 2);
			return Vector2.Lerp(path[i], path[i + 1], at - i);
		}
		internal static void EnqueueKey(KeyCode k) { s_Keys.Enqueue(k); }

		internal static void Reset()
		{
			s_Gestures.Clear(); s_Current = null; s_Keys.Clear(); s_KeyStep = -1;
			s_Touches = new Touch[0]; s_MousePos = Vector3.zero; s_Down = s_Up = s_Held = false;
			s_KeyDown = s_KeyUp = KeyCode.None;
			s_Acceleration = new Vector3(0, 0, -1);
			TouchScreenKeyboard.Reset();
		}

		// called at the start of each frame
		internal static void BeginFrame()
		{
			s_Down = s_Up = s_Held = false;
			s_Touches = new Touch[0];
			if (s_Current == null && s_Gestures.Count > 0) s_Current = s_Gestures.Dequeue();
			if (s_Current != null)
			{
				Gesture g = s_Current;
				Touch t = new Touch();
				Vector2 before = g.pos;
				if (g.path != null && g.path.Length > 1) g.pos = PathAt(g.path, (float)g.step / g.last);
				t.m_Position = g.pos;
				t.m_Phase = g.step == 0 ? TouchPhase.Began : (g.step >= g.last ? TouchPhase.Ended : (g.pos != before ? TouchPhase.Moved : TouchPhase.Stationary));
				s_Touches = new Touch[] { t };
				s_MousePos = g.pos;
				s_Down = g.step == 0;
				s_Up = g.step >= g.last;
				s_Held = !s_Up;
				g.step++;
				if (g.step > g.last) s_Current = null;
			}
			s_KeyDown = s_KeyUp = KeyCode.None;
			if (s_KeyStep < 0 && s_Keys.Count > 0) { s_Key = s_Keys.Dequeue(); s_KeyStep = 0; }
			if (s_KeyStep == 0) { s_KeyDown = s_Key; s_KeyStep = 1; }
			else if (s_KeyStep == 1) { s_KeyUp = s_Key; s_KeyStep = -1; }
		}

		// the touch that ended this frame, if any (for GUI.Button)
		internal static bool ReleasedAt(out Vector2 p)
		{
			p = s_MousePos;
			return s_Up;
		}

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static Vector3 mousePosition { get { return s_MousePos; } }
		public static bool GetMouseButton(int button) { return button == 0 && s_Held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_Down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_Up; }
		/// <summary>
		/// GetKey is true only on the press frame, the same as GetKeyDown, while Unity's GetKey
		/// stays true while the key is held.
		/// </summary>
		public static bool GetKey(KeyCode key) { return key != KeyCode.None && s_KeyDown == key; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && s_KeyDown == key; }
		public static bool GetKeyUp(KeyCode key) { return key != KeyCode.None && s_KeyUp == key; }
		public static Vector3 acceleration { get { return s_Acceleration; } }
		/// <summary>
		/// The orientation is fixed at LandscapeLeft, whatever tilt Engine.Tilt set.
		/// </summary>
		public static DeviceOrientation deviceOrientation { get { return DeviceOrientation.LandscapeLeft; } }
	}

	public enum TouchScreenKeyboardType { Default = 0, ASCIICapable = 1, NumbersAndPunctuation = 2, URL = 3, NumberPad = 4, PhonePad = 5, NamePhonePad = 6, EmailAddress = 7 }

	public class TouchScreenKeyboard
	{
		public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
		static TouchScreenKeyboard s_Open;
		static string s_Pending;

		string m_Text;
		bool m_Done, m_Active;
		public string text { get { return m_Text; } set { m_Text = value; } }
		public bool done { get { return m_Done; } }
		public bool active { get { return m_Active; } set { m_Active = value; } }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection)
		{
			TouchScreenKeyboard k = new TouchScreenKeyboard();
			k.m_Text = text ?? "";
			k.m_Active = true;
			s_Open = k;
			if (s_Pending != null) { Feed(s_Pending); s_Pending = null; }
			return k;
		}
		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert)
		{
			return Open(text, keyboardType, autocorrection);
		}

		internal static void Feed(string text)
		{
			if (s_Open == null || s_Open.m_Done) { s_Pending = text; return; }
			s_Open.m_Text = text;
			s_Open.m_Done = true;
			s_Open.m_Active = false;
		}

		internal static void Reset() { s_Open = null; s_Pending = null; }
	}
}
