using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class TutorialMissionTests
{
	/// <summary>A new player takes the free first baby, which turns the tutorial on and opens the lobby.</summary>
	static void NewPlayer(GameRun game)
	{
		game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 171\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
	}

	/// <summary>Closes the event's help window, then plays (left and right pads, centre button) until the event ends.</summary>
	static void PlaySportsEvent(GameRun game, string taps)
	{
		game.Do("wait 8\ntap 240 27\nwait 4");
		for (int i = 0; i < 200 && MAINSTATE.sMAIN_END != xr_GameData.instance.mainState; i++) game.Do(taps);
		Assert.Equal(MAINSTATE.sMAIN_END, xr_GameData.instance.mainState);
	}

	static void Sprint(GameRun game)
	{
		PlaySportsEvent(game, "tap 60 30\ntap 420 30\ntap 60 30\ntap 420 30\ntap 60 30\ntap 420 30\ntap 240 90");
	}

	[Fact]
	public void TutorialLeadsFromTheFirstBabyToItsEndAndResumesAfterAQuit()
	{
		using (GameRun game = new GameRun())
		{
			NewPlayer(game);
			Assert.True(game.WaitFor(() => game.Screen.Contains("Let's play the arcade!"), 5));
			game.Do("wait 2\ntap 240 82\nwait 1\ntap ArcadeBtn");
			Assert.True(game.WaitFor(() => "G1_Sprint" == game.Scene, 10));
			Sprint(game);
			Assert.Equal(cTutorialManager.TutorialState.ArcadeStage2, cTutorialManager.instance.State);

			// Quit half way: the next start offers to go on, at the second stage.
			game.Restart();
			game.Do("wait 8\ntap StartBtn");
			Assert.True(game.WaitFor(() => game.Screen.Contains("Welcome back!"), 10));
			game.Do("wait 2\ntap 240 82\nwait 1\ntap ArcadeBtn");
			Assert.True(game.WaitFor(() => "G4_Rhino" == game.Scene, 10));
			PlaySportsEvent(game, "tap 60 30\ntap 420 30\ntap 60 30\ntap 420 30\ntap 240 90");
			// The throw clears the rhino record mission: its window holds the result buttons until closed.
			game.Do("wait 3\ntap 240 47\nwait 1\ntap NextBtn");
			Assert.True(game.WaitFor(() => "cheekStadium" == game.Scene, 10));
			game.Do("wait 8\ntap 240 27\nwait 6");
			for (int i = 0; i < 400 && !game.Screen.Contains("GUITexture ExitBtn"); i++) game.Do("tap 435 45\nwait 0.2");
			Assert.Equal(cTutorialManager.TutorialState.ArcadeClear, cTutorialManager.instance.State);

			// Back in the lobby: the clear, the medal gift, then the item purchase in the shop.
			// The player has gone up a level: its window holds the Exit button until closed.
			game.Do("wait 4\ntap 240 102\nwait 1\ntap ExitBtn");
			Assert.True(game.WaitFor(() => game.Screen.Contains("Arcade cleared!"), 10));
			int con = cClientInfo.instance.Con;
			game.Do("wait 2\ntap 240 82\nwait 1");
			Assert.Contains("Here are 1000 medals.", game.Screen);
			Assert.Equal(con + 1000, cClientInfo.instance.Con);
			game.Do("tap 240 117\nwait 1\ntap ItemBtn\nwait 2\ntap 399 121\nwait 2\ntap 274 175\nwait 1\ntap 274 175\nwait 1\ntap 206 117\nwait 1");
			Assert.Contains(8000, cClientInfo.instance.Parts);
			Assert.Equal(con, cClientInfo.instance.Con);
			Assert.Equal(cTutorialManager.TutorialState.ItemPurchaseComplete, cTutorialManager.instance.State);

			game.Do("tap BackBtn\nwait 2\ntap BackBtn\nwait 2");
			Assert.Contains("You finished the tutorial.", game.Screen);
			game.Do("tap 240 82\nwait 1\ntap 240 37\nwait 1");
			Assert.Contains("Play one more game?", game.Screen);
			game.Do("tap 206 82");
			Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 10));
			game.Do("wait 2");
			Assert.Contains("Mission completion", game.Screen);
			Assert.False(cTutorialManager.instance.TutorialMode);
			Assert.Equal(cTutorialManager.TutorialState.End, cTutorialManager.instance.State);
		}
	}

	[Fact]
	public void WinningTheFirstArcadeStageCompletesAMissionWhoseRewardStays()
	{
		using (GameRun game = new GameRun())
		{
			NewPlayer(game);
			game.Do("wait 3\ntap 240 82\nwait 1\ntap ArcadeBtn");
			Assert.True(game.WaitFor(() => "G1_Sprint" == game.Scene, 10));
			int con = cClientInfo.instance.Con;
			Sprint(game);
			Assert.True(game.WaitFor(() => game.Screen.Contains("Sports arcade stages") && game.Screen.Contains("mission-complete-text"), 5));
			Assert.Contains(16, cClientInfo.instance.ClearMission);
			Assert.True(cClientInfo.instance.Con >= con + 500);
			con = cClientInfo.instance.Con;

			game.Restart();
			game.Do("wait 8");
			Assert.Contains(16, cClientInfo.instance.ClearMission);
			Assert.Equal(con, cClientInfo.instance.Con);
			game.Do("tap MissionBtn\nwait 2\ntap SportsBtn\nwait 1");
			Assert.Contains("Sports arcade stages", game.Screen);
			Assert.Contains("MissionUI/CompleteMark", game.Screen);
		}
	}

	/// <summary>
	/// The dash, dash-attack and taunt missions unlock their skill once met, are rewarded only once,
	/// and the unlocks are kept by the next start.
	/// </summary>
	[Fact]
	public void SkillMissionsUnlockOnceAndTheUnlocksStay()
	{
		using (GameRun game = new GameRun())
		{
			NewPlayer(game);
			cClientInfo.instance.AttackCount = 100;
			cClientInfo.instance.AvoidCount = 100;
			cClientInfo.instance.PerfectCount = 3;
			List<int> cleared = cMissionManager.instance.CheckMissionComplete();
			Assert.Equal(new[] { 2, 3, 4 }, cleared);
			Assert.Empty(cMissionManager.instance.CheckMissionComplete());

			game.Restart();
			game.Do("wait 8");
			Assert.True(cClientInfo.instance.CanUseDash);
			Assert.True(cClientInfo.instance.CanUseDashAttack);
			Assert.True(cClientInfo.instance.CanUseTaunt);
		}
	}
}
