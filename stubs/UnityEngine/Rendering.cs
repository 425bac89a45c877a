// Part of the stand-in for the Unity engine: textures, materials, renderers, meshes, cameras, lights, particles (state only, nothing drawn).
using System;

namespace UnityEngine
{
	public class Texture : Object
	{
		internal int m_Width = 64, m_Height = 64;
		public int width { get { return m_Width; } }
		public int height { get { return m_Height; } }
	}

	public sealed class Texture2D : Texture
	{
		public Texture2D(int width, int height) { m_Width = width; m_Height = height; }
		/// <summary>
		/// ReadPixels and Apply have empty bodies here, so a texture's pixels never change, unlike
		/// Unity, which reads pixels from the active render target.
		/// </summary>
		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps) { }
		public void Apply() { }
	}

	public enum RenderTextureFormat { ARGB32 = 0, Depth = 1, ARGBHalf = 2, RGB565 = 4, ARGB4444 = 5, ARGB1555 = 6, Default = 7 }

	public sealed class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) : this(width, height, depth, RenderTextureFormat.Default) { }
		public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { m_Width = width; m_Height = height; }
		public bool Create() { return true; }
		public void Release() { }
	}

	public sealed class Font : Object { }

	public class Material : Object
	{
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		System.Collections.Generic.Dictionary<string, Color> m_Colors;
		internal Material() { }
		public void SetColor(string propertyName, Color color)
		{
			if (propertyName == "_Color") { this.color = color; return; }
			if (m_Colors == null) m_Colors = new System.Collections.Generic.Dictionary<string, Color>();
			m_Colors[propertyName] = color;
		}
		public Color GetColor(string propertyName)
		{
			Color c;
			if (propertyName == "_Color") return color;
			return m_Colors != null && m_Colors.TryGetValue(propertyName, out c) ? c : Color.black;
		}
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		Material[] m_Shared = new Material[0];
		Material[] m_Instances;
		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public Material sharedMaterial
		{
			get { return m_Shared.Length > 0 ? m_Shared[0] : null; }
			set { sharedMaterials = new Material[] { value }; }
		}
		public Material[] sharedMaterials
		{
			get { return (Material[])m_Shared.Clone(); }
			set { m_Shared = value == null ? new Material[0] : (Material[])value.Clone(); m_Instances = null; }
		}
		public Material material
		{
			get { Material[] m = materials; if (m.Length == 0) { materials = m = new Material[] { new Material() }; } return m[0]; }
			set { materials = new Material[] { value }; }
		}
		public Material[] materials
		{
			get
			{
				if (m_Instances == null)
				{
					m_Instances = new Material[m_Shared.Length];
					// The copies come from Instantiate, so they are named with "(Clone)", unlike
					// Unity, whose per-renderer material copies get "(Instance)".
					for (int i = 0; i < m_Shared.Length; i++) m_Instances[i] = m_Shared[i] == null ? null : (Material)Object.Instantiate(m_Shared[i]);
					m_Shared = (Material[])m_Instances.Clone();
				}
				return (Material[])m_Instances.Clone();
			}
			set { m_Shared = value == null ? new Material[0] : (Material[])value.Clone(); m_Instances = (Material[])m_Shared.Clone(); }
		}
		internal override void OnCloned() { m_Instances = null; }
	}

	public class MeshRenderer : Renderer { }

	public enum SkinQuality { Auto = 0, Bone1 = 1, Bone2 = 2, Bone4 = 4 }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public Transform[] bones = new Transform[0];
		public SkinQuality quality;
		public bool updateWhenOffscreen;
	}

	public sealed class Mesh : Object
	{
		int m_SubMeshCount = 1;
		public Mesh() { }
		public int subMeshCount { get { return m_SubMeshCount; } }
		public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes, bool useMatrices)
		{
			// Only the submesh count is recorded, and no geometry is combined. Unity merges the
			// vertex and index data of the given meshes.
			m_SubMeshCount = mergeSubMeshes ? 1 : Math.Max(1, combine.Length);
		}
	}

	public struct CombineInstance
	{
		public Mesh mesh;
		public int subMeshIndex;
	}

	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }

	public sealed class Camera : Behaviour
	{
		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public int cullingMask = -1;
		public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);
		public float fov { get { return fieldOfView; } set { fieldOfView = value; } }
		public float near { get { return nearClipPlane; } set { nearClipPlane = value; } }
		public void Render() { }

		public static Camera main
		{
			get
			{
				Camera first = null;
				foreach (GameObject go in Engine.s_Objects)
				{
					if (go.m_Destroyed || !go.m_Active) continue;
					Camera c = go.GetComponent<Camera>();
					if ((object)c == null || !c.m_Enabled) continue;
					// The camera is picked by its object name, and the first enabled camera is the
					// fallback. Unity picks by the MainCamera tag and gives null when no enabled
					// camera has that tag.
					if (go.m_Name == "Main Camera") return c;
					if ((object)first == null) first = c;
				}
				return first;
			}
		}
		public static Camera mainCamera { get { return main; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Transform t = transform;
			Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
			float w = targetTexture != null ? targetTexture.width : Screen.width;
			float h = targetTexture != null ? targetTexture.height : Screen.height;
			float f = (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			if (Math.Abs(v.z) < 1e-6f) return new Vector3(w * 0.5f, h * 0.5f, 0);
			float sy = v.y / (v.z * f), sx = v.x / (v.z * f * (w / h));
			return new Vector3((sx + 1) * 0.5f * w, (sy + 1) * 0.5f * h, v.z);
		}
	}

	public enum LightType { Spot = 0, Directional = 1, Point = 2 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }

	public sealed class Light : Behaviour
	{
		public float intensity = 0.5f;
		public Color color = Color.white;
		public int cullingMask = -1;
		public LightShadows shadows;
		public LightType type = LightType.Point;
	}

	public static class RenderSettings
	{
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
	}

	public struct Particle
	{
		public Vector3 position, velocity;
		public float size, energy, rotation, angularVelocity;
		public Color color;
	}

	public class ParticleEmitter : Component
	{
		public bool emit = true;
		public void Emit(Vector3 pos, Vector3 velocity, float size, float energy, Color color, float rotation, float angularVelocity) { }
	}
}
