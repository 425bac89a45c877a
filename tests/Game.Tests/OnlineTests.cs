using Xunit;

/// <summary>The online features without the server stand-in: the game says so and plays offline.</summary>
public class OnlineTests
{
	const string TakeFreeBaby = "wait 8\ntap StartBtn\nwait 3\ntap 274 170\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117\nwait 6";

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
}
