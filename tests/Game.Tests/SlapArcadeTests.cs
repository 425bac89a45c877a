using System;
using UnityEngine;
using Xunit;

/// <summary>Arcade mode of the slap duel: lobby, cheekStadium against the CPU, the result, back.</summary>
public class SlapArcadeTests
{
	// The duel's pads (cheekStadium's scene table), the taunt spot on the own portrait (cCheekControlUI)
	// and the item button (xr_uiSpecialItem), in screen pixels.
	const string Left = "45 45", Right = "125 45", Avoid = "355 45", Attack = "435 45", Taunt = "40 280", Item = "32 214";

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

	/// <summary>Waits for the lobby to answer: its server check (roulette) over and no window open.</summary>
	static void LobbyReady(GameRun game)
	{
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
		game.Do("wait 1");
		Assert.True(game.WaitFor(() => !cNetworkClient.instance.Connected && !cSceneManager.instance.Fading && !cWindowManager.instance.WindowOn, 10));
		game.Do("wait 0.5");
	}

	/// <summary>The lobby's Arcade button, up to the first round.</summary>
	static void Arcade(GameRun game)
	{
		LobbyReady(game);
		game.Do("tap ArcadeBtn");
		Assert.True(game.WaitFor(() => null != Loop() && cheekGameState_e.cgs_game == Loop().GameState, 20));
	}

	/// <summary>Walks in and slaps until the match is over.</summary>
	static void Fight(GameRun game)
	{
		for (int i = 0; i < 300 && cheekGameState_e.cgs_end > Loop().GameState; i++)
		{
			game.Do("hold " + Right + " 0.2\ntap " + Attack + "\nwait 0.3");
		}
		Assert.True(game.WaitFor(() => cheekGameState_e.cgs_result == Loop().GameState, 10));
		game.Do("wait 1");		// the result is worked out on the result state's first frame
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

			// Fighting: a win, its exp and medals credited and shown, and the arcade moves on.
			Arcade(game);
			Fight(game);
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
			LobbyReady(game);
			game.Do("tap ArcadeBtn\nwait 0.5");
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
			string[] pads = { Attack, Avoid, Taunt };
			CheekPlayerState_e[] states = { CheekPlayerState_e.ps_attack, CheekPlayerState_e.ps_avoid, CheekPlayerState_e.ps_taunt };
			for (int i = 0; i < pads.Length; i++)
			{
				Assert.True(game.WaitFor(() => CheekPlayerState_e.ps_idle == me.PlayerState, 5));
				game.Do("tap " + pads[i]);
				Assert.True(game.WaitFor(() => states[i] == me.PlayerState, 0.1f), pads[i] + " " + me.PlayerState);
			}

			// The CPU walks in and slaps; once hurt, the drink is drunk.
			Assert.True(game.WaitFor(() => me.getHealthRate() < me.getMaxHealth(), 30));
			Assert.True(cpu.m_xPosition > -0.6f);
			game.Do("tap " + Item + "\nwait 0.1");
			Assert.True(me.m_UsedItem);
			Assert.Equal(drinks - 1, cClientInfo.instance.GetItemQuantity(13006));
		}
	}

	[Fact]
	public void WinningStageTwoBringsOnTheBossOfStageThree()
	{
		using (GameRun game = new GameRun())
		{
			ToSlapLobby(game);
			cClientInfo.instance.CurStage = 2;		// as a won stage 1 leaves it
			cClientInfo.instance.CanUseTaunt = true;	// a mission's reward: the taunt hint shows
			cClientInfo.instance.WriteDataFile();
			LobbyReady(game);
			game.Do("tap ArcadeBtn\nwait 1\ntap 206 102");			// ARCADE_CONTINUE: yes
			Assert.True(game.WaitFor(() => null != Loop() && cheekGameState_e.cgs_game == Loop().GameState, 20));
			Assert.Equal(2, cGlobalManager.instance.Stage);
			Assert.False(cGlobalManager.instance.BossStage);
			Fight(game);
			Assert.Equal(MatchResult.Win, cGlobalManager.instance.ClientResult);
			Assert.Equal(3, cClientInfo.instance.CurStage);

			// Next: stage 3's boss (bossInfo.dat's first, at rotation 1) talks, then fights with 120% health.
			game.Do("tap NextBtn");
			Assert.True(game.WaitFor(() => null != Loop() && Loop().m_GameUIManager.m_BossTalkUI.Show, 20));
			Assert.True(cGlobalManager.instance.BossStage);
			Assert.Equal(1, cGlobalManager.instance.BossId);
			game.Do("wait 1");
			string screen = game.Screen;
			Assert.Contains("\"Sandbox King\"", screen);
			Assert.True(screen.Contains("I rule this sandbox!") || screen.Contains("shovel") || screen.Contains("Nap time"), screen);
			game.Do("tap 240 200");
			Assert.True(game.WaitFor(() => cheekGameState_e.cgs_game == Loop().GameState, 10));
			Assert.Equal(120f, Loop().m_RightPlayer.getMaxHealth());
			// The boss wears a hat: only the player's portrait gets its face swapped, and the taunt hint blinks.
			game.Do("wait 1");
			Assert.DoesNotContain("at UnityEngine.Engine.", game.Log.ToString());		// no script's exception reaches the engine
		}
	}

	/// <summary>A knock-out on the frame the time runs out ends the round once.</summary>
	[Fact]
	public void AKnockOutOnTheTimeOutFrameEndsOneRound()
	{
		using (GameRun game = new GameRun())
		{
			ToSlapLobby(game);
			Arcade(game);
			int wins = cGlobalManager.instance.m_LeftWin;
			Loop().m_GameUIManager.m_TimerUI.m_CurTime = 0f;			// time is up
			Loop().m_RightPlayer.AddHealthRate(-1000f);				// on the frame the CPU goes down
			game.Do("wait 0.02");
			Assert.Equal(cheekGameState_e.cgs_semiEnd, Loop().GameState);
			Assert.Equal(wins + 1, cGlobalManager.instance.m_LeftWin);
			Assert.Equal(cCheekLoop.MEDAL_WIN_TIMEOVER, cGlobalManager.instance.GotCon);
			Assert.Equal(30, cGlobalManager.instance.WinBonus);
			// The match goes on to a second round.
			Assert.True(game.WaitFor(() => cheekGameState_e.cgs_ready == Loop().GameState, 5));
		}
	}
}
