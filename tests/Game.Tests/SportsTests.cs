using System;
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

	static string State()
	{
		xr_GameData d = xr_GameData.instance;
		return string.Format("t={0:0.00} main={1} timer={2:0.00}/{3} p.z={4:0.0} p.pow={5:0.00} p.s={6}/{17}/{18}/{19}/{24} p.time={7:0.00} n.z={8:0.0} n.s={9}/{20} win={10} rec={11} compl={12} fail={13} res={14} tover={15} ready={16} rope={21:0} wc={22}/{23}",
			Engine.Now, d.mainState, d.mainTimer, d.mainTimerMax, d.player.position.z, d.player.powerRate, d.player.state, d.player.time,
			d.npc.position.z, d.npc.state, d.win, d.record, d.completed, d.failed, d.result, d.timeOver, d.ready,
			d.player.jState, d.player.rState, d.player.bState, d.npc.jState, d.ropeAngle, d.player.winCount, d.npc.winCount, d.player.oState + "/" + d.player.oStateTarget);
	}

	static string Rewards()
	{
		cClientInfo c = cClientInfo.instance;
		return "exp=" + c.Exp + " con=" + c.Con + " run=" + c.RunBestTime + " jump=" + c.JumpRopeBestCount + " octo=" + c.OctoBestCount + " rhino=" + c.RhinoBestDistance
			+ " bal=" + c.BalanceBestTime + " stage=" + c.SportsCurStage;
	}

	static StringWriter s_Log;

	static void Explore(string scene, string pick, string input, int rounds, Action<GameRun> play = null)
	{
		string dir = "/tmp/sports/explore";
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		foreach (string f in Directory.GetFiles("/tmp/save-sports-base")) { Directory.CreateDirectory(dir); File.Copy(f, Path.Combine(dir, Path.GetFileName(f))); }
		StringWriter log = s_Log = new StringWriter();
		using (GameRun game = new GameRun(true, dir))
		{
			try
			{
				game.Do("wait 8\ntap StartBtn\nwait 3");
				log.WriteLine("start " + Rewards());
				game.Do("tap ChallengeBtn\nwait 1\n" + pick);
				Assert.True(game.WaitFor(() => scene == game.Scene, 10));
				for (int i = 0; i < rounds && MAINSTATE.sMAIN_END != xr_GameData.instance.mainState; i++)
				{
					log.WriteLine(State());
					if (null != play) play(game); else game.Do(input);
				}
				log.WriteLine(State());
				log.WriteLine("end " + Rewards());
				log.WriteLine(game.Screen);
				game.Do("wait 2"); if (cWindowManager.instance.WindowOn) game.Do("tap 240 47\nwait 1");
				log.WriteLine("window=" + cWindowManager.instance.WindowOn + " " + cWindowManager.instance.Name);
				game.Do("tap ExitBtn");
				game.WaitFor(() => "stageScene" == game.Scene, 5);
				log.WriteLine("scene=" + game.Scene);
			}
			finally { File.WriteAllText("/tmp/sports/explore.log", log.ToString() + "\n----\n" + game.Log.ToString() + "\n" + game.Screen); }
		}
	}

	[Fact] public void ExploreG1() { Explore("G1_Sprint", "tap 90 179", "tap 60 60\ntap 420 60\ntap 60 60\ntap 420 60\ntap 60 60\ntap 420 60\ntap 240 50", 60); }
	[Fact] public void ExploreG2() { Explore("G2_JumpRope", "tap 165 179", "wait 0.5", 200, g =>
	{
		if (MAINSTATE.sMAIN_PLAY != xr_GameData.instance.mainState || xr_GameData.instance.record >= 15) { g.Do("wait 0.5"); return; }
		g.WaitFor(() => { float a = xr_GameData.instance.ropeAngle; return (a > 15 && a < 40) || (a > 320 && a < 345); }, 5);
		g.Do("tap 60 60");
		for (int f = 0; f < 30; f++) { s_Log.WriteLine(string.Format("  a={0:0} j={1} rec={2} pow={3:0.00} dir={4} sp={5}", xr_GameData.instance.ropeAngle, xr_GameData.instance.player.jState, xr_GameData.instance.record, xr_GameData.instance.player.powerRate, xr_GameData.instance.ropeDir, xr_GameData.instance.ropeSpeed)); g.Do("wait 0.02"); }
		g.WaitFor(() => { float a = xr_GameData.instance.ropeAngle; return a > 60 && a < 300; }, 5);
	}); }
	static string Circles(int laps, float seconds)
	{
		string d = "drag";
		for (int i = 0; i <= 12 * laps; i++) d += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0:0} {1:0}", 240 + 90 * Math.Cos(i * Math.PI / 6), 170 + 90 * Math.Sin(i * Math.PI / 6));
		return d + " " + seconds.ToString(System.Globalization.CultureInfo.InvariantCulture);
	}

	[Fact] public void ExploreG3() { Explore("G3_Octopus", "tap 315 179", "wait 0.5", 200, g =>
	{
		if (MAINSTATE.sMAIN_PLAY != xr_GameData.instance.mainState || xr_GameData.instance.record >= 3) { g.Do("wait 0.5"); return; }
		if (xr_GameData.instance.player.powerRate > 0.99f) g.Do("tap 240 50"); else g.Do(Circles(6, 1));
	}); }
	[Fact] public void ExploreG4() { Explore("G4_Rhino", "tap 240 179", "wait 0.5", 200, g =>
	{
		s_Log.WriteLine("   order=" + xr_GameData.instance.playerOrder + " r=" + xr_GameData.instance.player.rState + "/" + xr_GameData.instance.npc.rState + " rec=" + xr_GameData.instance.rhinoRecord[0] + "," + xr_GameData.instance.rhinoRecord[1] + " rec2=" + xr_GameData.instance.rhinoRecord2[0] + "," + xr_GameData.instance.rhinoRecord2[1] + " floor=" + xr_GameData.instance.floorAngle + " pow=" + xr_GameData.instance.player.powerRate);
		if (MAINSTATE.sMAIN_PLAY != xr_GameData.instance.mainState || 0 != xr_GameData.instance.playerOrder) { g.Do("wait 0.5"); return; }
		if (xr_GameData.instance.player.powerRate > 0.9f && xr_GameData.instance.floorAngle > 20 && xr_GameData.instance.floorAngle < 30) g.Do("tap 240 50"); else g.Do("tap 60 60\ntap 420 60");
	}); }
	[Fact] public void ExploreG5() { Explore("G5_Balance", "tap 390 179", Environment.GetEnvironmentVariable("SPORTS_INPUT") ?? "wait 0.5", 120); }
}
