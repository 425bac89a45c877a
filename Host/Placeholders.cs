// Builds a scene the way the engine would load it from its scene file: objects with the game's
// components, their serialized fields filled with blank placeholders (no art exists), buttons given
// a rect of their own, and the objects activated (so Awake runs) only once all fields are set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>Blank stand-ins for the art a scene would reference.</summary>
public static class Placeholders
{
	/// <summary>A blank texture named after what it stands for.</summary>
	public static Texture2D Texture(string name)
	{
		Texture2D t = Resources.Load(name, typeof(Texture2D)) as Texture2D;
		if (null == t) t = new Texture2D(64, 64);
		t.name = name;
		return t;
	}

	/// <summary>A blank asset of the given type (clip, font, skin, material …) named by its path.</summary>
	public static UnityEngine.Object Asset(string name, Type type)
	{
		if (typeof(Texture2D) == type || typeof(Texture) == type) return Texture(name);
		if (typeof(RenderTexture) == type)
		{
			RenderTexture rt = new RenderTexture(256, 256, 24);
			rt.name = name;
			return rt;
		}
		if (typeof(ScriptableObject).IsAssignableFrom(type))
		{
			ScriptableObject so = ScriptableObject.CreateInstance(type);
			so.name = name;
			return so;
		}
		UnityEngine.Object o = Resources.Load(name, type);
		if (null == o && null != type.GetConstructor(Type.EmptyTypes))
		{
			o = (UnityEngine.Object)Activator.CreateInstance(type);
			o.name = name;
		}
		return o;
	}

	/// <summary>Object name for a field: the field's name without the m_ prefix.</summary>
	public static string NameOf(string field)
	{
		return field.StartsWith("m_") && field.Length > 2 ? field.Substring(2) : field;
	}
}

/// <summary>
/// One scene under construction. Objects are made inactive, given their components, filled, and
/// activated by Finish (roots in creation order, a root's children before it), so every component
/// sees its serialized fields in Awake.
/// Field specs are keyed "Class.m_Field" (the component's class or a base class) or "m_Field".
/// </summary>
public class SceneBuild
{
	public readonly string Name;

	/// <summary>Array (or List) lengths for fields the code indexes.</summary>
	public readonly Dictionary<string, int> Length = new Dictionary<string, int>();
	/// <summary>Field whose object is made a child of another field's object of the same component (e.g. a button under its cGUIAnimation).</summary>
	public readonly Dictionary<string, string> Parent = new Dictionary<string, string>();
	/// <summary>Fields left as the scene leaves them: null (set by the code at run time).</summary>
	public readonly HashSet<string> Skip = new HashSet<string>();
	/// <summary>GameObject fields that hold a prefab (an asset) rather than an object of the scene.</summary>
	public readonly HashSet<string> Prefabs = new HashSet<string>();
	/// <summary>Extra components for the object made for a field (e.g. a prefab's scripts).</summary>
	public readonly Dictionary<string, Type[]> With = new Dictionary<string, Type[]>();
	/// <summary>Objects made for these fields start inactive.</summary>
	public readonly HashSet<string> Inactive = new HashSet<string>();
	/// <summary>Pixel insets for the GUITextures made for these fields.</summary>
	public readonly Dictionary<string, Rect> Inset = new Dictionary<string, Rect>();
	/// <summary>Values built by hand for these fields.</summary>
	public readonly Dictionary<string, Func<SceneBuild, object>> Value = new Dictionary<string, Func<SceneBuild, object>>();

	/// <summary>A component field taken from the object made for another field of the same component (one object, two views of it).</summary>
	public readonly Dictionary<string, string> Same = new Dictionary<string, string>();
	/// <summary>Run once every field is filled, before the scene is activated.</summary>
	public readonly List<Action> AfterFill = new List<Action>();

	/// <summary>Components every instance of a class needs beside it (what its code GetComponent's on its own object).</summary>
	public static readonly Dictionary<Type, Type[]> Needs = new Dictionary<Type, Type[]>();

	readonly List<GameObject> m_Objects = new List<GameObject>();
	readonly HashSet<GameObject> m_StartInactive = new HashSet<GameObject>();
	readonly HashSet<GameObject> m_Prefabs = new HashSet<GameObject>();
	readonly Dictionary<Type, Component> m_Shared = new Dictionary<Type, Component>();
	readonly Queue<Component> m_ToFill = new Queue<Component>();
	readonly HashSet<Component> m_Filled = new HashSet<Component>();
	int m_Cell;

	public SceneBuild(string name)
	{
		Name = name;
	}

	// ---- objects ----

	/// <summary>A root object of the scene.</summary>
	public GameObject Root(string name)
	{
		return Make(name, null, false);
	}

