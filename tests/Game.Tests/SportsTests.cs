using System;
using System.Globalization;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>
/// Sports mode: each event's challenge played through the Host to its
/// result, and the sports arcade's order won and lost against the CPU.
/// </summary>
public class SportsTests
{
	/// <summary>
	/// A new player's way to the lobby (splash, Start, the free first baby, which turns the tutorial
	/// and sports mode on); the tutorial is ended through the game's own code, as its last window
	/// does, and after a restart the player is back in the sports lobby.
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
		// The lobby first tries the server for the daily roulette; offline its popup goes away.
		game.Do("wait 1");
		Assert.True(game.WaitFor(() => !cWindowManager.instance.WindowOn, 10));
		game.Do("wait 1");
	}

	/// <summary>Challenge, then the event's button in the OLYMPIC_SELECT window (GUI x of its left edge).</summary>
	static void Challenge(GameRun game, int buttonX, string scene)
	{
		game.Do("tap ChallengeBtn\nwait 1\ntap " + (buttonX + 29) + " 179");
		Assert.True(game.WaitFor(() => scene == game.Scene, 10));
		Assert.Equal(2, cGlobalManager.instance.ActiveUserIndex);
	}

	/// <summary>Plays until the event has settled its result (MAINSTATE END), at most the given rounds.</summary>
	static void Play(GameRun game, Action<xr_GameData> round, int rounds)
	{
		for (int i = 0; i < rounds && MAINSTATE.sMAIN_END != xr_GameData.instance.mainState; i++)
		{
			round(xr_GameData.instance);
		}
		Assert.Equal(MAINSTATE.sMAIN_END, xr_GameData.instance.mainState);
	}

	/// <summary>Closes the popups over the result (missions, level up) with their button, as drawn.</summary>
	static void ClosePopups(GameRun game)
	{
		for (int i = 0; i < 10; i++)
		{
			game.Do("wait 1");
			if (!cWindowManager.instance.WindowOn) return;
			Match m = Regex.Match(game.Screen, @"GUI\.DrawTexture \(x:([\d.]+), y:([\d.]+), width:([\d.]+), height:([\d.]+)\) texture=common/common-(ok|exit1|yes)-btn");
			Assert.True(m.Success, "no button on the popup " + cWindowManager.instance.Name);
			float x = float.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture) + float.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture) / 2;
			float y = float.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture) + float.Parse(m.Groups[4].Value, CultureInfo.InvariantCulture) / 2;
			game.Do(string.Format(CultureInfo.InvariantCulture, "tap {0:0} {1:0}", x, 320 - y));
		}
		Assert.False(cWindowManager.instance.WindowOn);
	}

	static void ExitToLobby(GameRun game)
	{
		ClosePopups(game);
		game.Do("tap ExitBtn");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
	}

	/// <summary>Taps the pads in turn and the boost button between (xr_sGameControl).</summary>
	static void Sprint(GameRun game)
	{
		game.Do("tap 60 60\ntap 420 60\ntap 60 60\ntap 420 60\ntap 60 60\ntap 420 60\ntap 240 50");
	}

	[Fact]
	public void SprintChallengeFinishesAndKeepsTheTimeAsTheBest()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			int exp = cClientInfo.instance.Exp;
			Challenge(game, 61, "G1_Sprint");
			Play(game, d => Sprint(game), 80);

			float time = xr_GameData.instance.player.time;
			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.InRange(time, 5f, 13f);
			Assert.Equal(time, cClientInfo.instance.RunBestTime);
			Assert.Equal(exp + Mathf.CeilToInt(Mathf.Clamp(13f - time, 1f, 5f) * 4f), cClientInfo.instance.Exp);
			Assert.Contains("RecordHI \"" + time.ToString("n2") + " sec\"", game.Screen);
			ExitToLobby(game);
		}
	}

	[Fact]
	public void JumpRopeChallengeCountsTheJumpsUntilThePlayerIsDown()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			int exp = cClientInfo.instance.Exp;
			Challenge(game, 136, "G2_JumpRope");
			// Watching the rope: a tap on the pad as it comes down to the feet, ten times; then no more.
			Play(game, d =>
			{
				if (MAINSTATE.sMAIN_PLAY != d.mainState || d.record >= 10) { game.Do("wait 0.5"); return; }
				game.WaitFor(() => (d.ropeAngle > 15 && d.ropeAngle < 40) || (d.ropeAngle > 320 && d.ropeAngle < 345), 5);
				game.Do("tap 60 60");
				game.WaitFor(() => d.ropeAngle > 60 && d.ropeAngle < 300, 5);
			}, 300);

			int count = xr_GameData.instance.record;
			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.InRange(count, 1, 11);
			Assert.Equal(count, cClientInfo.instance.JumpRopeBestCount);
			Assert.Equal(exp + Mathf.CeilToInt(Mathf.Clamp(count - 10, 1, 90) / 4.5f), cClientInfo.instance.Exp);
			ExitToLobby(game);
		}
	}

	/// <summary>A drag of six laps round the middle of the screen in a second: it shakes the head every way.</summary>
	static string Circles()
	{
		string drag = "drag";
		for (int i = 0; i <= 72; i++)
		{
			drag += string.Format(CultureInfo.InvariantCulture, " {0:0} {1:0}", 240 + 90 * Math.Cos(i * Math.PI / 6), 170 + 90 * Math.Sin(i * Math.PI / 6));
		}
		return drag + " 1";
	}

	[Fact]
	public void OctopusChallengeCountsTheOctopusesShakenOffBeforeTheTime()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			int exp = cClientInfo.instance.Exp;
			Challenge(game, 286, "G3_Octopus");
			// Shake until the gauge is full, then the centre button throws the octopus off; twice.
			Play(game, d =>
			{
				if (MAINSTATE.sMAIN_PLAY != d.mainState || d.record >= 2) game.Do("wait 0.5");
				else if (d.player.powerRate > 0.99f) game.Do("tap 240 50");
				else game.Do(Circles());
			}, 200);

			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.Equal(2, xr_GameData.instance.record);
			Assert.Equal(2, cClientInfo.instance.OctoBestCount);
			Assert.True(cClientInfo.instance.Exp > exp);
			ExitToLobby(game);
		}
	}

	[Fact]
	public void RhinoChallengeThrowsTwiceAndKeepsTheLongerThrow()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			int exp = cClientInfo.instance.Exp;
			Challenge(game, 211, "G4_Rhino");
			// Pull with the pads, and shoot once the board has tilted past 20 degrees.
			Play(game, d =>
			{
				if (MAINSTATE.sMAIN_PLAY != d.mainState || 0 != d.playerOrder) game.Do("wait 0.5");
				else if (d.player.powerRate > 0.9f && d.floorAngle > 20 && d.floorAngle < 30) game.Do("tap 240 50");
				else game.Do("tap 60 60\ntap 420 60");
			}, 300);

			int best = Mathf.Max(xr_GameData.instance.rhinoRecord);
			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.Equal(2, xr_GameData.instance.player.winCount);
			Assert.True(best > 300, "best throw " + best);
			Assert.Equal(best, cClientInfo.instance.RhinoBestDistance);
			Assert.Equal(exp + Mathf.CeilToInt(Mathf.Clamp(best - 330, 1, 70) / 3.5f), cClientInfo.instance.Exp);
			ExitToLobby(game);
		}
	}

	/// <summary>
	/// The device's tilt that steers the player back against where it is heading: the see-saw's lean
	/// and the player's place and speed on it (landscape: tilting y one way drives it the other).
	/// </summary>
	static string TiltAgainstTheLean(xr_GameData d, ref float lastX)
	{
		float x = d.player.position.x;
		float lean = ((xr_bCharControl)UnityEngine.Object.FindObjectOfType(typeof(xr_bCharControl))).floor.localEulerAngles.y;
		if (lean > 180f) lean -= 360f;
		float steer = Mathf.Clamp(0.1f * x + 0.5f * lean + 2f * (x - lastX), -1f, 1f);
		lastX = x;
		return string.Format(CultureInfo.InvariantCulture, "tilt 0 {0:0.###} -1", steer / 2f);
	}

	[Fact]
	public void BalanceChallengeIsSteeredByTiltUntilThePlayerFallsAndKeepsTheTime()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			Challenge(game, 361, "G5_Balance");
			float lastX = 0f;
			Play(game, d => game.Do(MAINSTATE.sMAIN_PLAY == d.mainState ? TiltAgainstTheLean(d, ref lastX) + "\nwait 0.04" : "wait 0.5"), 3000);

			// Left flat, the player is off the see-saw in about 3 s; tilted against its lean, it stays on.
			float time = xr_GameData.instance.player.time;
			Assert.True(time > 8f, "on the see-saw for " + time + " s");
			Assert.True(BALASTATE.sBALA_LOSE == xr_GameData.instance.player.bState || BALASTATE.sBALA_WIN == xr_GameData.instance.player.bState);
			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.Equal(time, cClientInfo.instance.BalanceBestTime);
			ExitToLobby(game);
		}
	}

	[Fact]
	public void ArcadeWinMovesToTheNextEventOfTheOrderAndALossStays()
	{
		using (GameRun game = new GameRun())
		{
			ToSportsLobby(game);
			int exp = cClientInfo.instance.Exp;
			int con = cClientInfo.instance.Con;
			Assert.Equal(1, cClientInfo.instance.SportsCurStage);

			// Stage 1 of the order is the sprint, against the CPU: finished in time is a win.
			game.Do("tap ArcadeBtn");
			Assert.True(game.WaitFor(() => "G1_Sprint" == game.Scene, 10));
			game.Do("wait 0.1");
			Assert.Equal(0, cGlobalManager.instance.ActiveUserIndex);
			Assert.Equal(15f, xr_GameData.instance.mainTimerMax);
			Play(game, d => Sprint(game), 120);
			Assert.Equal(RESULT.sRESULT_COMPLETED, xr_GameData.instance.win);
			Assert.Equal(2, cClientInfo.instance.SportsCurStage);
			Assert.Equal(exp + 43, cClientInfo.instance.Exp);
			Assert.True(cClientInfo.instance.Con >= con + xr_GameData.instance.ArcadeMedal[0]);

			// Next plays stage 2, the jump rope; the player never jumps and loses.
			exp = cClientInfo.instance.Exp;
			ClosePopups(game);
			game.Do("tap NextBtn");
			Assert.True(game.WaitFor(() => "G2_JumpRope" == game.Scene, 10));
			Play(game, d => game.Do("wait 0.5"), 300);
			Assert.Equal(RESULT.sRESULT_FAILED, xr_GameData.instance.win);
			Assert.Equal(2, cClientInfo.instance.SportsCurStage);
			Assert.Equal(exp, cClientInfo.instance.Exp);
			ExitToLobby(game);
		}
	}
}
