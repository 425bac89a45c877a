using System;
using UnityEngine;
using Xunit;

/// <summary>
/// Training (cPunchLoop in the portrait punchScene), reached from the lobby as a new player
/// reaches it, and played through the Host's taps on the avoid and attack pads.
/// </summary>
public class TrainingTests
{
	// Taps on the lobby's course choice (TRAINING_SELECT, GUI-drawn) and on the portrait popups.
	const string EasyCourse = "tap 125 171", NormalCourse = "tap 196 171", LockedOk = "tap 240 126";
	const string MissionOk = "tap 160 127", UnlockOk = "tap 160 157";

	/// <summary>
	/// A new player: splash, character creation, the free first baby. The first baby starts the
	/// tutorial (sports events, other scenes' job): it is ended as its last window ends it, and the
	/// game started again; the lobby is then switched to slap mode, where Training is.
	/// </summary>
	internal static GameRun NewPlayerInLobby()
	{
		GameRun game = new GameRun();
		game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 170\nwait 1\ntap 274 170\nwait 1\ntap 206 117\nwait 6");
		Assert.Equal("stageScene", game.Scene);
		cTutorialManager.instance.State = cTutorialManager.TutorialState.End;
		cTutorialManager.instance.TutorialMode = false;
		game.Restart();
		game.Do("wait 8\ntap StartBtn\nwait 4\ntap ModeChangeBtn\nwait 1");
		return game;
	}

	/// <summary>
	/// Plays one course until its result panel is in: to clear, as a player watching the targets
	/// does (avoid a punch as it swings, attack a target that stays up, leave bombs alone); to
	/// fail, without touching anything.
	/// </summary>
	static void Play(GameRun game, bool clear)
	{
		Vector2 centre;
		Assert.True(game.WaitFor(() => "punchScene" == game.Scene, 10));
		game.Do("wait 0.1");
		for (int i = 0; i < 5000 && !HostRunner.FindButton("ExitBtn", out centre); i++)
		{
			cPunchLoop loop = (cPunchLoop)UnityEngine.Object.FindObjectOfType(typeof(cPunchLoop));
			cPunchObject target = loop.m_ObjectManager.CurPunch;
			string tap = "wait 0.02";
			if (clear && null != target && PunchPlayerState_e.ps_idle == loop.m_Player.PlayerState)
			{
				bool punch = cPunchObjectManager.PunchType_e.pt_punch == target.Type || cPunchObjectManager.PunchType_e.pt_punch2 == target.Type;
				if (punch && cPunchObject.PunchState_e.ps_up == target.State && target.animation.IsPlaying("attack")) tap = "tap AvoidBtn";
				else if ((cPunchObjectManager.PunchType_e.pt_stay == target.Type || cPunchObjectManager.PunchType_e.pt_punch2 == target.Type)
					&& cPunchObject.PunchState_e.ps_stay == target.State) tap = "tap AttackBtn";
			}
			game.Do(tap);
		}
		game.Do("wait 1");
	}

	[Fact]
	public void ACourseIsClearedFailedRetriedAndUnlocksTheNext()
	{
		using (GameRun game = NewPlayerInLobby())
		{
			// The normal course is locked for a new player; OK goes back to the choice.
			game.Do("tap TrainingBtn\nwait 1\n" + NormalCourse + "\nwait 1");
			Assert.Contains(cTextManager.instance.GetString(gameString_e.TRAINING_LOCKED), game.Screen);
			game.Do(LockedOk + "\nwait 1");
			Assert.Contains("select-easy-btn", game.Screen);

			// Easy course, stage 1: cleared without a miss gives 5 exp and 10 × 0.3 × 2 = 6 medals.
			game.Do(EasyCourse);
			Play(game, true);
			Assert.Equal(1, cClientInfo.instance.TrainingMaxLevel);
			Assert.Contains("CompletedUI", game.Screen);
			Assert.Contains("TotalScore \"5\"", game.Screen);
			Assert.Contains("ConImage/num6_text", game.Screen);
			Assert.Equal(5, cClientInfo.instance.Exp);
			Assert.Equal(6, cGlobalManager.instance.GotCon);
			Assert.Equal(1, cClientInfo.instance.TrainingPerfectCount);

			// Next: stage 2. Left alone, the life counter runs down to game over; nothing is added.
			int medals = cClientInfo.instance.Con;
			game.Do(MissionOk + "\nwait 1\ntap NextBtn\nwait 3");
			Assert.Equal(2, cGlobalManager.instance.Stage);
			Play(game, false);
			Assert.Contains("GameOverUI", game.Screen);
			Assert.Contains("Stage \"2\"", game.Screen);
			Assert.DoesNotContain("NextBtn", game.Screen);
			Assert.Equal(5, cClientInfo.instance.Exp);
			Assert.Equal(medals, cClientInfo.instance.Con);

			// Retry plays stage 2 again; clearing it unlocks the normal course.
			game.Do("tap RetryBtn\nwait 3");
			Assert.Equal(2, cGlobalManager.instance.Stage);
			Play(game, true);
			Assert.Equal(10, cClientInfo.instance.Exp);
			Assert.Equal(1, cClientInfo.instance.TrainingDifficulty);
			Assert.Equal("UNLOCK_LEVEL", cWindowManager.instance.Name);

			// Exit to the lobby; the normal course now starts at stage 3.
			game.Do(UnlockOk + "\nwait 1");
			while (cWindowManager.instance.WindowOn) game.Do(MissionOk + "\nwait 1");
			game.Do("tap ExitBtn\nwait 4");
			Assert.Equal("stageScene", game.Scene);
			game.Do("tap TrainingBtn\nwait 1\n" + NormalCourse + "\nwait 3");
			Assert.Equal("punchScene", game.Scene);
			Assert.Equal(3, cGlobalManager.instance.Stage);
		}
	}

	[Fact]
	public void AnExpBoosterRaisesTheTrainingExp()
	{
		using (GameRun game = NewPlayerInLobby())
		{
			// The EXP Booster (+50 %), held as if bought: stage 1's 5 exp becomes 7.
			cClientInfo.instance.BuyItem(13002, DateTime.Now);
			Assert.Equal(1.5f, cClientInfo.instance.ItemExpRatio);
			game.Do("tap TrainingBtn\nwait 1\n" + EasyCourse);
			Play(game, true);
			Assert.Equal(7, cClientInfo.instance.Exp);
			Assert.Contains("TotalScore \"7\"", game.Screen);
		}
	}
}
