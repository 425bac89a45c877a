// Part of the stand-in for the Unity engine: the frame loop the Host drives (Engine), Time, coroutines and Invoke timers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	/// <summary>
	/// Drives the whole stub. Each Step is one frame of 0.02 s game time: it reads queued input,
	/// sends Start to new behaviours, and runs FixedUpdate as often as the time scale has built up.
	/// It then runs Update, coroutines, Invoke timers, animation and audio, and LateUpdate, handles
	/// queued destroys and a recorded OnGUI pass, and last handles quit and pending scene loads.
	/// Messages are found by reflection and cached by type, name and argument count. Each coroutine
	/// is a stack of nested enumerators that waits on the one value it last yielded.
	/// </summary>
	public static class Engine
	{
		public static Func<string, bool> SceneBuilder;
		public static string PersistentDataPath;
		public static string AssetsPath;
		public static Action<string> Log = Console.WriteLine;
		public static event Action<string> SceneLoaded;
		public static bool QuitRequested;
		public static float Now { get { return Time.time; } }
		public static int FrameCount { get { return s_FrameCount; } }

		internal static List<GameObject> s_Objects = new List<GameObject>();
		internal static int s_FrameCount;
		static int s_FixedCount;
		static float s_FixedAccum;
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<InvokeTimer> s_Invokes = new List<InvokeTimer>();
		static List<KeyValuePair<Object, double>> s_DestroyQueue = new List<KeyValuePair<Object, double>>();
		static string s_PendingLevel;
		static AsyncOperation s_PendingOp;
		static bool s_QuitSent;
		static Dictionary<string, int> s_LevelIndex = new Dictionary<string, int>();
		static Dictionary<(Type, string, int), MethodInfo> s_Methods = new Dictionary<(Type, string, int), MethodInfo>();

		class InvokeTimer { public MonoBehaviour owner; public string name; public double due; }

		public static void Boot(string firstScene)
		{
			LoadScene(firstScene, false);
		}

		public static void Step()
		{
			s_FrameCount++;
			Time.s_Time += 0.02 * Time.s_Scale;
			Input.BeginFrame();

			StartPass();

			s_FixedAccum += Time.s_Scale;
			// Every frame is a fixed 0.02 s of game time, unlike Unity's measured frame time. With
			// timeScale 1, exactly one FixedUpdate runs per frame. With 0.5 the sum reaches 1
			// every second frame, and with 3 three run each frame. Sixteen is the most per frame.
			for (int n = 0; s_FixedAccum >= 0.9999f && n < 16; n++)
			{
				s_FixedAccum -= 1f;
				Time.s_InFixed = true;
				Broadcast("FixedUpdate");
				s_FixedCount++;
				RunCoroutines(true);
				Time.s_InFixed = false;
			}

			Broadcast("Update");
			RunCoroutines(false);
			RunInvokes();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.m_Active) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is Animation && ((Animation)c).m_Enabled) ((Animation)c).Advance(Time.deltaTime);
					else if (c is AudioSource) ((AudioSource)c).Advance(0.02f);
				}
			}
			Broadcast("LateUpdate");
			ProcessDestroys();

			GUI.BeginFrame();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.m_Active) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed || !c.m_Started || !((Behaviour)c).m_Enabled || !go.m_Active) continue;
					if (FindMethod(c.GetType(), "OnGUI", 0) == null) continue;
					GUI.BeginCall();
					// OnGUI runs once per frame here, and Event.current always reads Repaint,
					// while Unity calls OnGUI once for each GUI event, at least for Layout and
					// Repaint.
					Send(c, "OnGUI");
				}
			}
			ProcessDestroys();

			if (QuitRequested && !s_QuitSent)
			{
				s_QuitSent = true;
				SendAll("OnApplicationQuit", null);
			}
			if (s_PendingLevel != null)
			{
				string level = s_PendingLevel;
				s_PendingLevel = null;
				LoadScene(level, true);
			}
		}

		public static void Pause(bool paused) { SendAll("OnApplicationPause", new object[] { paused }); }

		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray()) if (!go.m_Destroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			s_Objects.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_DestroyQueue.Clear();
			s_PendingLevel = null;
			s_PendingOp = null;
			s_LevelIndex.Clear();
			s_FrameCount = 0;
			s_FixedCount = 0;
			s_FixedAccum = 0;
			QuitRequested = false;
			s_QuitSent = false;
			Time.s_Time = 0; Time.s_Scale = 1; Time.s_InFixed = false;
			Application.Reset();
			Input.Reset();
			GUI.Reset();
			PlayerPrefs.Reset();
			Resources.Reset();
			Screen.Reset();
			AudioListener.volume = 1f;
			RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
			// A fixed seed gives the same random sequence after every Reset, unlike Unity, whose
			// default seed varies from run to run.
			Random.s_Rng = new System.Random(12345);
		}

		public static void Tap(float x, float y) { Input.Enqueue(x, y, 1); }
		public static void Hold(float x, float y, float seconds) { Input.Enqueue(x, y, Math.Max(1, (int)Math.Round(seconds / 0.02f))); }
		public static void Drag(Vector2[] path, float seconds) { Input.EnqueuePath(path, Math.Max(1, (int)Math.Round(seconds / 0.02f))); }
		public static void Key(KeyCode k) { Input.EnqueueKey(k); }
		public static void Type(string text) { TouchScreenKeyboard.Feed(text); }
		public static void Tilt(Vector3 acceleration) { Input.s_Acceleration = acceleration; }

		public static string DescribeScreen()
		{
			StringBuilder sb = new StringBuilder();
			foreach (GameObject go in s_Objects)
			{
				if (go.m_Destroyed || !go.m_Active) continue;
				foreach (Component c in go.m_Components)
				{
					GUITexture gt = c as GUITexture;
					if (gt != null && gt.m_Enabled)
						sb.Append("GUITexture ").Append(go.m_Name).Append(" texture=").Append(GUI.TexName(gt.texture)).Append(" inset=").Append(gt.pixelInset).AppendLine();
					GUIText tx = c as GUIText;
					if (tx != null && tx.m_Enabled)
						sb.Append("GUIText ").Append(go.m_Name).Append(" \"").Append(tx.text).Append("\"").AppendLine();
				}
			}
			foreach (string line in GUI.s_Draws) sb.AppendLine(line);
			return sb.ToString();
		}

		// ---- scenes ----
		internal static AsyncOperation RequestLoad(string name)
		{
			s_PendingLevel = name;
			s_PendingOp = new AsyncOperation();
			return s_PendingOp;
		}

		internal static int LevelIndex(string name)
		{
			int i;
			if (!s_LevelIndex.TryGetValue(name, out i)) { i = s_LevelIndex.Count; s_LevelIndex[name] = i; }
			return i;
		}

		static void LoadScene(string name, bool notify)
		{
			AsyncOperation op = s_PendingOp;
			s_PendingOp = null;
			if (notify)
			{
				foreach (GameObject go in s_Objects.ToArray())
				{
					if (go.m_Destroyed || go.m_Transform.m_Parent != null) continue;
					if (!go.m_DontDestroy) DestroyNow(go);
				}
			}
			string oldName = Application.s_LoadedLevelName;
			int oldIndex = Application.s_LoadedLevel;
			Application.s_LoadedLevelName = name;
			Application.s_LoadedLevel = LevelIndex(name);
			if (op != null) op.m_Done = true;
			if (SceneBuilder == null || !SceneBuilder(name))
			{
				Log("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				s_LevelIndex.Remove(name);
				Application.s_LoadedLevelName = oldName;
				Application.s_LoadedLevel = oldIndex;
				return;
			}
			if (SceneLoaded != null) SceneLoaded(name);
			if (notify) SendAll("OnLevelWasLoaded", new object[] { Application.s_LoadedLevel });
		}

		// ---- messages ----
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			(Type, string, int) key = (type, name, argc);
			MethodInfo m;
			if (s_Methods.TryGetValue(key, out m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Object); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length == argc && !mi.IsGenericMethodDefinition) { m = mi; break; }
				if (m != null) break;
			}
			s_Methods[key] = m;
			return m;
		}

		internal static object Send(Object target, string name) { return Send(target, name, null, false); }

		internal static object Send(Object target, string name, object[] args, bool returnValue)
		{
			MethodInfo m = FindMethod(target.GetType(), name, args == null ? 0 : args.Length);
			if (m == null) return null;
			object r;
			try { r = m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null); }
			catch (Exception e) { Log(e.ToString()); return null; }
			if (!returnValue && r is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)r, null);
			return r;
		}

		static void StartPass()
		{
			for (int round = 0; round < 100; round++)
			{
				List<Component> todo = new List<Component>();
				foreach (GameObject go in s_Objects)
				{
					if (go.m_Destroyed || !go.m_Active) continue;
					foreach (Component c in go.m_Components)
						if (c is MonoBehaviour && !c.m_Started && c.m_Awoken && !c.m_Destroyed && ((Behaviour)c).m_Enabled) todo.Add(c);
				}
				if (todo.Count == 0) return;
				foreach (Component c in todo)
				{
					if (c.m_Destroyed || c.m_Started || !c.m_GameObject.m_Active || !((Behaviour)c).m_Enabled) continue;
					c.m_Started = true;
					Send(c, "Start");
				}
			}
		}

		static void Broadcast(string message)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.m_Active) continue;
				foreach (Component c in go.m_Components.ToArray())
				{
					if (!(c is MonoBehaviour) || c.m_Destroyed || !c.m_Started || !((Behaviour)c).m_Enabled || !go.m_Active) continue;
					if (FindMethod(c.GetType(), message, 0) != null) Send(c, message);
				}
			}
		}

		static void SendAll(string message, object[] args)
		{
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.m_Active) continue;
				foreach (Component c in go.m_Components.ToArray())
					if (c is MonoBehaviour && !c.m_Destroyed && FindMethod(c.GetType(), message, args == null ? 0 : args.Length) != null) Send(c, message, args, false);
			}
		}

		// ---- destroy ----
		internal static void QueueDestroy(Object obj, float delay)
		{
			if (Object.IsNull(obj)) return;
			if (obj.m_IsAsset || (obj is Component && ((Component)obj).m_GameObject.m_IsAsset)) { Log("Destroying assets is not permitted to avoid data loss."); return; }
			s_DestroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay));
		}

		static void ProcessDestroys()
		{
			if (s_DestroyQueue.Count == 0) return;
			List<KeyValuePair<Object, double>> due = new List<KeyValuePair<Object, double>>();
			for (int i = s_DestroyQueue.Count - 1; i >= 0; i--)
				if (s_DestroyQueue[i].Value <= Time.s_Time + 1e-6) { due.Insert(0, s_DestroyQueue[i]); s_DestroyQueue.RemoveAt(i); }
			foreach (KeyValuePair<Object, double> kv in due) DestroyNow(kv.Key);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			GameObject go = obj as GameObject;
			if ((object)go != null)
			{
				foreach (Transform child in go.m_Transform.m_Children.ToArray()) DestroyNow(child.m_GameObject);
				foreach (Component c in go.m_Components.ToArray())
				{
					if (c is MonoBehaviour && c.m_Awoken) Send(c, "OnDestroy");
					c.m_Destroyed = true;
				}
				if (go.m_Transform.m_Parent != null) go.m_Transform.m_Parent.m_Children.Remove(go.m_Transform);
				go.m_Destroyed = true;
				s_Objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if ((object)comp != null)
			{
				if (comp is Transform) { Log("Can't destroy Transform component of '" + comp.name + "'."); return; }
				if (comp is MonoBehaviour && comp.m_Awoken) Send(comp, "OnDestroy");
				comp.m_Destroyed = true;
				comp.m_GameObject.m_Components.Remove(comp);
				return;
			}
			obj.m_Destroyed = true;
		}

		// ---- invoke ----
		internal static void AddInvoke(MonoBehaviour owner, string name, float delay)
		{
			s_Invokes.Add(new InvokeTimer { owner = owner, name = name, due = Time.s_Time + delay });
		}

		static void RunInvokes()
		{
			foreach (InvokeTimer t in s_Invokes.ToArray())
			{
				if (t.owner.m_Destroyed) { s_Invokes.Remove(t); continue; }
				if (t.due > Time.s_Time + 1e-6) continue;
				s_Invokes.Remove(t);
				if (FindMethod(t.owner.GetType(), t.name, 0) == null) Log("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.name + " couldn't be called.");
				else Send(t.owner, t.name);
			}
		}

		// ---- coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine();
			co.m_Owner = owner;
			co.m_Name = name;
			if (routine == null) { co.m_Done = true; return co; }
			if (!owner.m_GameObject.m_Active)
			{
				Log("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				co.m_Done = true;
				return co;
			}
			co.m_Stack.Push(routine);
			Advance(co);
			if (!co.m_Done) s_Coroutines.Add(co);
			return co;
		}

		internal static void StopCoroutine(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if (co.m_Owner == owner && co.m_Name == name) { co.m_Done = true; s_Coroutines.Remove(co); }
		}

		internal static void StopCoroutinesOf(GameObject go)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
				if ((object)co.m_Owner.m_GameObject == go) { co.m_Done = true; s_Coroutines.Remove(co); }
		}

		static void RunCoroutines(bool fixedPoint)
		{
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Done) { s_Coroutines.Remove(co); continue; }
				if (co.m_Owner.m_Destroyed || !co.m_Owner.m_GameObject.m_Active) { co.m_Done = true; s_Coroutines.Remove(co); continue; }
				if (!Ready(co, fixedPoint)) continue;
				Advance(co);
				if (co.m_Done) Finished(co);
			}
		}

		// coroutines waiting on a finished one resume in the same pass
		static void Finished(Coroutine done)
		{
			s_Coroutines.Remove(done);
			foreach (Coroutine co in s_Coroutines.ToArray())
			{
				if (co.m_Wait != done || co.m_Done) continue;
				Advance(co);
				if (co.m_Done) Finished(co);
			}
		}

		static bool Ready(Coroutine co, bool fixedPoint)
		{
			object w = co.m_Wait;
			if (w is WaitForFixedUpdate) return fixedPoint && s_FixedCount > co.m_WaitFixed;
			if (fixedPoint) return false;
			if (s_FrameCount <= co.m_WaitFrame) return false;
			if (w is WaitForSeconds) return Time.s_Time + 1e-6 >= co.m_WaitUntil;
			if (w is Coroutine) return ((Coroutine)w).m_Done;
			if (w is AsyncOperation) return ((AsyncOperation)w).m_Done;
			return true;
		}

		static void Advance(Coroutine co)
		{
			while (co.m_Stack.Count > 0)
			{
				IEnumerator top = co.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Log(e.ToString()); co.m_Done = true; return; }
				if (!more) { co.m_Stack.Pop(); continue; }
				object w = top.Current;
				if (w is IEnumerator) { co.m_Stack.Push((IEnumerator)w); continue; }
				co.m_Wait = w;
				co.m_WaitFrame = s_FrameCount;
				co.m_WaitFixed = s_FixedCount;
				if (w is WaitForSeconds) co.m_WaitUntil = Time.s_Time + ((WaitForSeconds)w).m_Seconds;
				return;
			}
			co.m_Done = true;
		}
	}

	public class YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal string m_Name;
		internal bool m_Done;
		internal Stack<IEnumerator> m_Stack = new Stack<IEnumerator>();
		internal object m_Wait;
		internal int m_WaitFrame, m_WaitFixed;
		internal double m_WaitUntil;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed class WaitForFixedUpdate : YieldInstruction { }

	public static class Time
	{
		internal static double s_Time;
		internal static float s_Scale = 1f;
		internal static bool s_InFixed;
		/// <summary>
		/// deltaTime is always 0.02 times timeScale, or a plain 0.02 inside FixedUpdate, whereas
		/// Unity reports the real length of the last frame.
		/// </summary>
		public static float deltaTime { get { return s_InFixed ? 0.02f : 0.02f * s_Scale; } }
		/// <summary>
		/// fixedDeltaTime is fixed at 0.02 and has no setter here, while Unity lets it be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static float time { get { return (float)s_Time; } }
		/// <summary>
		/// realtimeSinceStartup counts frames at 0.02 s each and ignores the wall clock, unlike
		/// Unity, which reads real elapsed time.
		/// </summary>
		public static float realtimeSinceStartup { get { return Engine.s_FrameCount * 0.02f; } }
		public static float timeScale { get { return s_Scale; } set { s_Scale = value; } }
	}
}
