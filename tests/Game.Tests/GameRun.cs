using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The game started as README's start command starts it (the Host, its scene table, the splash),
/// on a data folder of its own, and driven by the Host's commands.
/// </summary>
public sealed class GameRun : IDisposable
{
	public readonly StringWriter Log = new StringWriter();
	public readonly string SaveDir;
	readonly bool m_Fast;
	HostRunner m_Runner;

	public GameRun(bool fast = true, string saveDir = null)
	{
		m_Fast = fast;
		SaveDir = saveDir ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Start();
	}

	void Start()
	{
		Engine.Reset();
		m_Runner = new HostRunner(Log, m_Fast);
		m_Runner.Boot(SaveDir, HostRunner.FindAssets());
	}

	void Stop()
	{
		// The client's UDP port stays bound until it disconnects.
		cNetworkClient client = UnityEngine.Object.FindObjectOfType(typeof(cNetworkClient)) as cNetworkClient;
		if (null != client) client.DisconnectFromServer();
		m_Runner.Quit();
		Engine.Reset();
	}

	/// <summary>Runs Host commands, one a line.</summary>
	public void Do(string script)
	{
		foreach (string line in script.Split('\n'))
		{
			Assert.True(m_Runner.Execute(line), "bad command: " + line);
		}
	}

	/// <summary>Runs frames until the condition holds; false if it did not within the time.</summary>
	public bool WaitFor(Func<bool> condition, float seconds)
	{
		for (float t = 0; t < seconds; t += HostRunner.FrameTime)
		{
			if (condition()) return true;
			m_Runner.Step(1);
		}
		return condition();
	}

	public string Scene { get { return Application.loadedLevelName; } }
	public string Screen { get { return m_Runner.Screenshot(); } }

	/// <summary>Quits and starts the game again on the same data folder.</summary>
	public void Restart()
	{
		Stop();
		Start();
	}

	public void Dispose()
	{
		Stop();
	}
}
