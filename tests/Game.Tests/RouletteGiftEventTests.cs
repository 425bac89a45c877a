using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The server's daily roulette, its gifts and its events, against the server
/// stand-in, as OnlineTests plays the game with it: frames in real time, the Host's taps.
/// </summary>
public class RouletteGiftEventTests
{
	// The roulette window's start button, which its reward button replaces once the wheel stops.
	const string Spin = "tap 314 54";

	static string Window { get { return OnlineTests.Window; } }

	/// <summary>A player the server already knows (its index learnt in match-up), the game started again.</summary>
	static void KnownToTheServer(GameRun game)
	{
		OnlineTests.ToSlapLobby(game);
		OnlineTests.ToMatchUp(game);
		Assert.Equal(1, cClientInfo.instance.UserIndex);
		game.Restart();
	}

	[Fact]
	public void TheRouletteTurnsOnceADayAndGrantsTheMedalsOfItsSlot()
	{
		string save = OnlineTests.NewPlayer();
		string slots = "\"Roulette\":[{\"Type\":1,\"Value\":100},{\"Type\":1,\"Value\":200},{\"Type\":1,\"Value\":300},{\"Type\":1,\"Value\":500}]";
		using (GameServer.Server server = new GameServer.Server(8891, OnlineTests.ServerData(slots, OnlineTests.DeviceAccount, "Tester1")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				KnownToTheServer(game);
				game.Do("wait 8\ntap StartBtn");
				Assert.True(game.WaitFor(() => "ROULETTE" == Window, 20));
				cUIRouletteWindow wheel = (cUIRouletteWindow)cWindowManager.instance.CurWindow;
				int medals = cClientInfo.instance.Con, slot = wheel.m_RouletteRes;
				Assert.InRange(slot, 1, 4);
				game.Do("wait 1\n" + Spin);
				Assert.True(game.WaitFor(() => 3 == wheel.m_ProcessStep, 20));
				game.Do("wait 0.5");
				Assert.Contains("\"" + cTextManager.instance.GetString(gameString_e.GAME_304 + (slot - 1)) + "\"", game.Screen);
				game.Do(Spin);
				Assert.True(game.WaitFor(() => "GOT_GIFT" == Window, 10));
				Assert.Equal(medals + new[] { 100, 200, 300, 500 }[slot - 1], cClientInfo.instance.Con);
				medals = cClientInfo.instance.Con;

				// Again the same day: the client does not ask.
				game.Restart();
				OnlineTests.ToSlapLobby(game);
				Assert.False(cClientInfo.instance.isRouletteAble());
				Assert.NotEqual("ROULETTE", Window);

				// Nor does the server turn it: a client that lost the day's turn (as a save loaded from
				// the server does) asks, is told when it was turned, and keeps that.
				cClientInfo.instance.resetRouletteTime();
				game.Restart();
				game.Do("wait 8\ntap StartBtn");
				Assert.True(game.WaitFor(() => "CONNECTING_ROULETTE" == Window, 20));
				Assert.True(game.WaitFor(() => !cClientInfo.instance.isRouletteAble() && !cNetworkClient.instance.Connected, 10));
				game.Do("wait 1");
				Assert.NotEqual("ROULETTE", Window);
				Assert.Equal(medals, cClientInfo.instance.Con);
			}
		}
	}

	[Fact]
	public void TheServersGiftsOfMedalsAndABabyAreAppliedOnce()
	{
		string save = OnlineTests.NewPlayer();
		string gifts = OnlineTests.NoRoulette + ",\"Gifts\":[{\"Id\":1,\"Medals\":700},{\"Id\":2,\"Baby\":5}]";
		using (GameServer.Server server = new GameServer.Server(8891, OnlineTests.ServerData(gifts, OnlineTests.DeviceAccount, "Tester1")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				OnlineTests.ToSlapLobby(game);
				int medals = cClientInfo.instance.Con, babies = cClientInfo.instance.BabyNum;
				Assert.Empty(cClientInfo.instance.Equip[5]);
				game.Do("tap OnlineSlapBtn");
				Assert.True(game.WaitFor(() => "NOTICE" == Window, 10));
				game.Do("wait 1\ntap 240 67");
				Assert.True(game.WaitFor(() => "GOT_GIFT" == Window && babies + 1 == cClientInfo.instance.BabyNum, 10));
				Assert.Equal(medals + 700, cClientInfo.instance.Con);
				Assert.NotEmpty(cClientInfo.instance.Equip[5]);
				// Both come in one answer: one OK, and no gift window is left on screen (the baby's
				// was opened over the medals' one, which then no OK could close).
				game.Do("wait 2\n" + OnlineTests.OK + "\nwait 1");
				Assert.DoesNotContain("You received a gift!", game.Screen);

				// The next time online: nothing more.
				game.Restart();
				OnlineTests.ToSlapLobby(game);
				Assert.Equal(babies + 1, cClientInfo.instance.BabyNum);
				medals = cClientInfo.instance.Con;
				OnlineTests.ToMatchUp(game);
				game.Do("wait 2");
				Assert.NotEqual("GOT_GIFT", Window);
				Assert.Equal(medals, cClientInfo.instance.Con);
			}
		}
	}

