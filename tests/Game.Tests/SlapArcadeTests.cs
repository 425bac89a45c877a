using System.IO;
using UnityEngine;
using Xunit;

public class SlapArcadeTests
{
	// The fixture finds assets/ from the working directory, which is the build output when that lies
	// outside the repository.
	public SlapArcadeTests() { Directory.SetCurrentDirectory(Repo()); }
	static string Repo([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..")); }

	/// <summary>
	/// A new player's way to the lobby (splash, Start, the free first baby); then the tutorial that
	/// baby turns on is ended through the game's own code, and after a restart the lobby is in slap mode.
	/// </summary>
	static void ToSlapLobby(GameRun game)
	{
		game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 170\nwait 2\ntap BabyOkBtn\nwait 2\ntap 206 117");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
		cTutorialManager.instance.ResetData();
		PlayerPrefs.SetInt("OlympicMode", 0);
		game.Restart();
		game.Do("wait 8\ntap StartBtn");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
		game.Do("wait 1");
	}

	[Fact]
	public void Scratch()
	{
		string dir = "/tmp/save-slap-base";
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		using (GameRun game = new GameRun(true, dir))
		{
			try { ToSlapLobby(game); } finally {
			File.WriteAllText("/tmp/slap/scratch.log", game.Log.ToString() + "\n" + game.Screen); }
		}
	}
}
