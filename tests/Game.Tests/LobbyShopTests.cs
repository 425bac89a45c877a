using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// The lobby (cStageButtons, stageScene) and its shop, as a new player meets them through the Host.
/// </summary>
public class LobbyShopTests
{
	// The free first baby, Doogie: select it on the character creation screen, OK, Yes.
	const string TakeFreeBaby = "wait 8\ntap StartBtn\nwait 3\ntap 274 170\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117\nwait 6";
	const string ToLobby = "wait 8\ntap StartBtn\nwait 6";
	// The shop lobby's tabs (GUI grid of 58 px buttons 60 px apart from (250,50)).
	const string BabyTab = "tap 279 241", SpecialTab = "tap 339 241", SetTab = "tap 399 241", HairTab = "tap 279 181", AccessoriesTab = "tap 399 121";
	// Yes of the buy windows (a part's, a set's, a cash-point item's) and OK of a message.
	const string Yes = "tap 206 117", YesSet = "tap 206 82", YesCashPoint = "tap 206 47", OK = "tap 240 126";

	/// <summary>A cell of a shop page (GUI grid of 59 px cells 60 px apart from (245,115)).</summary>
	static string Item(int i)
	{
		return "tap " + (274 + 60 * (i % 3)) + " " + (175 - 60 * (i / 3)) + "\nwait 1";
	}

	/// <summary>A cell tapped twice: the first tap tries the item on, the second asks to buy it.</summary>
	static string Twice(int i)
	{
		return Item(i) + "\n" + Item(i);
	}

	static cStageButtons Lobby { get { return UnityEngine.Object.FindObjectOfType(typeof(cStageButtons)) as cStageButtons; } }

	/// <summary>
	/// A new player takes the free baby; the tutorial it starts is turned off and the medals and
	/// experience are given as if earned, then the game starts again and goes to the lobby.
	/// </summary>
	static void NewPlayerInLobby(GameRun game, int medals, int exp)
	{
		game.Do(TakeFreeBaby);
		Assert.Equal("stageScene", game.Scene);
		cTutorialManager.instance.ResetData();
		cClientInfo.instance.GotCon(medals);
		cClientInfo.instance.Exp = exp;
		cClientInfo.instance.WriteDataFile();
		game.Restart();
		game.Do(ToLobby);
		Assert.Equal("stageScene", game.Scene);
		CloseMissionWindows(game);
	}

	/// <summary>Closes the windows of missions just completed (their exit button).</summary>
	static void CloseMissionWindows(GameRun game)
	{
		while (game.Screen.Contains("texture=Mission/mission-bonusGift-text")) game.Do("tap 240 47\nwait 1");
	}

	[Fact]
	public void ANewPlayersLobbyAndShopKeepWhatThePlayerChose()
	{
		using (GameRun game = new GameRun())
		{
			NewPlayerInLobby(game, 2500, 0);
			string lobby = game.Screen;
			Assert.Contains("GUIText ItemName \"Doogie\"", lobby);
			Assert.Contains("texture=ConUI/NumTex2", lobby);
			Assert.Contains("texture=ConUI/NumTex5", lobby);
			Assert.Contains("LevelIcon texture=Level/common-lv0-icon", lobby);

			// From sports mode (the tutorial's) to slap, then the next stage.
			game.Do("tap ModeChangeBtn\nwait 1\ntap SceneBtn\nwait 1");
			Assert.Equal(0, PlayerPrefs.GetInt("OlympicMode"));
			Assert.Equal(1, PlayerPrefs.GetInt("StageIndex"));

			// The sunglasses, 1000 medals.
			game.Do("tap ItemBtn\nwait 2\n" + AccessoriesTab + "\nwait 2\n" + Twice(2));
			Assert.Contains("\"Buy this item?\"", game.Screen);
			game.Do(Yes + "\nwait 1");
			Assert.Equal(1500, cClientInfo.instance.Con);
			Assert.Contains(8000, cClientInfo.instance.Parts);
			Assert.Contains(8000, cClientInfo.instance.Equip[0]);
			game.Restart();

			game.Do(ToLobby);
			Assert.Contains("SlappingBtn", game.Screen);
			Assert.True(Lobby.m_StageObject[1].active);
			// The lobby's baby is one mesh made of the worn parts' meshes, the sunglasses among them.
			Assert.Contains(8000, cClientInfo.instance.Equip[0]);
			GameObject baby = (GameObject)typeof(cStageButtons).GetField("m_Character", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Lobby);
			Assert.Equal(cClientInfo.instance.Equip[0].Count, baby.GetComponent<SkinnedMeshRenderer>().sharedMesh.subMeshCount);
		}
	}

