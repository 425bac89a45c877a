using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using Xunit;

/// <summary>
/// The game against its server stand-in (started here on 8891, the port the game always uses), and
/// without it: then the game says so and plays offline. With the server involved the frames run in
/// real time, as the server's replies do.
/// </summary>
public class OnlineTests
{
	internal const string TakeFreeBaby = "wait 8\ntap StartBtn\nwait 3\ntap 274 170\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117\nwait 6";
	// OK of a message window, and Yes of a question (both at the window's bottom centre).
	internal const string OK = "tap 240 126", Yes = "tap 206 126";
	// No roulette on entering the lobby (the server's four slots left empty), so no window to close.
	internal const string NoRoulette = "\"Roulette\":[]";
	internal static readonly string DeviceAccount = "#" + UnityEngine.SystemInfo.deviceUniqueIdentifier;

	internal static cStageButtons Lobby { get { return UnityEngine.Object.FindObjectOfType(typeof(cStageButtons)) as cStageButtons; } }
	internal static string Window { get { return cWindowManager.instance.WindowOn ? cWindowManager.instance.Name : string.Empty; } }

	/// <summary>A server data folder: its settings, and the accounts it already holds (unique id, nickname).</summary>
	internal static string ServerData(string settings, params string[] accounts)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", "server-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		File.WriteAllText(Path.Combine(dir, "settings.json"), "{" + settings + "}");
		StringBuilder list = new StringBuilder();
		for (int i = 0; i < accounts.Length; i += 2)
		{
			list.Append(0 == i ? "" : ",").Append("{\"Index\":" + (i / 2 + 1) + ",\"UniqueId\":\"" + accounts[i] + "\",\"Nickname\":\"" + accounts[i + 1] + "\"}");
		}
		File.WriteAllText(Path.Combine(dir, "accounts.json"), "{\"NextIndex\":" + (accounts.Length / 2 + 1) + ",\"Accounts\":[" + list + "]}");
		return dir;
	}

	/// <summary>A new player's save: the free baby taken, the tutorial it starts turned off.</summary>
	internal static string NewPlayer()
	{
		using (GameRun game = new GameRun())
		{
			game.Do(TakeFreeBaby);
			Assert.Equal("stageScene", game.Scene);
			cTutorialManager.instance.ResetData();
			return game.SaveDir;
		}
	}

	/// <summary>From the splash to the lobby in slap mode, the windows of missions just completed closed.</summary>
	internal static void ToSlapLobby(GameRun game)
	{
		game.Do("wait 8\ntap StartBtn");
		Assert.True(game.WaitFor(() => "stageScene" == game.Scene && "CONNECTING_ROULETTE" != Window, 15));
		game.Do("wait 2");
		while (game.Screen.Contains("texture=Mission/mission-bonusGift-text")) game.Do("tap 240 47\nwait 1");
		if (1 == UnityEngine.PlayerPrefs.GetInt("OlympicMode")) game.Do("tap ModeChangeBtn\nwait 1");
	}

	/// <summary>The lobby's online button, through CONNECTING and the notice, to match-up.</summary>
	internal static void ToMatchUp(GameRun game)
	{
		game.Do("tap OnlineSlapBtn");
		Assert.True(game.WaitFor(() => "NOTICE" == Window, 10));
		game.Do("wait 1\ntap 240 67");
		Assert.True(game.WaitFor(() => cStageButtons.uiType_e.match_up == Lobby.Type && !cWindowManager.instance.WindowOn, 10));
	}

	/// <summary>
	/// Match-up's quick match, to the game room with the dummy the server offers, once it is ready.
	/// About one dummy in seven fakes a lost link instead (cNetworkClient.DummySetReady); OK on that
	/// window asks for the next match, as the game does.
	/// </summary>
	internal static void ToRoomWithAReadyDummy(GameRun game)
	{
		ToSlapLobby(game);
		ToMatchUp(game);
		game.Do("tap InternalMatchBtn");
		for (int i = 0; !cNetworkClient.instance.NetworkReady; i++)
		{
			Assert.True(i < 3 && game.WaitFor(() => cNetworkClient.instance.NetworkReady || "DISCONNECT_P2P" == Window, 25));
			if ("DISCONNECT_P2P" == Window) game.Do("wait 1\n" + OK);
		}
		Assert.True(cNetworkClient.instance.m_NetworkIsDummy);
		game.Do("wait 1");
	}

	[Fact]
	public void TheStartUpPullGetsTheServersData()
	{
		using (GameServer.Server server = new GameServer.Server(8891, ServerData("\"Maps\":[2]")))
		{
			server.Start();
			using (GameRun game = new GameRun(false))
			{
				game.Do("wait 1");
				Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 15));
				Assert.True(game.WaitFor(() => cNetworkClient.instance.GetDataRequest, 10));
				Assert.Equal(DateTime.Now.Date, cClientInfo.instance.ServerTime.Date);
				Assert.Equal(120, cClientInfo.instance.ServerVersion);
				Assert.Equal(new[] { 2 }, cClientInfo.instance.MapList.ToArray());
			}
		}
	}

	[Fact]
	public void WithoutTheServerTheOnlineButtonSaysItCannotConnect()
	{
		using (GameRun game = new GameRun())
		{
			game.Do(TakeFreeBaby);
			cTutorialManager.instance.ResetData();
			game.Restart();
			game.Do("wait 8\ntap StartBtn\nwait 6");
			while (game.Screen.Contains("texture=Mission/mission-bonusGift-text")) game.Do("tap 240 47\nwait 1");
			game.Do("tap OnlineBtn\nwait 6");
			Assert.Contains("Could not connect to the server.", game.Screen);
			Assert.Equal("stageScene", game.Scene);
		}
	}

	[Fact]
	public void ANewPlayersNicknameIsCheckedByLengthAndByTheServerAndKept()
	{
		string save = NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette, "#someone", "Rival22")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToSlapLobby(game);
				game.Do("tap OnlineSlapBtn");
				Assert.True(game.WaitFor(() => "NOTICE" == Window, 10));
				game.Do("wait 1\ntap 240 67");
				// The server holds no nickname for this player yet.
				Assert.True(game.WaitFor(() => "REQUIRE_NICKNAME" == Window, 10));
				game.Do("wait 1\n" + Yes + "\nwait 1\n" + OK + "\nwait 1\ntype ab\nwait 1");
				Assert.Contains("Use 4 to 10 characters.", game.Screen);
				game.Do("tap 240 112\nwait 1\n" + OK + "\nwait 1\ntype Rival22\nwait 1\ntap 206 112");
				Assert.True(game.WaitFor(() => "NICKNAME_FAILED" == Window, 10));
				game.Do("wait 1");
				Assert.Contains("This nickname is already taken.", game.Screen);
				// Back, at the top right outside the window, closes it and leaves the server; the online button asks for one again.
				game.Do("tap 453 292\nwait 1");
				Assert.Equal(string.Empty, Window);
				game.Do("tap OnlineSlapBtn");
				Assert.True(game.WaitFor(() => "REQUIRE_NICKNAME" == Window, 10));
				game.Do("wait 1\n" + Yes + "\nwait 1\n" + OK + "\nwait 1\ntype Tester1\nwait 1\ntap 206 112");
				Assert.True(game.WaitFor(() => "NICKNAME_SUCCEED" == Window, 10));
				Assert.Equal("Tester1", cClientInfo.instance.UserID);

				game.Restart();
				ToSlapLobby(game);
				Assert.Contains("GUIText Name \"Tester1\"", game.Screen);
				ToMatchUp(game);
				Assert.Equal("Tester1", cClientInfo.instance.UserID);
			}
		}
	}

	[Fact]
	public void AMatchWithTheDummyEndsInBothResultsARematchAndTheRanking()
	{
		string save = NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette + ",\"DummyWaitSeconds\":1,\"DummyRematchPercent\":100", DeviceAccount, "Tester1")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToRoomWithAReadyDummy(game);
				string dummy = cNetworkClient.instance.m_NetworkId;
				Assert.Contains("GUIText UserName \"Tester1\"", game.Screen);
				Assert.Contains("GUIText UserName \"" + dummy + "\"", game.Screen);

				// A preset chat message goes through the server and back into the room.
				game.Do("tap ChatBtn1\nwait 2");
				Assert.Contains("\"Hello!\"", game.Screen);

				// Both ready: the match starts, and plays to its end (the player does nothing).
				game.Do("tap GameRoomReadyBtn");
				Assert.True(game.WaitFor(() => "cheekStadium" == game.Scene, 10));
				Assert.True(game.WaitFor(() => "matchupResult" == game.Scene, 150));
				game.Do("wait 2");
				string result = game.Screen;
				Assert.Contains("GUIText UserName \"Tester1\"", result);
				Assert.Contains("GUIText UserName \"" + dummy + "\"", result);
				// The server's answer to the reported loss: the player's place on its board.
				Assert.Equal(1, cClientInfo.instance.OnlineRanking);
				Assert.Equal(1, cClientInfo.instance.WinCount + cClientInfo.instance.LoseCount + cClientInfo.instance.DrawCount);

				// The dummy asks for a rematch; yes goes back to the room with it.
				Assert.True(game.WaitFor(() => "REC_REMATCH" == Window, 10));
				game.Do("wait 1\ntap 206 117");
				Assert.True(game.WaitFor(() => "stageScene" == game.Scene && cStageButtons.uiType_e.game_room == Lobby.Type, 10));
				Assert.Equal(dummy, cNetworkClient.instance.m_NetworkId);

				// Out of the room and back to the main menu: the ranking holds the reported result.
				game.Do("wait 2");
				if ("DISCONNECT_P2P" == Window) game.Do(OK + "\nwait 1");
				game.Do("tap GameRoomExitBtn\nwait 2\ntap BackBtn\nwait 2\ntap BackBtn");
				Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 10));
				game.Do("wait 3\ntap RankBtn\nwait 1\ntap 205 171");
				Assert.True(game.WaitFor(() => 25 == cNetworkClient.instance.m_MatchupRank.Count, 10));
				game.Do("wait 1");
				Assert.Equal("Tester1", cNetworkClient.instance.m_MatchupRank[0].name);
				Assert.Contains("GUI.Label", game.Screen);
				Assert.Contains("\"Tester1\"", game.Screen);
			}
		}
	}

	[Fact]
	public void LosingTheServerMidGameEndsInTheLostConnectionMessage()
	{
		string save = NewPlayer();
		GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette + ",\"DummyWaitSeconds\":1", DeviceAccount, "Tester1"));
		try
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToRoomWithAReadyDummy(game);
				game.Do("tap GameRoomReadyBtn");
				Assert.True(game.WaitFor(() => "cheekStadium" == game.Scene, 10));
				game.Do("wait 3");

				server.Dispose();
				Assert.True(game.WaitFor(() => "LOST_CONNECTION" == Window, 30));
				game.Do("wait 1");
				Assert.Contains("The connection was lost.", game.Screen);
				Assert.False(cNetworkClient.instance.Connected);
				game.Do(OK);
				Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
			}
		}
		finally
		{
			server.Dispose();
		}
	}

	[Fact]
	public void TwoClientsThatAskArePairedIntoOneRoomAndStartTheMatch()
	{
		string save = NewPlayer();
		using (GameServer.Server server = new GameServer.Server(8891, ServerData(NoRoulette + ",\"DummyWaitSeconds\":60", DeviceAccount, "Tester1", "#peer", "Rival22")))
		{
			server.Start();
			using (GameRun game = new GameRun(false, save))
			{
				ToSlapLobby(game);
				ToMatchUp(game);
				game.Do("tap InternalMatchBtn\nwait 1");
				using (WirePeer peer = new WirePeer("#peer", "Rival22"))
				{
					Assert.True(game.WaitFor(() => cNetworkClient.instance.m_HasNetworkInfo, 20));
					game.Do("wait 1");
					Assert.Equal(PeerType.SERVER, cNetworkClient.instance.PeerType);
					Assert.False(cNetworkClient.instance.m_NetworkIsDummy);
					Assert.Contains("GUIText UserName \"Rival22\"", game.Screen);
					Assert.Equal("Tester1", peer.HostName);

					game.Do("tap GameRoomReadyBtn");
					Assert.True(game.WaitFor(() => "cheekStadium" == game.Scene, 10));
					Assert.Equal(1, peer.StartGames);
				}
			}
		}
	}

	/// <summary>
	/// A second client on the wire, for the pairing that the one game of this process cannot do with
	/// itself: it sends the client's own TCP frames and UDP bytes (cNetworkClient's) to the server,
	/// answers the opponent's pings, and the P2P packets (cPacketP2P) the opponent sends it.
	/// </summary>
	internal sealed class WirePeer : IDisposable
	{
		readonly TcpClient m_Tcp = new TcpClient();
		readonly UdpClient m_Udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
		readonly BinaryWriter m_Out;
		readonly string m_Id, m_Name;
		public volatile string HostName;
		public volatile int StartGames;
		public volatile string RivalFrom;	// who asked it for a rival match (1031)
		public readonly System.Collections.Concurrent.ConcurrentQueue<uint> Got = new System.Collections.Concurrent.ConcurrentQueue<uint>();

		/// <summary>Connects, enters match-up (the account holds its nickname) and, unless told not to, asks for a quick match.</summary>
		public WirePeer(string uniqueId, string nickname, bool quickMatch = true)
		{
			m_Id = uniqueId;
			m_Name = nickname;
			m_Tcp.Connect("127.0.0.1", 8891);
			m_Out = new BinaryWriter(m_Tcp.GetStream());
			new Thread(ReadTcp) { IsBackground = true }.Start();
			new Thread(ReadUdp) { IsBackground = true }.Start();
			m_Udp.Send(new byte[] { 96 }, 1, "127.0.0.1", 8891);
			Send(1077, w => w.Write(0));
			Send(1001, w => { Str(w, m_Id); w.Write(1); w.Write(120); });
			if (quickMatch) Send(1005, w => { Addresses(w); w.Write(0); });
		}

		void Addresses(BinaryWriter w)
		{
			int port = ((IPEndPoint)m_Udp.Client.LocalEndPoint).Port;
			Str(w, "127.0.0.1"); w.Write((ushort)port); Str(w, "127.0.0.1"); w.Write((ushort)port);
		}

		/// <summary>Rival match: ask a friend (1030), accept (1032) or reject (1033) the request it got, cancel its own (1036).</summary>
		public void AskRival(string friend) { Send(1030, w => { Str(w, friend); Addresses(w); }); }
		public void AcceptRival() { Send(1032, Addresses); }
		public void RejectRival() { Send(1033, w => { }); }
		public void CancelRival() { Send(1036, w => { }); }

		static void Str(BinaryWriter w, string s)
		{
			w.Write(s.Length);
			w.Write(Encoding.ASCII.GetBytes(s));
		}

		void Send(uint id, Action<BinaryWriter> body)
		{
			MemoryStream ms = new MemoryStream();
			body(new BinaryWriter(ms));
			lock (m_Out)
			{
				m_Out.Write(id);
				m_Out.Write((int)ms.Length);
				m_Out.Write(ms.ToArray());
				m_Out.Flush();
			}
		}

		void SendP2P(int id, Action<cPacketP2P> body)
		{
			cPacketP2P p = new cPacketP2P();
			p.packetID = id;
			body(p);
			byte[] whole = p.GetWholePacket();
			Send(100, w => { w.Write(whole.Length); w.Write(whole); });
		}

		void ReadTcp()
		{
			try
			{
				BinaryReader r = new BinaryReader(m_Tcp.GetStream());
				while (true)
				{
					uint id = r.ReadUInt32();
					BinaryReader f = new BinaryReader(new MemoryStream(r.ReadBytes(r.ReadInt32())));
					Got.Enqueue(id);
					if (1031 == id) RivalFrom = new string(f.ReadChars(f.ReadInt32()));
					if (1006 == id) Send(1007, w => w.Write(3));					// ping test: its result
					else if (1011 == id) SendP2P(GlobalDefine.PACKET_ID_CONNECT_REQ, p => { });					// join the host: connect request
					else if (101 == id) OnP2P(new cPacketP2P(f.ReadBytes(f.ReadInt32())));
				}
			}
			catch (Exception e) when (e is IOException || e is ObjectDisposedException || e is EndOfStreamException)
			{
			}
		}

		void OnP2P(cPacketP2P p)
		{
			switch (p.packetID)
			{
			case GlobalDefine.PACKET_ID_CONNECT_RES:	// connected: as receive_ConnectRes does, joined, then item, player and mission info; then ready
				Send(1012, w => { });
				SendP2P(GlobalDefine.PACKET_ID_PLAYER_ITEM_INFO, q => { q.push(0); q.push(1f); q.push(0); q.push(1f); q.push(false); q.push(0); q.push(0); });
				SendP2P(GlobalDefine.PACKET_ID_MY_INFO, q =>
				{
					q.push(120); q.push(0); q.push(m_Id); q.push(m_Name); q.push(1); q.push(0); q.push(0); q.push(0); q.push(0); q.push(0);
					q.push(1); q.push(-1); q.push(true); q.push(true); q.push(false); q.push(2); q.push(0);
				});
				SendP2P(GlobalDefine.PACKET_ID_MISSION_POWER_SPEED, q => { q.push(0); q.push(0); });
				SendP2P(GlobalDefine.PACKET_ID_READY, q => q.push(true));
				break;
			case GlobalDefine.PACKET_ID_MY_INFO:	// the host's info: version, parts, unique id, then nickname
				p.popInt();
				for (int n = p.popInt(); n > 0; n--) p.popInt();
				p.popString();
				HostName = p.popString();
				break;
			case GlobalDefine.PACKET_ID_START_GAME:	// start game
				StartGames++;
				break;
			}
		}

		void ReadUdp()
		{
			try
			{
				while (true)
				{
					IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
					byte[] d = m_Udp.Receive(ref from);
					// The hole punch, the ping and the continuous ping, answered straight back.
					if (d.Length > 0 && (149 == d[0] || 153 == d[0] || 151 == d[0])) m_Udp.Send(new byte[] { (byte)(d[0] - 1) }, 1, from);
				}
			}
			catch (Exception e) when (e is SocketException || e is ObjectDisposedException)
			{
			}
		}

		public void Dispose()
		{
			m_Tcp.Close();
			m_Udp.Close();
		}
	}
}
