/*
 * Drives the start menu as a player would: each test waits for the start screen, taps buttons by
 * name or by pixel, then checks the scene, the drawn screen text and cClientInfo's state. Restart
 * keeps the same data folder, so the tests can check what the game saved across runs.
 */
using UnityEngine;
using Xunit;

public class MainMenuTests
{
	// The buy window's yes button and a message window's OK button (bottom-left pixels).
	const string BuyYes = "tap 206 117";
	const string Ok = "tap 240 126";

	static void ToStartScreen(GameRun game)
	{
		Vector2 centre;
		// Fails the test unless, within 15 seconds of frames, the menu scene is loaded and
		// StartBtn can be found; centre is only there to receive FindButton's out value.
		Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene && HostRunner.FindButton("StartBtn", out centre), 15));
		game.Do("wait 2");	// the panels slide in
	}

	// The baby buttons the menu draws in a 3×2 grid from GUI (245,120), 59 pixels each.
	static string TapBaby(int i)
	{
		// Cell i sits in column i % 3 and row i / 3. For example, TapBaby(4) taps (334, 110), and
		// TapBaby(0) taps (274, 170), the same cell the lobby tests tap for the free baby.
		return "tap " + (274 + 60 * (i % 3)) + " " + (170 - 60 * (i / 3)) + "\nwait 0.5";
	}

	[Fact]
	public void NewPlayerTakesTheFreeBabyAndReachesTheLobby()
	{
		using (GameRun game = new GameRun())
		{
			ToStartScreen(game);
			game.Do("tap StartBtn\nwait 2");
			Assert.Contains("BabyTexture5", game.Screen);
			game.Do(TapBaby(3));
			Assert.Contains("\"Zambie\"", game.Screen);
			game.Do(TapBaby(0));
			Assert.Contains("\"Doogie\"", game.Screen);

			game.Do("tap BabyOkBtn\nwait 1");
			Assert.Contains("inventory-free-text", game.Screen);
			game.Do(BuyYes);
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 5));
			// The free baby is index 0, costs nothing, and starts the tutorial.
			Assert.Equal(0, cClientInfo.instance.BabyWho);
			Assert.Equal(0, cClientInfo.instance.Con);
			Assert.True(cTutorialManager.instance.TutorialMode);
		}
	}

	[Fact]
	public void SoundEffectAndVibrationTogglesStayChangedAfterARestart()
	{
		using (GameRun game = new GameRun())
		{
			ToStartScreen(game);
			// Each tap switches its setting off; after the restart all three read 0 and the BGM
			// button is drawn from the off texture.
			game.Do("tap BgmBtn\nwait 0.2\ntap EffectBtn\nwait 0.2\ntap VibrationBtn\nwait 0.2");
			game.Restart();
			ToStartScreen(game);
			Assert.Equal(0, cClientInfo.instance.BGM);
			Assert.Equal(0, cClientInfo.instance.Effect);
			Assert.Equal(0, cClientInfo.instance.Vibration);
			Assert.Contains("BgmBtn texture=BgmBtn/Textures0", game.Screen);
		}
	}

	[Fact]
	public void MedalBabyIsRefusedWithoutEnoughMedalsAndCostsThemOtherwise()
	{
		using (GameRun game = new GameRun())
		{
			ToStartScreen(game);
			// A player who already owns a free baby (as a server gift gives one) but has picked none.
			cClientInfo.instance.BuyBaby(0);
			game.Do("tap StartBtn\nwait 2\n" + TapBaby(1) + "\ntap BabyOkBtn\nwait 1\n" + BuyYes + "\nwait 1");
			Assert.Contains(cTextManager.instance.GetString(gameString_e.not_enough_con), game.Screen);
			Assert.Equal(-1, cClientInfo.instance.BabyWho);
			Assert.Equal(1, cClientInfo.instance.BabyNum);

			game.Do(Ok + "\nwait 1");
			cClientInfo.instance.GotCon(3500);
			// Baby 1 is still selected, so only OK and Yes are needed. Con going from 3500 to 500
			// shows the baby costs 3000 medals.
			game.Do("tap BabyOkBtn\nwait 1\n" + BuyYes);
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 5));
			Assert.Equal(1, cClientInfo.instance.BabyWho);
			Assert.Equal(500, cClientInfo.instance.Con);
		}
	}

	[Fact]
	public void CashBabyEndsUnpaidWithNothingGranted()
	{
		using (GameRun game = new GameRun())
		{
			ToStartScreen(game);
			game.Do("tap StartBtn\nwait 2\n" + TapBaby(4) + "\ntap BabyOkBtn\nwait 1\n" + BuyYes + "\nwait 1");
			Assert.Contains(cTextManager.instance.GetString(gameString_e.cash_item_need_charge), game.Screen);
			game.Do(Ok + "\nwait 1");
			Assert.Contains("product 5: not paid", game.Log.ToString());
			Assert.False(cWindowManager.instance.WindowOn);
			Assert.Equal("StartMenu2", game.Scene);
			Assert.Equal(-1, cClientInfo.instance.BabyWho);
			Assert.Equal(0, cClientInfo.instance.BabyNum);
		}
	}

	[Fact]
	public void UpdateBonusIsGivenOnceAndOnlyToAnOlderVersionsPlayer()
	{
		string bonus = "Thanks for updating!";
		using (GameRun game = new GameRun())
		{
			ToStartScreen(game);
			game.Do("tap StartBtn\nwait 2\n" + TapBaby(0) + "\ntap BabyOkBtn\nwait 1\n" + BuyYes);
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 5));

			// A second run neither resets the new player's data nor gives the bonus.
			game.Restart();
			ToStartScreen(game);
			Assert.Equal(0, cClientInfo.instance.BabyWho);
			Assert.Equal(0, cClientInfo.instance.Con);
			Assert.DoesNotContain(bonus, game.Screen);

			// Data from a version before this one: no bonus key yet.
			PlayerPrefs.DeleteKey(cClientInfo.VERSION_STRING);
			game.Restart();
			ToStartScreen(game);
			Assert.Contains(bonus, game.Screen);
			Assert.Equal(1000, cClientInfo.instance.Con);

			game.Restart();
			ToStartScreen(game);
			Assert.DoesNotContain(bonus, game.Screen);
			Assert.Equal(1000, cClientInfo.instance.Con);
			Assert.Equal(0, cClientInfo.instance.BabyWho);
		}
	}
}
