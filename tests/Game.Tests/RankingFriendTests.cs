using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

/// <summary>
/// Rankings, the profile's nickname edit, and friends and rival matches, against the server stand-in
/// (on 8891, as in OnlineTests, whose steps these reuse); the server's accounts are seeded with records.
/// </summary>
public class RankingFriendTests
{
	// Two players with records on every board (GameServer.Account fields).
	const string Alpha = "{\"Index\":1,\"UniqueId\":\"#a\",\"Nickname\":\"Alpha\",\"Win\":5,\"Lose\":1,\"MatchPoint\":300,\"MaxStage\":4,\"HighScore\":900,"
		+ "\"TrainingMaxStage\":9,\"TrainingMaxScore\":70,\"SportsWin\":3,\"SportsLose\":1,\"SportsPoint\":150,\"SportsMaxRound\":7,\"Exp\":800,"
		+ "\"RunBestTime\":12.5,\"JumpRopeBestCount\":40,\"RhinoBestDistance\":210,\"OctoBestCount\":5,\"BalanceBestTime\":33.25}";
	const string Bravo = "{\"Index\":2,\"UniqueId\":\"#b\",\"Nickname\":\"Bravo\",\"Win\":2,\"Lose\":3,\"MatchPoint\":120,\"MaxStage\":11,\"HighScore\":4000,"
		+ "\"TrainingMaxStage\":3,\"TrainingMaxScore\":20,\"SportsWin\":1,\"SportsLose\":4,\"SportsPoint\":90,\"SportsMaxRound\":12,\"Exp\":300,"
		+ "\"RunBestTime\":11.75,\"JumpRopeBestCount\":20}";
	// The player (this device) as Tester1, with Rival22 (a second client's account) as its friend, and Charlie1.
	static readonly string Player = "{\"Index\":1,\"UniqueId\":\"" + OnlineTests.DeviceAccount + "\",\"Nickname\":\"Tester1\",\"Friends\":[2]}";
	const string Rival = "{\"Index\":2,\"UniqueId\":\"#peer\",\"Nickname\":\"Rival22\"}", Charlie = "{\"Index\":3,\"UniqueId\":\"#c\",\"Nickname\":\"Charlie1\"}";

	/// <summary>A server data folder holding these accounts (JSON objects), without roulette.</summary>
	static string ServerWith(params string[] accounts)
	{
		string dir = OnlineTests.ServerData(OnlineTests.NoRoulette);
		File.WriteAllText(Path.Combine(dir, "accounts.json"), "{\"NextIndex\":" + (accounts.Length + 1) + ",\"Accounts\":[" + string.Join(",", accounts) + "]}");
		return dir;
	}

	/// <summary>The texts GUI.Label draws, in drawing order, one space apart.</summary>
	static string Labels(GameRun game)
	{
		return string.Join(" ", Regex.Matches(game.Screen, "GUI\\.Label \\([^)]*\\) \"([^\"]*)\"").Cast<Match>().Select(m => m.Groups[1].Value));
	}

