using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

public class LobbyShopTests
{
	// The first baby, Doogie, on the character creation screen: select it, OK, and Yes in the buy window.
	const string TakeFreeBaby = "wait 8\ntap StartBtn\nwait 3\ntap 274 170\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117\nwait 6";
	const string ToLobby = "wait 8\ntap StartBtn\nwait 6";
	// Shop lobby buttons (GUI 3x3 grid from (250,50), 58 px cells) and the item grid (from (245,115), 60 px steps).
	const string HairTab = "tap 279 181", AccessoriesTab = "tap 399 121";
	const string Item0 = "tap 274 175", Item1 = "tap 334 175", Item2 = "tap 394 175";
	// Yes (or OK) of the buy and message windows.
	const string Yes = "tap 206 117", WindowOK = "tap 240 126";

	static cStageButtons Lobby { get { return UnityEngine.Object.FindObjectOfType(typeof(cStageButtons)) as cStageButtons; } }

	[Fact]
	public void Explore()
	{
		string script = Environment.GetEnvironmentVariable("SHOP_SCRIPT");
		if (null == script) return;
		bool server = null != Environment.GetEnvironmentVariable("SHOP_SERVER");
		string data = Path.Combine(Path.GetTempPath(), "shop-server-" + Guid.NewGuid().ToString("N"));
		using (GameServer.Server srv = server ? new GameServer.Server(8891, data) : null)
		using (GameRun game = new GameRun(!server))
		{
			if (server) srv.Start();
			try
			{
				game.Do(TakeFreeBaby);
				cTutorialManager.instance.ResetData();
				cClientInfo.instance.GotCon(int.Parse(Environment.GetEnvironmentVariable("SHOP_CON") ?? "0"));
				cClientInfo.instance.WriteDataFile();
				game.Restart();
				game.Do(ToLobby);
				foreach (string line in File.ReadAllLines(script))
				{
					if (line.StartsWith("!con ")) { cClientInfo.instance.Con = int.Parse(line.Substring(5)); continue; }
					if (line == "!restart") { game.Restart(); continue; }
					game.Do(line);
				}
			}
			finally { File.WriteAllText("/tmp/shoplog.txt", game.Log.ToString()); }
		}
	}

	[Fact]
	public void ANewPlayersLobbyAndShopKeepWhatThePlayerChose()
	{
		using (GameRun game = new GameRun())
		{
			game.Do(TakeFreeBaby);
			Assert.Equal("stageScene", game.Scene);
			// The first baby starts the tutorial; the lobby is tried here without it, with medals as if earned.
			cTutorialManager.instance.ResetData();
			cClientInfo.instance.GotCon(2500);
			cClientInfo.instance.WriteDataFile();
			game.Restart();

			game.Do(ToLobby);
			string lobby = game.Screen;
			Assert.Contains("GUIText ItemName \"Doogie\"", lobby);
			Assert.Contains("texture=ConUI/NumTex2", lobby);
			Assert.Contains("texture=ConUI/NumTex5", lobby);
			Assert.Contains("LevelIcon texture=Level/common-lv0-icon", lobby);

			// Sports mode (the tutorial's) to slap, then the next stage.
			game.Do("tap ModeChangeBtn\nwait 1\ntap SceneBtn\nwait 1");
			Assert.Equal(0, PlayerPrefs.GetInt("OlympicMode"));
			Assert.Equal(1, PlayerPrefs.GetInt("StageIndex"));

			// Sunglasses, 1000 medals, the third accessory: the first tap tries it on, the second buys.
			game.Do("tap ItemBtn\nwait 2\n" + AccessoriesTab + "\nwait 2\n" + Item2 + "\nwait 1\n" + Item2 + "\nwait 1");
			Assert.Contains("\"Buy this item?\"", game.Screen);
			game.Do(Yes + "\nwait 1");
			Assert.Equal(1500, cClientInfo.instance.Con);
			Assert.Contains(8000, cClientInfo.instance.Parts);
			Assert.Contains(8000, cClientInfo.instance.Equip[0]);
			game.Restart();

			game.Do(ToLobby);
			Assert.Contains("SlappingBtn", game.Screen);
			Assert.True(Lobby.m_StageObject[1].active);
			Assert.Contains(8000, cClientInfo.instance.Equip[0]);
			// The lobby's baby is one mesh made of the worn parts' meshes.
			GameObject baby = (GameObject)typeof(cStageButtons).GetField("m_Character", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Lobby);
			Assert.Equal(cClientInfo.instance.Equip[0].Count, baby.GetComponent<SkinnedMeshRenderer>().sharedMesh.subMeshCount);
		}
	}
}
