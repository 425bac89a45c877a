// The start of the game: does the engine's part (scene table, frame loop, input, text screen) and
// runs the game's own scripts. Usage: Host [script-file] [--save DIR] [--assets DIR] [--fast]
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public static class Program
{
	public static int Main(string[] args)
	{
		string script = null;
		string save = "save";
		string assets = null;
		bool fast = false;
		for (int i = 0; i < args.Length; i++)
		{
			switch (args[i])
			{
			case "--save":
				if (++i >= args.Length) return Usage();
				save = args[i];
				break;
			case "--assets":
				if (++i >= args.Length) return Usage();
				assets = args[i];
				break;
			case "--fast":
				fast = true;
				break;
			case "-h":
			case "--help":
				return Usage();
			default:
				if (args[i].StartsWith("--") || null != script) return Usage();
				script = args[i];
				break;
			}
		}

		HostRunner runner = new HostRunner(Console.Out, fast);
		runner.Boot(save, assets ?? HostRunner.FindAssets());
		if (null == script)
		{
			runner.Run(Console.In);
		}
		else
		{
			using (StreamReader reader = new StreamReader(script))
			{
				runner.Run(reader);
			}
		}
		runner.Quit();
		// As on the device, quitting ends the whole app, whatever threads the game left running
		// (cNetworkClient's UDP receive thread is a foreground thread blocked in Receive).
		Environment.Exit(0);
		return 0;
	}

	static int Usage()
	{
		Console.Error.WriteLine("usage: Host [script-file] [--save DIR] [--assets DIR] [--fast]");
		Console.Error.WriteLine("commands: wait SECONDS | tap X Y | tap NAME | hold X Y SECONDS | drag X1 Y1 X2 Y2 [X Y ...] SECONDS | key KEYCODE | tilt X Y Z | type TEXT | screen | quit");
		return 2;
	}
}

/// <summary>
/// Boots the game and runs the Host's commands against it, one a line; tests drive the game through
/// it the same way the console does.
/// </summary>
public class HostRunner
{
	/// <summary>The first build scene, the splash holding StartSceneScript; the game never names it.</summary>
	public const string FirstScene = "StartScene";
	public const float FrameTime = 0.02f;

	readonly TextWriter m_Out;
	readonly bool m_Fast;
	readonly System.Diagnostics.Stopwatch m_Clock = new System.Diagnostics.Stopwatch();
	double m_NextFrame;
	bool m_Booted;

	public HostRunner(TextWriter output, bool fast)
	{
		m_Out = output;
		m_Fast = fast;
	}

	public bool Fast { get { return m_Fast; } }

	/// <summary>Set once a quit command has run.</summary>
	public bool Quitting { get; private set; }

	/// <summary>
	/// Points the engine at the save and asset folders and the scene table, and builds the first scene.
	/// </summary>
	public void Boot(string saveDir, string assetsDir)
	{
		// A clean engine (no objects, inputs, prefs cache or pending loads from an earlier boot in
		// this process).
		Engine.Reset();
		Directory.CreateDirectory(saveDir);
		Engine.PersistentDataPath = Path.GetFullPath(saveDir);
		Engine.AssetsPath = null == assetsDir ? null : Path.GetFullPath(assetsDir);
		if (null == assetsDir || !Directory.Exists(assetsDir)) Print("[host] no assets folder (" + assetsDir + "): the string table and data files will be missing; give one with --assets DIR");
		Engine.Log = Print;
		Engine.SceneBuilder = SceneTable.Build;
		Engine.SceneLoaded += OnSceneLoaded;
		m_Booted = true;
		try
		{
			Engine.Boot(FirstScene);
		}
		catch (Exception e)
		{
			Print("[exception] " + e);
		}
	}

	/// <summary>Stops listening to the engine; the game's objects are left to Engine.Reset.</summary>
	public void Quit()
	{
		if (!m_Booted) return;
		m_Booted = false;
		Engine.SceneLoaded -= OnSceneLoaded;
	}

	void OnSceneLoaded(string name)
	{
		Print("[scene] " + name);
	}

	void Print(string line)
	{
		lock (m_Out)
		{
			m_Out.WriteLine(line);
			m_Out.Flush();
		}
	}