	/// <summary>From the splash to the main menu's ranking: RANK_SELECT, then slap or sports.</summary>
	static void ToRanking(GameRun game, bool sports)
	{
		game.Do("wait 1");
		Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 15));
		game.Do("wait 4\ntap RankBtn\nwait 1");
		Assert.Equal("RANK_SELECT", OnlineTests.Window);
		game.Do(sports ? "tap 274 171" : "tap 205 171");
		Assert.True(game.WaitFor(() => !cWindowManager.instance.WindowOn && 25 == (sports ? cNetworkClient.instance.m_BalanceRank.Count : cNetworkClient.instance.m_TrainingRank.Count), 10));
		game.Do("wait 2");
	}

	[Fact]
	public void TheSlapArcadeAndTrainingRankingsAndAPlayersDetailShowWhatTheServerHolds()
	{
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Alpha, Bravo)))
		{
			server.Start();
			using (GameRun game = new GameRun(false))
			{
				ToRanking(game, false);
				game.Do("tap ArcadeBtn\nwait 1");
				Assert.StartsWith("1 Bravo 11 4000 2 Alpha 4 900", Labels(game));
				game.Do("tap TrainingBtn\nwait 1");
				Assert.StartsWith("1 Alpha 9 70 2 Bravo 3 20", Labels(game));

				// The first row tapped twice: the player's detail (1059 -> 1060).
				game.Do("tap 200 229\nwait 0.5\ntap 200 229");
				Assert.True(game.WaitFor(() => "RANK_INFO" == OnlineTests.Window, 10));
				game.Do("wait 1");
				// Point, match-up rank, wins/games, arcade rank and stage, training rank and stage.
				Assert.EndsWith("Alpha 300 1 5/6 83% 2 4 1 9", Labels(game));
				game.Do("tap 151 32\nwait 1");
				Assert.False(cWindowManager.instance.WindowOn);
			}
		}
	}

	[Fact]
	public void TheSportsRankingsAndAPlayersDetailShowWhatTheServerHolds()
	{
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Alpha, Bravo)))
		{
			server.Start();
			using (GameRun game = new GameRun(false))
			{
				ToRanking(game, true);
				Assert.StartsWith("1 Alpha 3 150 2 Bravo 1 90", Labels(game));
				game.Do("tap ArcadeOlympicBtn\nwait 1");
				Assert.StartsWith("1 Bravo 12 300 2 Alpha 7 800", Labels(game));
				game.Do("tap ChallengeOlympicBtn\nwait 1");
				Assert.StartsWith("1 Bravo 11.75 2 Alpha 12.50", Labels(game));
				game.Do("tap Select1\nwait 1");
				Assert.StartsWith("1 Alpha 40 2 Bravo 20", Labels(game));

				// The first row tapped twice: the player's detail (1094 -> 1095), one event at a time.
				game.Do("tap 200 229\nwait 0.5\ntap 200 229");
				Assert.True(game.WaitFor(() => "RANK_INFO" == OnlineTests.Window, 10));
				game.Do("wait 1");
				// Point, match-up rank, wins/games, arcade rank and round, then the sprint's rank and time.
				Assert.EndsWith("Alpha 150 1 3/4 75% 2 7 2 12.50 sec", Labels(game));
				// The next event: the jump rope's rank and count.
				game.Do("tap 385 94\nwait 1");
				Assert.EndsWith("1 40", Labels(game));
			}
		}
	}

	/// <summary>Taps the match-up friend list's row that shows this name.</summary>
	static void TapFriend(GameRun game, string name)
	{
		Match row = Regex.Match(game.Screen, "GUI\\.Label \\(x:[0-9.]+, y:([0-9.]+)[^)]*\\) \"" + name + "\"");
		Assert.True(row.Success, name + " is not listed");
		game.Do("tap 340 " + (int)(320 - float.Parse(row.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture) - 16) + "\nwait 1");
	}

	[Fact]
	public void FriendsAreListedWithTheirStatusAddedByNameAndDeleted()
	{
		string save = OnlineTests.NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Player, Rival, Charlie)))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				OnlineTests.ToSlapLobby(game);
				OnlineTests.ToMatchUp(game);
				game.Do("wait 1");
				// The list the server sent on entering (1023): Rival22, not on line.
				Assert.Equal("Rival22", Labels(game));
				Assert.Contains("texture=StageButtons/OffTexture", game.Screen);
				using (new OnlineTests.WirePeer("#peer", "Rival22", false))
				{
					// It enters match-up: its status (1024) turns on.
					Assert.True(game.WaitFor(() => game.Screen.Contains("texture=StageButtons/OnTexture"), 5));
				}

				// Added by name (1025): a name no one has, then Charlie1.
				game.Do("tap RivalBtn\nwait 1\ntype Nobody1");
				Assert.True(game.WaitFor(() => "ADD_RIVAL_FAILED" == OnlineTests.Window, 5));
				game.Do("wait 1");
				Assert.Contains("No player with that nickname was found.", game.Screen);
				game.Do(OnlineTests.OK + "\nwait 1\ntap RivalBtn\nwait 1\ntype Charlie1");
				Assert.True(game.WaitFor(() => "ADD_RIVAL_SUCCESS" == OnlineTests.Window, 5));
				game.Do("wait 1\n" + OnlineTests.OK + "\nwait 1");
				Assert.Contains("Charlie1", Labels(game));

				// Charlie1's row, its delete button, yes (1028): gone from the list the server sends back.
				TapFriend(game, "Charlie1");
				Assert.Equal("FRIEND_OFF", OnlineTests.Window);
				game.Do("tap 312 188\nwait 1");
				Assert.Equal("DELETE_FRIEND", OnlineTests.Window);
				game.Do(OnlineTests.Yes);
				Assert.True(game.WaitFor(() => "DEL_RIVAL_SUCCESS" == OnlineTests.Window, 5));
				game.Do("wait 1\n" + OnlineTests.OK + "\nwait 1");
				Assert.Equal("Rival22", Labels(game));
			}
		}
	}

	[Fact]
	public void ARivalMatchIsAskedForAndRejectedCancelledOrAccepted()
	{
		string save = OnlineTests.NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Player, Rival)))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				OnlineTests.ToSlapLobby(game);
				OnlineTests.ToMatchUp(game);
				using (OnlineTests.WirePeer peer = new OnlineTests.WirePeer("#peer", "Rival22", false))
				{
					Assert.True(game.WaitFor(() => game.Screen.Contains("texture=StageButtons/OnTexture"), 5));

					// The player asks its friend (1030), who hears who asks (1031) and declines (1033 -> 1034).
					TapFriend(game, "Rival22");
					game.Do("tap 206 82");
					Assert.True(game.WaitFor(() => "Tester1" == peer.RivalFrom, 5));
					Assert.Equal("WAIT_RIVAL_MATCH", OnlineTests.Window);
					peer.RejectRival();
					Assert.True(game.WaitFor(() => "RIVAL_MATCH_REJ" == OnlineTests.Window, 5));
					game.Do("wait 1");
					Assert.Contains("The rival match was declined.", game.Screen);
					game.Do(OnlineTests.OK + "\nwait 1");

					// Asked again, and cancelled while waiting (1036): the friend hears it (1037).
					TapFriend(game, "Rival22");
					game.Do("tap 206 82\nwait 1\ntap 240 126");
					Assert.True(game.WaitFor(() => peer.Got.Contains(1037u), 5));
					Assert.False(cWindowManager.instance.WindowOn);

					// The friend asks: the player is shown who (1031), and says no (1033 -> 1034) ...
					peer.AskRival("Tester1");
					Assert.True(game.WaitFor(() => "RIVAL_MATCH_REQ" == OnlineTests.Window, 5));
					game.Do("wait 1");
					Assert.Contains("\"Rival22\"", game.Screen);
					game.Do("tap 274 97");
					Assert.True(game.WaitFor(() => peer.Got.Contains(1034u), 5));

					// ... then yes (1032): the server pairs the two (each gets the other's address, 1041).
					peer.AskRival("Tester1");
					Assert.True(game.WaitFor(() => "RIVAL_MATCH_REQ" == OnlineTests.Window, 5));
					game.Do("wait 1\ntap 206 97");
					Assert.True(game.WaitFor(() => peer.Got.Contains(1041u), 5));
				}
			}
		}
	}

	[Fact]
	public void TheProfilesEditButtonConnectsAndTheNewNicknameIsKept()
	{
		string save = OnlineTests.NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Player, Rival)))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				OnlineTests.ToSlapLobby(game);
				Assert.False(cNetworkClient.instance.Connected);
				// The opened profile's Edit button: it connects first, then asks for the new name.
				game.Do("tap OpenBtn\nwait 1\ntap EditName");
				Assert.Equal("CONNECTING_NICKNAME", OnlineTests.Window);
				Assert.True(game.WaitFor(() => "KEYBOARD" == OnlineTests.Window, 10));
				game.Do("wait 1\n" + OnlineTests.OK + "\nwait 1\ntype Tester2\nwait 1");
				Assert.Equal("NICKNAME_CONFIRM", OnlineTests.Window);
				game.Do("tap 206 112");
				Assert.True(game.WaitFor(() => "NICKNAME_SUCCEED" == OnlineTests.Window, 10));
				game.Do("wait 1\n" + OnlineTests.OK + "\nwait 1");
				Assert.Contains("GUIText Name \"Tester2\"", game.Screen);
				// The server holds it: match-up names the player by it.
				OnlineTests.ToMatchUp(game);
				Assert.Equal("Tester2", cClientInfo.instance.UserID);
			}
		}
	}

	[Fact]
	public void TheOpponentInTheGameRoomIsAddedAsARival()
	{
		string save = OnlineTests.NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerWith(Player.Replace("[2]", "[]"), Rival)))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				OnlineTests.ToSlapLobby(game);
				OnlineTests.ToMatchUp(game);
				Assert.StartsWith("No rivals yet.", Labels(game));
				game.Do("tap InternalMatchBtn\nwait 1");
				using (new OnlineTests.WirePeer("#peer", "Rival22"))
				{
					Assert.True(game.WaitFor(() => cNetworkClient.instance.m_HasNetworkInfo, 20));
					game.Do("wait 1");
					Assert.Contains("GUIText UserName \"Rival22\"", game.Screen);
					// Its add button (1025 with the opponent's name): added, and in the list the server sends back.
					game.Do("tap GameRoomAddRivalBtn");
					Assert.True(game.WaitFor(() => "ADD_RIVAL_SUCCESS" == OnlineTests.Window, 5));
					Assert.True(game.WaitFor(() => 1 == cNetworkClient.instance.m_FriendList.Count && "Rival22" == cNetworkClient.instance.m_FriendList[0].name, 5));
				}
			}
		}
	}
}
