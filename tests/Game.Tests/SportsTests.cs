using System.IO;
using UnityEngine;
using Xunit;

public class SportsTests
{
	/// <summary>
	/// A new player's way to the lobby (splash, Start, the free first baby, which turns sports mode
	/// on); the tutorial that baby starts is ended through the game's own code, and after a restart
	/// the lobby is in sports mode.
	/// </summary>
	static void ToSportsLobby(GameRun game)
	{
		game.Do("wait 8\ntap StartBtn\nwait 1\ntap 274 170\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
		game.Do("wait 1");
		Assert.Equal(1, PlayerPrefs.GetInt("OlympicMode"));
		cTutorialManager.instance.State = cTutorialManager.TutorialState.End;
		cTutorialManager.instance.TutorialMode = false;
		game.Restart();
		game.Do("wait 8\ntap StartBtn");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
		game.Do("wait 1");
	}

	[Fact]
	public void Scratch()
	{
		string dir = "/tmp/save-sports-base";
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		using (GameRun game = new GameRun(true, dir))
		{
			try { ToSportsLobby(game); }
			finally { File.WriteAllText("/tmp/sports/scratch.log", game.Log.ToString() + "\n" + game.Screen); }
		}
	}
}