	/// <summary>
	/// The repository's assets/ folder, found by walking up from the current directory, then from
	/// the program's own folder, then from the repository the Host was built from; null if there is
	/// none.
	/// </summary>
	public static string FindAssets()
	{
		string built = null;
		foreach (System.Reflection.AssemblyMetadataAttribute a in typeof(HostRunner).Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false))
		{
			if ("RepositoryDir" == a.Key) built = a.Value;
		}
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory, built })
		{
			if (string.IsNullOrEmpty(start) || !Directory.Exists(start)) continue;
			for (DirectoryInfo dir = new DirectoryInfo(start); null != dir; dir = dir.Parent)
			{
				string assets = Path.Combine(dir.FullName, "assets");
				if (Directory.Exists(assets) && File.Exists(Path.Combine(dir.FullName, "Game.csproj")))
				{
					return assets;
				}
			}
		}
		return Directory.Exists("assets") ? Path.GetFullPath("assets") : null;
	}

	/// <summary>Runs commands until the reader ends or a quit command.</summary>
	public void Run(TextReader input)
	{
		string line;
		while (!Quitting && null != (line = input.ReadLine()))
		{
			Execute(line);
		}
	}

	/// <summary>Runs one command line; returns false for a line that is not a valid command.</summary>
	public bool Execute(string line)
	{
		line = line.Trim();
		if (0 == line.Length || line.StartsWith("#")) return true;
		Print("> " + line);
		m_Clock.Restart();
		m_NextFrame = 0.0;

		string[] parts = line.Split((char[])null, 2, StringSplitOptions.RemoveEmptyEntries);
		string command = parts[0].ToLowerInvariant();
		string rest = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		string[] args = rest.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
		float x, y, seconds;

		switch (command)
		{
		case "wait":
			if (1 != args.Length || !TryFloat(args[0], out seconds)) return Bad("wait SECONDS");
			Wait(seconds);
			return true;
		case "tap":
			if (2 == args.Length && TryFloat(args[0], out x) && TryFloat(args[1], out y))
			{
				Tap(x, y);
				return true;
			}
			if (0 == rest.Length) return Bad("tap X Y | tap NAME");
			return TapName(rest);
		case "hold":
			if (3 != args.Length || !TryFloat(args[0], out x) || !TryFloat(args[1], out y) || !TryFloat(args[2], out seconds))
				return Bad("hold X Y SECONDS");
			Engine.Hold(x, y, seconds);
			Step(Frames(seconds) + InputFrames - 1);
			return true;
		case "drag":
			// drag X1 Y1 X2 Y2 [X3 Y3 ...] SECONDS: one touch whose finger moves through the points.
			if (args.Length < 5 || 0 == args.Length % 2 || !TryFloat(args[args.Length - 1], out seconds)) return Bad("drag X1 Y1 X2 Y2 [X Y ...] SECONDS");
			Vector2[] path = new Vector2[(args.Length - 1) / 2];
			for (int i = 0; i < path.Length; i++)
			{
				if (!TryFloat(args[2 * i], out x) || !TryFloat(args[2 * i + 1], out y)) return Bad("drag X1 Y1 X2 Y2 [X Y ...] SECONDS");
				path[i] = new Vector2(x, y);
			}
			Engine.Drag(path, seconds);
			Step(Frames(seconds) + InputFrames - 1);
			return true;
		case "key":
			KeyCode key;
			if (1 != args.Length || !Enum.TryParse(args[0], true, out key)) return Bad("key KEYCODE (a KeyCode name, e.g. Escape)");
			Engine.Key(key);
			Step(InputFrames);
			return true;
		case "tilt":
			// tilt X Y Z: the device's acceleration (in g) the game reads from now on; flat is 0 0 -1.
			float z;
			if (3 != args.Length || !TryFloat(args[0], out x) || !TryFloat(args[1], out y) || !TryFloat(args[2], out z)) return Bad("tilt X Y Z");
			Engine.Tilt(new Vector3(x, y, z));
			return true;
		case "type":
			Engine.Type(rest);
			Step(1);
			return true;
		case "screen":
			Print(Screenshot());
			return true;
		case "quit":
		case "exit":
			Quitting = true;
			return true;
		default:
			return Bad("unknown command; use wait, tap, hold, drag, key, tilt, type, screen or quit");
		}
	}

	bool Bad(string usage)
	{
		Print("[host] usage: " + usage);
		return false;
	}

	static bool TryFloat(string s, out float value)
	{
		return float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
	}

	static int Frames(float seconds)
	{
		return Math.Max(0, (int)Math.Round(seconds / FrameTime));
	}

	/// <summary>Runs the frames of S seconds of game time.</summary>
	public void Wait(float seconds)
	{
		Step(Frames(seconds));
	}

	/// <summary>
	/// Frames an input command runs: the press and the release, then two more, since the game's
	/// input manager takes its snapshot of the touches after the buttons have read the previous one,
	/// and the scene's driver reads a button after the button has updated.
	/// </summary>
	public const int InputFrames = 4;

	/// <summary>A touch at screen pixels (origin bottom-left) that begins on the next frame and ends on the one after.</summary>
	public void Tap(float x, float y)
	{
		Engine.Tap(x, y);
		Step(InputFrames);
	}

	/// <summary>Taps the centre of the named active object's GUITexture.</summary>
	public bool TapName(string name)
	{
		Vector2 centre;
		if (!FindButton(name, out centre))
		{
			Print("[host] no active GUITexture named '" + name + "'");
			return false;
		}
		Print("[host] tap " + centre.x.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " " + centre.y.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture));
		Tap(centre.x, centre.y);
		return true;
	}

	/// <summary>
	/// The screen centre of an active object's enabled GUITexture, by object name or by a
	/// "Parent/Child" path: the transform's viewport position times the screen size plus the pixel
	/// inset, as GUITexture places itself and cInputButton hit-tests it.
	/// </summary>
	public static bool FindButton(string name, out Vector2 centre)
	{
		centre = Vector2.zero;
		string[] path = name.Split('/');
		GUITexture found = null;
		foreach (GUITexture gt in AllGUITextures())
		{
			if (null == gt || !gt.enabled || !gt.gameObject.active) continue;
			if (!PathMatches(gt.transform, path)) continue;
			found = gt;
			break;
		}
		if (null == found) return false;
		Rect inset = found.pixelInset;
		Vector3 pos = found.transform.position;
		centre = new Vector2(Screen.width * pos.x + inset.x + inset.width * 0.5f,
		                     Screen.height * pos.y + inset.y + inset.height * 0.5f);
		return true;
	}

	/// <summary>
	/// Every GUITexture alive: the engine's FindObjectsOfType where it has one, otherwise those on the
	/// objects the scene table made and their children.
	/// </summary>
	static List<GUITexture> AllGUITextures()
	{
		List<GUITexture> list = new List<GUITexture>();
		System.Reflection.MethodInfo find = typeof(UnityEngine.Object).GetMethod("FindObjectsOfType", new[] { typeof(Type) });
		if (null != find)
		{
			foreach (object o in (Array)find.Invoke(null, new object[] { typeof(GUITexture) }))
			{
				if (o is GUITexture) list.Add((GUITexture)o);
			}
			return list;
		}
		foreach (GameObject go in SceneBuild.Built)
		{
			GUITexture gt = go.GetComponent<GUITexture>();
			if (null != gt && !list.Contains(gt)) list.Add(gt);
		}
		return list;
	}

	static bool PathMatches(Transform t, string[] path)
	{
		for (int i = path.Length - 1; i >= 0; i--)
		{
			if (null == t || t.name != path[i]) return false;
			t = t.parent;
		}
		return true;
	}

	/// <summary>The scene's name and what is on screen now.</summary>
	public string Screenshot()
	{
		return "[screen] " + Application.loadedLevelName + "   (GUITexture insets count from the bottom left, as tap does; GUI.* and Graphics.* rects from the top left: tap y = " + Screen.height + " - y)"
			+ Environment.NewLine + Engine.DescribeScreen().TrimEnd();
	}

	/// <summary>
	/// Runs frames; unless fast, each takes 20 ms of real time so the server stand-in's replies come
	/// in as they would.
	/// </summary>
	public void Step(int frames)
	{
		for (int i = 0; i < frames && !Quitting; i++)
		{
			try
			{
				Engine.Step();
				if (Engine.QuitRequested) Quitting = true;	// Application.Quit ends the program
			}
			catch (Exception e)
			{
				Print("[exception] " + e);
			}
			if (Engine.QuitRequested)
			{
				Print("[host] the game quit (Application.Quit)");
				Quitting = true;
			}
			if (!m_Fast)
			{
				m_NextFrame += FrameTime * 1000.0;
				double ahead = m_NextFrame - m_Clock.Elapsed.TotalMilliseconds;
				if (ahead > 1.0) System.Threading.Thread.Sleep((int)ahead);
			}
		}
	}
}
