using System;
using System.IO;
using Xunit;
using static OnlineTests;

/// <summary>
/// Save and load through the main menu's Sync (the hub sign-in, then the server stand-in, on 8891),
/// and the auto-save the server asks a hub-linked player for. Each test starts on a device signed in
/// to no hub, as the hub stand-in's sign-in outlives a game run.
/// </summary>
public class SaveLoadTests : IDisposable
{
	// The sync window's save and load buttons (cUISyncWindow, 40 px apart).
	const string SaveBtn = "tap 240 185", LoadBtn = "tap 240 145";

	public SaveLoadTests() { GalraRexBinding.LogoutHub(); }
	public void Dispose() { GalraRexBinding.LogoutHub(); }

	static void ToStartScreen(GameRun game)
	{
		game.Do("wait 1");
		Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene && cNetworkClient.instance.GetDataRequest, 20));
		game.Do("wait 2");
	}

	/// <summary>Sync, save or load, yes to each question; signed in to the hub first when the game asks to.</summary>
	static void Sync(GameRun game, bool save)
	{
		string steps = "tap SyncBtn\nwait 1\n" + (save ? SaveBtn : LoadBtn + "\nwait 1\n" + Yes) + "\nwait 1\n" + Yes + "\nwait 1";
		game.Do(steps);
		if ("ASK_LOGIN" != Window) return;
		game.Do(Yes + "\nwait 1\n" + steps);
	}

	/// <summary>The first save: it links the hub to the player's account, and gives 1000 medals.</summary>
	static void FirstSave(GameRun game)
	{
		Sync(game, true);
		Assert.True(game.WaitFor(() => "ASK_LINK_HUB" == Window, 15));
		game.Do("wait 1\n" + Yes);
		Assert.True(game.WaitFor(() => "SAVE_SUCCESS_FIRST" == Window, 15));
		game.Do("wait 1\n" + OK + "\nwait 1");
		Assert.Equal("HUB_GIFT", Window);
		game.Do(OK + "\nwait 1");
	}

	[Fact]
	public void ASavedProfileIsLoadedBackOnANewDevice()
	{
		string save = NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette, DeviceAccount, "Tester1")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToStartScreen(game);
				cClientInfo.instance.Con = 1234;
				cClientInfo.instance.MaxStage = 7;
				cClientInfo.instance.HighScore = 4321;
				FirstSave(game);
				// The first save's medals stay after the game is quit.
				game.Restart();
				ToStartScreen(game);
				Assert.Equal(2234, cClientInfo.instance.Con);
			}
			using (GameRun game = new GameRun(false))
			{
				ToStartScreen(game);
				Assert.Equal(-1, cClientInfo.instance.BabyWho);
				Sync(game, false);
				Assert.True(game.WaitFor(() => "LOAD_SUCCESS" == Window, 15));
				game.Do("wait 1");
				Assert.Contains("Your game was loaded.", game.Screen);
				Assert.Equal("Tester1", cClientInfo.instance.UserID);
				Assert.Equal(1234, cClientInfo.instance.Con);
				Assert.Equal(7, cClientInfo.instance.MaxStage);
				Assert.Equal(4321, cClientInfo.instance.HighScore);
				Assert.Equal(0, cClientInfo.instance.BabyWho);

				// The loaded baby: Start goes straight to the lobby, under the loaded name.
				game.Do(OK + "\nwait 1\ntap StartBtn");
				Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 15));
				game.Do("wait 2");
				Assert.Contains("GUIText Name \"Tester1\"", game.Screen);
			}
		}
	}

	[Fact]
	public void AHubLinkedPlayersMatchResultIsAutoSavedOnTheServer()
	{
		string save = NewPlayer();
		string dir = ServerData(NoRoulette + ",\"DummyWaitSeconds\":1", DeviceAccount, "Tester1");
		using (GameServer.Server server = new GameServer.Server(8891, dir))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToStartScreen(game);
				FirstSave(game);
				string held = Path.Combine(dir, "saves", "1.txt");
				Assert.Contains("LoseCount=0", File.ReadAllText(held));

				// A match with the dummy to its end: the server asks for the save (1132) with the result.
				ToRoomWithAReadyDummy(game);
				game.Do("tap GameRoomReadyBtn");
				Assert.True(game.WaitFor(() => "cheekStadium" == game.Scene, 10));
				Assert.True(game.WaitFor(() => "matchupResult" == game.Scene, 150));
				cClientInfo info = cClientInfo.instance;
				Assert.Equal(1, info.WinCount + info.LoseCount + info.DrawCount);
				string result = "WinCount=" + info.WinCount + "\nLoseCount=" + info.LoseCount + "\nDrawCount=" + info.DrawCount + "\n";
				Assert.True(game.WaitFor(() => File.ReadAllText(held).Replace("\r", "").Contains(result), 10));
			}
		}
	}

	[Fact]
	public void LoadingWithNoSaveOnTheServerSaysSoAndKeepsTheProfile()
	{
		string save = NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette, DeviceAccount, "Tester1")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToStartScreen(game);
				cClientInfo.instance.Con = 777;
				Sync(game, false);
				Assert.True(game.WaitFor(() => "SYNC_CANT_LOAD" == Window, 15));
				game.Do("wait 1");
				Assert.Contains(cTextManager.instance.GetString(gameString_e.sync_cant_load_hub), game.Screen);
				game.Do(OK);
				Assert.True(game.WaitFor(() => !cWindowManager.instance.WindowOn && !cNetworkClient.instance.Connected, 10));
				Assert.Equal(777, cClientInfo.instance.Con);
				Assert.Equal("Tester1", cClientInfo.instance.UserID);
				Assert.Equal(0, cClientInfo.instance.BabyWho);
			}
		}
	}

	[Fact]
	public void SavingOverAnotherPlayersHubSaveIsRefused()
	{
		string save = NewPlayer();
		string dir = ServerData(NoRoulette, GalraRexBinding.PLACEHOLDER_USER_NAME, "Tester1", DeviceAccount, "Rival22");
		string held = Path.Combine(dir, "saves", "1.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(held));
		File.WriteAllText(held, "<DataFile>\nUserID=Tester1\nCon=5000\n</DataFile>\n");
		using (GameServer.Server server = new GameServer.Server(8891, dir))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToStartScreen(game);
				Assert.Equal("Rival22", cClientInfo.instance.UserID);
				Sync(game, true);
				Assert.True(game.WaitFor(() => "SYNC_CANT_SAVE" == Window, 15));
				game.Do("wait 1");
				Assert.Contains(cTextManager.instance.GetString(gameString_e.sync_cant_save_hub), game.Screen);
				game.Do(OK + "\nwait 1");
				Assert.Equal("<DataFile>\nUserID=Tester1\nCon=5000\n</DataFile>\n", File.ReadAllText(held));
			}
		}
	}
}