	[Fact]
	public void TheShopRefusesWhatTheLevelOrTheMedalsDoNotAllowAndBillingDoesNotPay()
	{
		using (GameRun game = new GameRun())
		{
			NewPlayerInLobby(game, 500, 0);
			// The curly hair needs level 2.
			game.Do("tap ItemBtn\nwait 2\n" + HairTab + "\nwait 2\n" + Twice(1));
			Assert.Contains("\"Your level is too low for this item.\"", game.Screen);
			// The helmet costs $0.99.
			game.Do(OK + "\nwait 1\n" + Twice(3) + "\n" + Yes + "\nwait 1");
			// The sunglasses cost 1000 medals; Yes goes on to the medal packs, the first $0.99.
			game.Do("tap BackBtn\nwait 2\n" + AccessoriesTab + "\nwait 2\n" + Twice(2) + "\n" + Yes + "\nwait 1");
			Assert.Contains("\"You do not have enough medals. Get more medals?\"", game.Screen);
			game.Do(Yes + "\nwait 2\n" + Twice(0) + "\n" + Yes + "\nwait 1");
			Assert.Contains("\"Purchases are made through the store.\"", game.Screen);
			game.Do(OK + "\nwait 1");

			string log = game.Log.ToString();
			Assert.Contains("[StoreKit] product 2001: not paid", log);
			Assert.Contains("[StoreKit] product 12000: not paid", log);
			Assert.Equal(500, cClientInfo.instance.Con);
			Assert.DoesNotContain(3008, cClientInfo.instance.Parts);
			Assert.DoesNotContain(2001, cClientInfo.instance.Parts);
			Assert.DoesNotContain(8000, cClientInfo.instance.Parts);
		}
	}

	[Fact]
	public void ABabyBoughtInTheShopIsShownItsOwnGoodsAndItsSetIsBoughtWithMedals()
	{
		using (GameRun game = new GameRun())
		{
			// Level 5, as the sports sets need.
			NewPlayerInLobby(game, 9000, cClientInfo.getLevelLimit(5));
			game.Do("tap ItemBtn\nwait 2\n" + BabyTab + "\nwait 2\n" + Twice(1) + "\n" + Yes + "\nwait 1");
			Assert.Equal(1, cClientInfo.instance.BabyWho);
			Assert.NotEmpty(cClientInfo.instance.Equip[1]);
			CloseMissionWindows(game);

			game.Do("tap BackBtn\nwait 2\n" + HairTab + "\nwait 2");
			Assert.Contains("texture=3001", game.Screen);
			Assert.DoesNotContain("texture=3000", game.Screen);

			// Momoka's sports set, 6000 medals.
			game.Do("tap BackBtn\nwait 2\n" + SetTab + "\nwait 2\n" + Twice(0));
			Assert.Contains("texture=9001", game.Screen);
			int medals = cClientInfo.instance.Con;
			game.Do(YesSet + "\nwait 1");
			Assert.Equal(medals - 6000, cClientInfo.instance.Con);
			Assert.Contains(9001, cClientInfo.instance.Packages);
			Assert.Equal(9001, cClientInfo.instance.PackageEquip[1]);
			Assert.Contains(4101, cClientInfo.instance.Equip[1]);
		}
	}

	[Fact]
	public void TheServerEndsItemsByTheirPeriodNamesThePlayerAndRefusesCashPointsTheyLack()
	{
		string save;
		using (GameRun first = new GameRun())
		{
			first.Do(TakeFreeBaby);
			Assert.Equal("stageScene", first.Scene);
			cTutorialManager.instance.ResetData();
			// Items bought earlier: a big head (30 days) ten days and an hour ago, an EXP booster
			// (7 days) eight days ago, and energy drinks (5 uses).
			cClientInfo.instance.BuyItem(13000, DateTime.Now.AddDays(-10).AddHours(-1));
			cClientInfo.instance.BuyItem(13002, DateTime.Now.AddDays(-8));
			cClientInfo.instance.BuyItem(13006, DateTime.Now);
			cClientInfo.instance.WriteOlympicDataFile();
			save = first.SaveDir;
		}

		string data = Path.Combine(Path.GetTempPath(), "game-tests", "server-" + Guid.NewGuid().ToString("N"));
		using (GameServer.Server server = new GameServer.Server(8891, data))
		using (GameRun game = new GameRun(false, save))
		{
			server.Start();
			game.Do(ToLobby);
			Assert.False(cClientInfo.instance.HasItem(13002));
			game.Do("tap ItemBtn\nwait 2\n" + SpecialTab + "\nwait 2\n" + Item(0));
			string shop = game.Screen;
			Assert.Contains("GUIText ItemName \"Big Head\"", shop);
			// The drinks' uses on their cell, and the big head's days left in the info panel.
			Assert.Matches(@"GUI\.DrawTexture \(x:\d+, y:275, [^)]*\) texture=ItemInfoUI/WhiteText5", shop);
			Assert.Matches(@"GUI\.DrawTexture [^\n]*WhiteText1\nGUI\.DrawTexture [^\n]*WhiteText9\n[^\n]*inventory-remainDay-text", shop);

			// Speed Up costs 200 cash points; the player has none.
			game.Do(Twice(5) + "\n" + YesCashPoint + "\nwait 4");
			Assert.Contains("\"You do not have enough cash points.\"", game.Screen);
			Assert.False(cClientInfo.instance.HasItem(13005));
			game.Do("tap 274 126\nwait 1\ntap BackBtn\nwait 2\ntap BackBtn\nwait 2");

			// The profile opens once the player has a nickname.
			game.Do("tap OpenBtn\nwait 4\n" + OK + "\nwait 1\ntype Tester1\nwait 1\n" + Yes + "\nwait 3");
			Assert.Contains("\"Done!\"", game.Screen);
			game.Do(OK + "\nwait 2\ntap OpenBtn\nwait 1");
			string profile = game.Screen;
			Assert.Contains("GUIText Name \"Tester1\"", profile);
			Assert.Contains("GUIText Level \"Rookie\"", profile);
			Assert.Contains("GUIText LevelInfoText \"Lv1\"", profile);
			Assert.Contains("GUIText Win \"0/0\"", profile);
		}
	}
}
