using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>Arcade mode of the slap duel: lobby, cheekStadium against the CPU, the result, back.</summary>
public class SlapArcadeTests
{
	// The fixture finds assets/ from the working directory, which is the build output when that lies
	// outside the repository.
	public SlapArcadeTests() { Directory.SetCurrentDirectory(Repo()); }
	static string Repo([System.Runtime.CompilerServices.CallerFilePath] string file = "") { return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(file), "..", "..")); }

	// The duel's pads (cheekStadium's scene table) and the item button (xr_uiSpecialItem), in screen pixels.
	const string Left = "45 45", Right = "125 45", Attack = "435 45";

	/// <summary>
	/// A new player's way to the lobby (splash, Start, the free first baby); the tutorial that baby
	/// turns on is ended through the game's own code, and after a restart the lobby is in slap mode.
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
	}

	static cCheekLoop Loop() { return UnityEngine.Object.FindObjectOfType(typeof(cCheekLoop)) as cCheekLoop; }

	/// <summary>The lobby's Arcade button (it answers once the lobby's server check is over), up to the first round.</summary>
	static void Arcade(GameRun game)
	{
		Assert.True(game.WaitFor(() => !cNetworkClient.instance.Connected && !cSceneManager.instance.Fading, 10));
		game.Do("wait 1\ntap ArcadeBtn");
		bool ok = game.WaitFor(() => null != Loop() && cheekGameState_e.cgs_game == Loop().GameState, 20);
		if (!ok) File.WriteAllText("/tmp/slap/fail.log", game.Log.ToString() + game.Screen);
		Assert.True(ok);
	}

	/// <summary>Walks in and slaps until the match is over.</summary>
	static void Fight(GameRun game)
	{
		for (int i = 0; i < 300 && cheekGameState_e.cgs_end > Loop().GameState; i++)
		{
			game.Do("hold " + Right + " 0.2\ntap " + Attack + "\nwait 0.3");
		}
	}

	[Fact]
	public void ALostAndAWonMatchRunToTheResultAndBackToTheLobby()
	{
		using (GameRun game = new GameRun())
		{
			ToSlapLobby(game);
			int exp = cClientInfo.instance.Exp, con = cClientInfo.instance.Con;

			// Standing still: the CPU slaps the player out, and nothing is credited.
			Arcade(game);
			Assert.True(game.WaitFor(() => cheekGameState_e.cgs_result == Loop().GameState, 90));
			game.Do("wait 1");
			Assert.Equal(MatchResult.Lose, cGlobalManager.instance.ClientResult);
			Assert.Contains("GameOver", game.Screen);
			Assert.Equal(exp, cClientInfo.instance.Exp);
			Assert.Equal(con, cClientInfo.instance.Con);
			Assert.Equal(1, cClientInfo.instance.CurStage);
			game.Do("tap ExitBtn");
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));

			// Fighting: a win, its exp and medals credited and shown, and the arcade moves on.
			Arcade(game);
			Fight(game);
			Assert.True(game.WaitFor(() => cheekGameState_e.cgs_result == Loop().GameState, 10));
			game.Do("wait 2");
			Assert.Equal(MatchResult.Win, cGlobalManager.instance.ClientResult);
			int score = cGlobalManager.instance.TotalScore, medals = cGlobalManager.instance.GotCon;
			Assert.True(score > 50 && medals == 9, score + " " + medals);		// stage 1: 30 medals × 0.3, with two KO wins
			Assert.Equal(exp + score, cClientInfo.instance.Exp);
			Assert.Equal(con + medals, cClientInfo.instance.Con);
			Assert.Equal(2, cClientInfo.instance.CurStage);
			string screen = game.Screen;
			Assert.Contains("TotalScore \"" + cClientInfo.instance.Exp + "\"", screen);
			Assert.Contains("ConImage/num" + medals + "_text", screen);
			Assert.Contains("NextBtn", screen);

			game.Do("tap ExitBtn");
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
			Assert.True(game.WaitFor(() => !cNetworkClient.instance.Connected && !cSceneManager.instance.Fading, 10));
			game.Do("wait 1\ntap ArcadeBtn\nwait 0.5");
			Assert.Equal("ARCADE_CONTINUE", cWindowManager.instance.Name);
			Assert.Contains("Stage 2", game.Screen);
		}
	}
	[Fact]
	public void EachPadDrivesThePlayersBabyWhileTheCpuFightsBack()
	{
		using (GameRun game = new GameRun())
		{
			ToSlapLobby(game);
			cClientInfo.instance.CanUseTaunt = true;					// a mission's reward
			cClientInfo.instance.BuyItem(13006, DateTime.Now);			// the energy drink (specialInfo)
			int drinks = cClientInfo.instance.GetItemQuantity(13006);
			Arcade(game);
			cCheekPlayer me = Loop().m_LeftPlayer, cpu = Loop().m_RightPlayer;

			// The left fighter stands on the +x side: the right pad walks it toward the CPU.
			float x = me.m_xPosition;
			game.Do("hold " + Right + " 0.3");
			Assert.True(me.m_xPosition < x);
			x = me.m_xPosition;
			game.Do("hold " + Left + " 0.3");
			Assert.True(me.m_xPosition > x);
			foreach (string pad in new[] { Attack, "355 45", "40 280" })		// attack, avoid, taunt (the own portrait)
			{
				CheekPlayerState_e state = Attack == pad ? CheekPlayerState_e.ps_attack : "40 280" == pad ? CheekPlayerState_e.ps_taunt : CheekPlayerState_e.ps_avoid;
				Assert.True(game.WaitFor(() => CheekPlayerState_e.ps_idle == me.PlayerState, 5));
				game.Do("tap " + pad);
				Assert.True(game.WaitFor(() => state == me.PlayerState, 0.1f), pad + " " + me.PlayerState);
			}

			// The CPU walks in and slaps; once hurt, the drink is drunk.
			Assert.True(game.WaitFor(() => me.getHealthRate() < me.getMaxHealth(), 30));
			Assert.True(cpu.m_xPosition > -0.6f);
			game.Do("tap 32 214\nwait 0.1");
			Assert.True(me.m_UsedItem);
			Assert.Equal(drinks - 1, cClientInfo.instance.GetItemQuantity(13006));
		}
	}
}