	/// <summary>A child object (of the scene, or of a prefab when the parent is one).</summary>
	public GameObject Child(GameObject parent, string name)
	{
		return Make(name, parent, false);
	}

	/// <summary>
	/// A prefab: an object that is not part of the scene; it is kept out of the scene (its scripts
	/// do not run) and Instantiate makes the live copies.
	/// </summary>
	public GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Make(name, null, true);
		foreach (Type t in components) Add(go, t);
		return go;
	}

	GameObject Make(string name, GameObject parent, bool prefab)
	{
		if (null != parent && m_Prefabs.Contains(parent)) prefab = true;
		GameObject go;
		if (prefab)
		{
			// A blank prefab asset of its own (an unused resource path): outside the scene, so its
			// scripts do not run, and Instantiate makes the live, active copies.
			go = (GameObject)Resources.Load("Host/" + Name + "/" + (s_Serial++) + "/" + name, typeof(GameObject));
			go.name = name;
			// Resources gives a loaded model a blank skinned mesh; this prefab holds only what is added here.
			SkinnedMeshRenderer mesh = go.GetComponent<SkinnedMeshRenderer>();
			if (null != mesh) UnityEngine.Object.DestroyImmediate(mesh);
			m_Prefabs.Add(go);
		}
		else
		{
			go = new GameObject(name);
			go.active = false;
			m_Objects.Add(go);
			s_Built.Add(go);
		}
		if (null != parent)
		{
			go.transform.parent = parent.transform;
		}
		return go;
	}

	static int s_Serial;
	static readonly List<GameObject> s_Built = new List<GameObject>();

	/// <summary>The live objects the scene table has made, in every scene loaded so far.</summary>
	public static List<GameObject> Built
	{
		get
		{
			s_Built.RemoveAll(go => go == null);
			return s_Built;
		}
	}

	public bool IsPrefab(GameObject go)
	{
		return m_Prefabs.Contains(go);
	}

	/// <summary>The object starts inactive once the scene is loaded.</summary>
	public void StartInactive(GameObject go)
	{
		m_StartInactive.Add(go);
	}

	// ---- components ----

	public T Add<T>(GameObject go) where T : Component
	{
		return (T)Add(go, typeof(T));
	}

	/// <summary>Adds a component (after the components it needs beside it) and queues it to be filled.</summary>
	/// <summary>Every component of a type this build has added.</summary>
	public List<T> All<T>() where T : Component
	{
		List<T> list = new List<T>();
		foreach (Component c in m_Added) if (c is T) list.Add((T)c);
		return list;
	}

	readonly List<Component> m_Added = new List<Component>();
	readonly Dictionary<Component, Component> m_MadeFor = new Dictionary<Component, Component>();

	public Component Add(GameObject go, Type type)
	{
		Component existing = go.GetComponent(type);
		if (null != existing) return existing;
		for (Type t = type; null != t && t != typeof(MonoBehaviour); t = t.BaseType)
		{
			Type[] needs;
			if (Needs.TryGetValue(t, out needs))
			{
				foreach (Type n in needs) Add(go, n);
			}
		}
		Component c = go.AddComponent(type);
		m_Added.Add(c);
		Init(c, go.transform.name);
		if (c is MonoBehaviour) m_ToFill.Enqueue(c);
		return c;
	}

	/// <summary>A root object holding the component (and what it needs), shared with every field of its type.</summary>
	public T Place<T>(string name) where T : Component
	{
		T c = Add<T>(Root(name));
		Share(c);
		return c;
	}

	/// <summary>Fields of this component's type get this one instead of a new object.</summary>
	public void Share(Component c)
	{
		m_Shared[c.GetType()] = c;
	}

	public T Shared<T>() where T : Component
	{
		Component c;
		return m_Shared.TryGetValue(typeof(T), out c) ? (T)c : null;
	}

	void Init(Component c, string name)
	{
		GUITexture gt = c as GUITexture;
		if (null != gt)
		{
			gt.pixelInset = NextCell();
			gt.texture = Placeholders.Texture(name);
		}
	}

	/// <summary>
	/// The next free cell of a 12×16 grid of 40×20-pixel cells on the 480×320 screen, from the top
	/// left, so each button has a rect of its own.
	/// </summary>
	public Rect NextCell()
	{
		int i = m_Cell++;
		int col = i % 12;
		int row = (i / 12) % 16;
		return new Rect(col * 40 + 1, 320 - (row + 1) * 20 + 1, 38, 18);
	}

	// ---- filling ----

	/// <summary>Fills every queued component's serialized fields, and those of what they create, then activates the scene.</summary>
	public void Finish()
	{
		FillAll();
		foreach (Action a in AfterFill) a();
		// Each root after the roots made before it (managers first), and within a root the
		// children before their parent, so a script that calls into its parts in Awake finds them
		// awake.
		HashSet<GameObject> mine = new HashSet<GameObject>(m_Objects);
		foreach (GameObject go in m_Objects)
		{
			if (null == go || null != go.transform.parent && mine.Contains(go.transform.parent.gameObject)) continue;
			Activate(go, mine);
		}
	}

	void Activate(GameObject go, HashSet<GameObject> mine)
	{
		foreach (GameObject child in Children(go))
		{
			if (mine.Contains(child)) Activate(child, mine);
		}
		if (null == go || m_Prefabs.Contains(go) || m_StartInactive.Contains(go)) return;
		go.active = true;
	}

	List<GameObject> Children(GameObject go)
	{
		List<GameObject> list = new List<GameObject>();
		foreach (GameObject o in m_Objects)
		{
			if (null != o && null != o.transform.parent && o.transform.parent.gameObject == go) list.Add(o);
		}
		return list;
	}

	public void FillAll()
	{
		while (m_ToFill.Count > 0)
		{
			Fill(m_ToFill.Dequeue());
		}
	}

	/// <summary>Gives every serialized field that is still empty the value a scene would hold.</summary>
	public void Fill(Component c)
	{
		if (null == c || !m_Filled.Add(c)) return;
		foreach (FieldInfo f in SerializedFields(c.GetType()))
		{
			FillField(c, f);
		}
	}

	public static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		List<Type> chain = new List<Type>();
		for (Type t = type; null != t && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
		{
			chain.Insert(0, t);
		}
		foreach (Type t in chain)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
			{
				if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
				yield return f;
			}
		}
	}

	bool Lookup<T>(Dictionary<string, T> specs, object owner, FieldInfo f, out T value)
	{
		for (Type t = owner.GetType(); null != t && t != typeof(object); t = t.BaseType)
		{
			if (specs.TryGetValue(t.Name + "." + f.Name, out value)) return true;
		}
		return specs.TryGetValue(f.Name, out value);
	}

	bool Has(HashSet<string> specs, object owner, FieldInfo f)
	{
		for (Type t = owner.GetType(); null != t && t != typeof(object); t = t.BaseType)
		{
			if (specs.Contains(t.Name + "." + f.Name)) return true;
		}
		return specs.Contains(f.Name);
	}

	static bool IsSet(object value)
	{
		UnityEngine.Object uo = value as UnityEngine.Object;
		if (null != (object)uo) return uo != null;
		return null != value;
	}

	/// <summary>Fills one field of a component (or of a serializable object inside one) if it is empty.</summary>
	public void FillField(object owner, FieldInfo f)
	{
		GameObject home = (owner as Component) != null ? ((Component)owner).gameObject : m_CurrentHome;
		object value = f.GetValue(owner);
		Type ft = f.FieldType;

		if (Has(Skip, owner, f)) return;

		Func<SceneBuild, object> make;
		if (Lookup(Value, owner, f, out make))
		{
			if (!IsSet(value) || ft.IsArray && 0 == ((Array)value).Length) f.SetValue(owner, make(this));
			return;
		}

		if (typeof(UnityEngine.Object).IsAssignableFrom(ft))
		{
			if (IsSet(value)) return;
			string same;
			if (typeof(Component).IsAssignableFrom(ft) && Lookup(Same, owner, f, out same))
			{
				FieldInfo sf = owner.GetType().GetField(same, BindingFlags.Instance | BindingFlags.Public);
				FillField(owner, sf);
				Component other = sf.GetValue(owner) as Component;
				if (null != other)
				{
					f.SetValue(owner, Add(other.gameObject, ft));
					return;
				}
			}
			GameObject parent = ParentFor(owner, f, home);
			f.SetValue(owner, Reference(ft, Placeholders.NameOf(f.Name), parent, owner, f, home));
			return;
		}

		if (ft.IsArray)
		{
			Type et = ft.GetElementType();
			int n;
			bool sized = Lookup(Length, owner, f, out n);
			Array arr = value as Array;
			if (null != arr && (!sized || arr.Length == n))
			{
				// Keep the code's own initial array, but fill its empty references.
				if (typeof(UnityEngine.Object).IsAssignableFrom(et)) FillElements(arr, et, owner, f, home);
				return;
			}
			if (!sized) n = 0;
			Array made = Array.CreateInstance(et, n);
			if (null != arr) Array.Copy(arr, made, Math.Min(arr.Length, n));
			f.SetValue(owner, made);
			FillElements(made, et, owner, f, home);
			return;
		}

		if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>))
		{
			if (null != value) return;
			IList list = (IList)Activator.CreateInstance(ft);
			int n;
			if (Lookup(Length, owner, f, out n))
			{
				Type et = ft.GetGenericArguments()[0];
				for (int i = 0; i < n; i++) list.Add(et.IsValueType ? Activator.CreateInstance(et) : null);
			}
			f.SetValue(owner, list);
			return;
		}

		if (typeof(string) == ft)
		{
			if (null == value) f.SetValue(owner, string.Empty);
			return;
		}

		if (ft.IsClass && ft.IsSerializable && !typeof(Delegate).IsAssignableFrom(ft) && null != ft.GetConstructor(Type.EmptyTypes))
		{
			if (null == value)
			{
				value = Activator.CreateInstance(ft);
				f.SetValue(owner, value);
			}
			FillPlain(value, home);
		}
	}

	GameObject m_CurrentHome;

	/// <summary>Fills a serializable plain object (a class the inspector shows inline).</summary>
	public void FillPlain(object value, GameObject home)
	{
		GameObject saved = m_CurrentHome;
		m_CurrentHome = home;
		foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
		{
			if (f.IsInitOnly || f.IsLiteral || f.IsNotSerialized) continue;
			FillField(value, f);
		}
		m_CurrentHome = saved;
	}

	void FillElements(Array arr, Type et, object owner, FieldInfo f, GameObject home)
	{
		bool unity = typeof(UnityEngine.Object).IsAssignableFrom(et);
		bool plain = !unity && et.IsClass && et.IsSerializable && typeof(string) != et && null != et.GetConstructor(Type.EmptyTypes);
		GameObject parent = unity ? ParentFor(owner, f, home) : null;
		string baseName = Placeholders.NameOf(f.Name);
		for (int i = 0; i < arr.Length; i++)
		{
			object v = arr.GetValue(i);
			if (unity)
			{
				if (!IsSet(v)) arr.SetValue(Reference(et, baseName + i, parent, owner, f, home), i);
			}
			else if (typeof(string) == et)
			{
				if (null == v) arr.SetValue(string.Empty, i);
			}
			else if (plain)
			{
				if (null == v)
				{
					v = Activator.CreateInstance(et);
					arr.SetValue(v, i);
				}
				FillPlain(v, home);
			}
		}
	}

	/// <summary>The object a field's new object goes under: the object made for the field named in Parent, or the owner's.</summary>
	GameObject ParentFor(object owner, FieldInfo f, GameObject home)
	{
		string parentField;
		if (!Lookup(Parent, owner, f, out parentField)) return home;
		FieldInfo pf = owner.GetType().GetField(parentField, BindingFlags.Instance | BindingFlags.Public);
		if (null == pf) throw new ArgumentException("no field " + parentField + " on " + owner.GetType().Name);
		FillField(owner, pf);
		object pv = pf.GetValue(owner);
		if (pv is GameObject) return (GameObject)pv;
		if (pv is Component) return ((Component)pv).gameObject;
		return home;
	}

	/// <summary>A placeholder for a reference field: an asset, a prefab, or an object of the scene with the component asked for.</summary>
	object Reference(Type type, string name, GameObject parent, object owner, FieldInfo f, GameObject home)
	{
		Component shared;
		if (m_Shared.TryGetValue(type, out shared)) return shared;

		Type[] with;
		Lookup(With, owner, f, out with);
		bool prefab = Has(Prefabs, owner, f) || name.Contains("Prefab");

		if (typeof(GameObject) == type)
		{
			GameObject go = prefab ? Prefab(name) : Child(parent, name);
			if (null != with) foreach (Type t in with) Add(go, t);
			if (Has(Inactive, owner, f)) StartInactive(go);
			return go;
		}
		if (typeof(Transform) == type)
		{
			GameObject go = Child(parent, name);
			if (null != with) foreach (Type t in with) Add(go, t);
			return go.transform;
		}
		if (typeof(Component).IsAssignableFrom(type))
		{
			// A reference back to the component (or one of those) whose filling made this one is
			// that component: no endless chain of new objects.
			int depth = 0;
			for (Component up = owner as Component; null != up; m_MadeFor.TryGetValue(up, out up), depth++)
			{
				if (type.IsInstanceOfType(up)) return up;
				if (depth > 8) return null;
			}
			GameObject go = prefab ? Prefab(name) : Child(parent, name);
			if (null != with) foreach (Type t in with) Add(go, t);
			Component c = Add(go, type);
			if (owner is Component) m_MadeFor[c] = (Component)owner;
			Rect inset;
			GUITexture gt = go.GetComponent<GUITexture>();
			if (null != gt && Lookup(Inset, owner, f, out inset)) gt.pixelInset = inset;
			if (Has(Inactive, owner, f)) StartInactive(go);
			return c;
		}
		// An asset is named after the object that holds it and the field: "StartBtn/UpTexture".
		return Placeholders.Asset(null == home ? name : home.transform.name + "/" + name, type);
	}
}
