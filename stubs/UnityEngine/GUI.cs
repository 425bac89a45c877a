// Part of the stand-in for the Unity engine: immediate-mode GUI (recorded, not drawn), Graphics.DrawTexture, GUITexture/GUIText.
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Records each GUI and Graphics draw call as a text line instead of drawing it. Button and
	/// Toggle are answered from the touch released this frame, with open scroll views and the GUI
	/// matrix applied to the rectangle that is checked.
	/// </summary>
	public enum TextAnchor { UpperLeft = 0, UpperCenter = 1, UpperRight = 2, MiddleLeft = 3, MiddleCenter = 4, MiddleRight = 5, LowerLeft = 6, LowerCenter = 7, LowerRight = 8 }

	public enum EventType
	{
		MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8,
		repaint = 7
	}

	public class Event
	{
		static readonly Event s_Current = new Event();
		/// <summary>
		/// The type is always Repaint in this stub, while Unity's Event.current changes with each
		/// input and layout event.
		/// </summary>
		public EventType type = EventType.Repaint;
		public static Event current { get { return s_Current; } }
	}

	public class GUIContent
	{
		internal string m_Text;
		public GUIContent(string text) { m_Text = text; }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public TextAnchor alignment;
		public Font font;
		public GUIStyleState normal = new GUIStyleState();
		public float fixedWidth;
		public Vector2 CalcSize(GUIContent content)
		{
			string t = content == null || content.m_Text == null ? "" : content.m_Text;
			// Sizes are 8 pixels per character by 16 high, whatever the font or style, unlike
			// Unity, which measures the text with the style's font. For example, "Play" gives 32
			// by 16.
			return new Vector2(8f * t.Length, 16f);
		}
	}

	public sealed class GUISkin : ScriptableObject
	{
		public GUIStyle label = new GUIStyle();
		public GUIStyle verticalScrollbar = new GUIStyle();
	}

	public static class GUI
	{
		internal static List<string> s_Draws = new List<string>();
		static GUISkin s_DefaultSkin, s_Skin;
		static Color s_Color = Color.white;
		static int s_Depth;
		static Matrix4x4 s_Matrix = Matrix4x4.identity;
		static List<Vector2> s_Scroll = new List<Vector2>();

		public static GUISkin skin
		{
			get { if (s_Skin == null) s_Skin = DefaultSkin; return s_Skin; }
			set { s_Skin = value == null ? DefaultSkin : value; }
		}
		static GUISkin DefaultSkin
		{
			get
			{
				if (s_DefaultSkin == null) { s_DefaultSkin = new GUISkin(); s_DefaultSkin.name = "GameSkin"; s_DefaultSkin.label.normal.textColor = Color.white; }
				return s_DefaultSkin;
			}
		}
		public static Color color { get { return s_Color; } set { s_Color = value; } }
		public static int depth { get { return s_Depth; } set { s_Depth = value; } }
		public static Matrix4x4 matrix { get { return s_Matrix; } set { s_Matrix = value; } }

		internal static void Reset() { s_Draws.Clear(); s_DefaultSkin = null; s_Skin = null; BeginCall(); }
		internal static void BeginFrame() { s_Draws.Clear(); }
		// state Unity resets before each OnGUI call
		internal static void BeginCall()
		{
			s_Skin = null; s_Color = Color.white; s_Depth = 0; s_Matrix = Matrix4x4.identity; s_Scroll.Clear();
		}

		internal static string TexName(Texture t)
		{
			if (Object.IsNull(t)) return "null";
			return string.IsNullOrEmpty(t.name) ? "(" + t.GetType().Name + ")" : t.name;
		}

		static Rect Offset(Rect r)
		{
			foreach (Vector2 o in s_Scroll) { r.x += o.x; r.y += o.y; }
			return r;
		}

		internal static void Record(string what, Rect r, string detail)
		{
			string line = what + " " + Offset(r) + " " + detail;
			if (!s_Matrix.IsIdentity) line += " [matrix]";
			s_Draws.Add(line);
		}

		static bool Clicked(Rect r)
		{
			Vector2 p;
			if (!Input.ReleasedAt(out p)) return false;
			Vector2 g = new Vector2(p.x, Screen.height - p.y);
			if (!s_Matrix.IsIdentity) g = s_Matrix.InverseTransformPoint2D(g);
			return Offset(r).Contains(g);
		}

		public static void DrawTexture(Rect position, Texture image) { Record("GUI.DrawTexture", position, "texture=" + TexName(image)); }
		public static void Label(Rect position, string text) { Record("GUI.Label", position, "\"" + text + "\""); }
		public static void Label(Rect position, Texture image) { Record("GUI.Label", position, "texture=" + TexName(image)); }
		public static bool Button(Rect position, string text)
		{
			Record("GUI.Button", position, "\"" + text + "\"");
			return Clicked(position);
		}
		public static bool Toggle(Rect position, bool value, string text)
		{
			Record("GUI.Toggle", position, (value ? "[x] \"" : "[ ] \"") + text + "\"");
			return Clicked(position) ? !value : value;
		}
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			s_Scroll.Add(new Vector2(position.x - scrollPosition.x - viewRect.x, position.y - scrollPosition.y - viewRect.y));	// viewRect's corner sits at position's
			return scrollPosition;
		}
		public static void EndScrollView() { if (s_Scroll.Count > 0) s_Scroll.RemoveAt(s_Scroll.Count - 1); }
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 p = pivotPoint;
			GUI.matrix = Matrix4x4.TRS(p, Quaternion.identity, Vector3.one) * Matrix4x4.TRS(Vector3.zero, Quaternion.Euler(new Vector3(0, 0, angle)), Vector3.one)
				* Matrix4x4.TRS(-p, Quaternion.identity, Vector3.one) * GUI.matrix;
		}
	}

	public static class Graphics
	{
		public static void DrawTexture(Rect screenRect, Texture texture) { GUI.Record("Graphics.DrawTexture", screenRect, "texture=" + GUI.TexName(texture)); }
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder)
		{
			GUI.Record("Graphics.DrawTexture", screenRect, "texture=" + GUI.TexName(texture) + " source=" + sourceRect);
		}
		public static void DrawTexture(Rect screenRect, Texture texture, Rect sourceRect, int leftBorder, int rightBorder, int topBorder, int bottomBorder, Color color)
		{
			GUI.Record("Graphics.DrawTexture", screenRect, "texture=" + GUI.TexName(texture) + " source=" + sourceRect + " color=" + color);
		}
	}

	public class GUIElement : Behaviour { }

	public sealed class GUITexture : GUIElement
	{
		public Rect pixelInset;
		public Texture texture;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public sealed class GUIText : GUIElement
	{
		public string text = "";
		public Vector2 pixelOffset;
		public Font font;
		Material m_Material;
		public Material material
		{
			get { if (m_Material == null) m_Material = new Material(); return m_Material; }
			set { m_Material = value; }
		}
		internal override void OnCloned() { if (m_Material != null) m_Material = (Material)m_Material.ShallowCopy(); }
	}

	public sealed class GUILayer : Behaviour { }
}