	[Fact]
	public void TheEventsMedalsTermAndMedalRateAreTheServers()
	{
		string save = OnlineTests.NewPlayer();
		const string Term = "12/24 - 12/31";
		string events = "\"Events\":[{\"Id\":1,\"ArcadeMedalPercent\":3},{\"Id\":2,\"CashEventTerm\":\"" + Term + "\"},{\"Id\":3,\"DownloadFreeMedal\":500}]";
		string data = OnlineTests.ServerData(events, OnlineTests.DeviceAccount, "Tester1");
		// The server holds that this player turned today's roulette an hour ago.
		string accounts = Path.Combine(data, "accounts.json");
		File.WriteAllText(accounts, File.ReadAllText(accounts).Replace("\"Tester1\"", "\"Tester1\",\"LastRoulette\":\"" + DateTime.UtcNow.AddHours(-1).ToString("o") + "\""));
		using (GameServer.Server server = new GameServer.Server(8891, data))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				game.Do("wait 8");
				int medals = cClientInfo.instance.Con;
				game.Do("tap StartBtn");
				Assert.True(game.WaitFor(() => "GOT_GIFT" == Window, 20));
				Assert.Equal(medals + 500, cClientInfo.instance.Con);
				Assert.Equal(1, PlayerPrefs.GetInt("dfm"));
				game.Do("wait 1\n" + OnlineTests.OK + "\nwait 1");

				// Once the server knows the player, it refuses the day's roulette and the client keeps
				// that; the next time the lobby shows the cash event's term instead.
				game.Restart();
				KnownToTheServer(game);
				OnlineTests.ToSlapLobby(game);
				Assert.True(game.WaitFor(() => !cClientInfo.instance.isRouletteAble(), 10));
				game.Restart();
				game.Do("wait 8\ntap StartBtn");
				Assert.True(game.WaitFor(() => "CASH_EVENT" == Window, 20));
				game.Do("wait 1");
				Assert.Contains("\"Event period :  " + Term + "\"", game.Screen);
				// "Don't show again", then OK.
				game.Do("tap 192 70\nwait 1\ntap 240 41\nwait 1");
				Assert.Equal(1, PlayerPrefs.GetInt(Term));
			}
		}

		// Offline, the events the server listed still hold: the term is not shown again, no more
		// download medals, and a won arcade stage's 9 medals are tripled.
		using (GameRun game = new GameRun(true, save))
		{
			OnlineTests.ToSlapLobby(game);
			Assert.Equal(string.Empty, Window);
			int medals = cClientInfo.instance.Con;
			game.Do("tap ArcadeBtn");
			Assert.True(game.WaitFor(() => null != Loop() && cheekGameState_e.cgs_game == Loop().GameState, 20));
			for (int i = 0; i < 300 && cheekGameState_e.cgs_end > Loop().GameState; i++) game.Do("hold 125 45 0.2\ntap 435 45\nwait 0.3");
			Assert.True(game.WaitFor(() => cheekGameState_e.cgs_result == Loop().GameState, 10));
			game.Do("wait 1");
			Assert.Equal(MatchResult.Win, cGlobalManager.instance.ClientResult);
			Assert.Equal(27, cGlobalManager.instance.GotCon);
			Assert.Equal(medals + 27, cClientInfo.instance.Con);
		}
	}

	static cCheekLoop Loop() { return UnityEngine.Object.FindObjectOfType(typeof(cCheekLoop)) as cCheekLoop; }
}
