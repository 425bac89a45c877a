using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class TrainingTests
{
	readonly ITestOutputHelper m_Out;
	public TrainingTests(ITestOutputHelper output) { m_Out = output; }

	static GameRun NewPlayerInLobby()
	{
		GameRun game = new GameRun();
		game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 170\nwait 1\ntap 274 170\nwait 1\ntap 206 117\nwait 6");
		cTutorialManager.instance.State = cTutorialManager.TutorialState.End;
		cTutorialManager.instance.TutorialMode = false;
		game.Restart();
		game.Do("wait 8\ntap StartBtn\nwait 4\ntap ModeChangeBtn\nwait 1");
		return game;
	}

	static void Play(GameRun game, bool clear)
	{
		Vector2 centre;
		Assert.True(game.WaitFor(() => null != UnityEngine.Object.FindObjectOfType(typeof(cPunchLoop)), 10));
		game.Do("wait 0.1");
		for (int i = 0; i < 5000 && !HostRunner.FindButton("ExitBtn", out centre); i++)
		{
			cPunchLoop loop = (cPunchLoop)UnityEngine.Object.FindObjectOfType(typeof(cPunchLoop));
			cPunchObject target = loop.m_ObjectManager.CurPunch;
			if (clear && null != target && PunchPlayerState_e.ps_idle == loop.m_Player.PlayerState)
			{
				bool punch = cPunchObjectManager.PunchType_e.pt_punch == target.Type || cPunchObjectManager.PunchType_e.pt_punch2 == target.Type;
				if (punch && cPunchObject.PunchState_e.ps_up == target.State && target.animation.IsPlaying("attack"))
				{
					game.Do("tap AvoidBtn");
					continue;
				}
				if (cPunchObjectManager.PunchType_e.pt_bomb != target.Type && cPunchObjectManager.PunchType_e.pt_punch != target.Type
					&& cPunchObject.PunchState_e.ps_stay == target.State)
				{
					game.Do("tap AttackBtn");
					continue;
				}
			}
			game.Do("wait 0.02");
		}
	}

	[Fact]
	public void Explore()
	{
		GameRun game = NewPlayerInLobby();
		try
		{
			game.Do("tap TrainingBtn\nwait 1\ntap 196 171\nwait 1\ntap 240 126\nwait 1\ntap 125 171");
			Play(game, true);
			game.Do("wait 1\ntap 160 127\nwait 1\ntap NextBtn\nwait 3");
			Play(game, false);
			game.Do("wait 1\ntap RetryBtn\nwait 3");
			m_Out.WriteLine("scene " + game.Scene + " stage " + cGlobalManager.instance.Stage);
			Play(game, true);
			game.Do("wait 1\nscreen");
			m_Out.WriteLine("exp " + cClientInfo.instance.Exp + " con " + cClientInfo.instance.Con + " stage " + cGlobalManager.instance.Stage + " diff " + cClientInfo.instance.TrainingDifficulty + " win " + cWindowManager.instance.Name);
		}
		finally
		{
			System.IO.File.WriteAllText("/tmp/training/game.log", game.Log.ToString());
			game.Dispose();
		}
	}
}
