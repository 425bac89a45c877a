using System;
using UnityEngine;
using Xunit;

/// <summary>
/// The in-game pause menu (cPauseUI): the pause button or Escape opens "MENU" and holds the game,
/// its option panel's toggles change the sound and vibration settings, No resumes and Yes quits to
/// the lobby. Played in training, a slap duel and a sports event, reached as a new player does.
/// </summary>
public class PauseTests
{
	// The MENU window's Yes and No, GUI-drawn at the screen's centre.
	const string Yes = "tap 206 126", No = "tap 274 126", PortraitYes = "tap 126 206", PortraitNo = "tap 194 206";

	static bool MenuOpen()
	{
		return cWindowManager.instance.WindowOn && "MENU" == cWindowManager.instance.Name && 0.2f == AudioListener.volume;
	}

	static bool MenuClosed()
	{
		return !cWindowManager.instance.WindowOn && 1f == AudioListener.volume;
	}

	[Fact]
	public void TrainingPausesResumesAndQuits()
	{
		using (GameRun game = TrainingTests.NewPlayerInLobby())
		{
			game.Do("tap TrainingBtn\nwait 1\ntap 125 171");
			cPunchObjectManager targets = null;
			Assert.True(game.WaitFor(() => null != (targets = (cPunchObjectManager)UnityEngine.Object.FindObjectOfType(typeof(cPunchObjectManager))) && null != targets.CurPunch, 20));
			Assert.True(game.WaitFor(() => null == targets.CurPunch, 5));

			// Paused between two targets: none comes while the menu is up.
			game.Do("tap PauseUI\nwait 3");
			Assert.True(MenuOpen());
			Assert.True(null == targets.CurPunch);
			game.Do("tap BGM\nwait 0.5");
			Assert.Equal(0, cClientInfo.instance.BGM);

			game.Do(PortraitNo + "\nwait 0.5");
			Assert.True(MenuClosed());
			Assert.True(game.WaitFor(() => null != targets.CurPunch, 2));

			game.Do("key Escape\nwait 1");
			Assert.True(MenuOpen());
			game.Do(PortraitYes + "\nwait 4");
			Assert.Equal("stageScene", game.Scene);

			// The setting stays: saved, and shown by the toggle the next time.
			game.Restart();
			Assert.Equal(0, cClientInfo.instance.BGM);
			game.Do("wait 8\ntap StartBtn\nwait 4\ntap TrainingBtn\nwait 1\ntap 125 171\nwait 5\ntap PauseUI\nwait 1");
			Assert.Contains("GUITexture BGM texture=BGM/Textures0", game.Screen);
		}
	}

	[Fact]
	public void ASlapDuelPausesResumesAndQuits()
	{
		using (GameRun game = TrainingTests.NewPlayerInLobby())
		{
			game.Do("tap ArcadeBtn");
			cTimerUI timer = null;
			Assert.True(game.WaitFor(() => null != (timer = (cTimerUI)UnityEngine.Object.FindObjectOfType(typeof(cTimerUI))) && timer.m_PlayTimer, 30));
			game.Do("wait 1\nkey Escape\nwait 1");
			Assert.True(MenuOpen());
			float time = timer.m_CurTime;
			game.Do("wait 2\ntap Effect\nwait 0.5");
			Assert.Equal(time, timer.m_CurTime);
			Assert.Equal(0, cClientInfo.instance.Effect);

			game.Do(No + "\nwait 1");
			Assert.True(MenuClosed());
			Assert.True(timer.m_CurTime < time);

			game.Do("tap PauseUI\nwait 1");
			Assert.True(MenuOpen());
			game.Do(Yes + "\nwait 4");
			Assert.Equal("stageScene", game.Scene);
		}
	}

	[Fact]
	public void ASportsEventPausesResumesAndQuits()
	{
		using (GameRun game = TrainingTests.NewPlayerInLobby())
		{
			// Sports mode, Challenge, 100 m.
			game.Do("tap ModeChangeBtn\nwait 1\ntap ChallengeBtn\nwait 1\ntap 90 179");
			Assert.True(game.WaitFor(() => "G1_Sprint" == game.Scene, 10));
			game.Do("wait 8");
			game.Do("tap pauseUI\nwait 1");
			Assert.True(MenuOpen());
			Assert.True(xr_GameData.instance.pause);
			float time = xr_GameData.instance.mainTimer;
			game.Do("wait 2\ntap Vibration\nwait 0.5");
			Assert.Equal(time, xr_GameData.instance.mainTimer);
			Assert.Equal(0, cClientInfo.instance.Vibration);

			game.Do(No + "\nwait 1");
			Assert.True(MenuClosed());
			Assert.False(xr_GameData.instance.pause);
			Assert.NotEqual(time, xr_GameData.instance.mainTimer);

			game.Do("key Escape\nwait 1");
			Assert.True(MenuOpen());
			game.Do(Yes + "\nwait 4");
			Assert.Equal("stageScene", game.Scene);
		}
	}

	[Fact]
	public void InTheTutorialTheMenuOnlyResumes()
	{
		using (GameRun game = new GameRun())
		{
			// A new player's first baby starts the tutorial; its first event is the 100 m.
			game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 170\nwait 1\ntap 274 170\nwait 1\ntap 206 117\nwait 6");
			game.Do("tap 240 82\nwait 1\ntap ArcadeBtn");
			Assert.True(game.WaitFor(() => "G1_Sprint" == game.Scene, 10));
			game.Do("wait 8\ntap 240 27\nwait 3\nkey Escape\nwait 1");
			Assert.True(MenuOpen());
			Assert.Contains(cTextManager.instance.GetString(gameString_e._MESSAGE_GAME_TUTORIALCLEAR_STAGE_RETURE_), game.Screen);
			Assert.DoesNotContain("common-no-btn", game.Screen);

			game.Do("tap 240 126\nwait 4");
			Assert.Equal("G1_Sprint", game.Scene);
			Assert.True(MenuClosed());
			Assert.False(xr_GameData.instance.pause);
		}
	}

	[Fact]
	public void AnAppResumeOpensTheMenuButNotTheFirst()
	{
		using (GameRun game = TrainingTests.NewPlayerInLobby())
		{
			game.Do("tap TrainingBtn\nwait 1\ntap 125 171\nwait 8");
			Engine.Pause(true);
			Engine.Pause(false);
			game.Do("wait 1");
			Assert.False(cWindowManager.instance.WindowOn);

			Engine.Pause(true);
			Engine.Pause(false);
			game.Do("wait 1");
			Assert.True(MenuOpen());
			game.Do(PortraitNo + "\nwait 1");
			Assert.True(MenuClosed());
			Assert.Equal("punchScene", game.Scene);
		}
	}
}
