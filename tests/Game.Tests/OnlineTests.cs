using System;
using System.IO;
using Xunit;

public class OnlineTests
{
	[Fact]
	public void ScratchMakeBase()
	{
		string dir = "/tmp/online/base";
		if (Directory.Exists(dir)) Directory.Delete(dir, true);
		using (GameRun game = new GameRun(true, dir))
		{
			game.Do("wait 8\ntap StartBtn\nwait 3\ntap 274 171\nwait 1\ntap 190 22\nwait 1\ntap 206 117");
			bool ok = game.WaitFor(() => "stageScene" == game.Scene, 10);
			File.WriteAllText("/tmp/online/base.log", game.Log.ToString());
			Assert.True(ok);
			cTutorialManager.instance.ResetData();
			game.Restart();
			game.Do("wait 8\ntap StartBtn");
			Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
			game.Do("wait 3\nscreen");
			File.WriteAllText("/tmp/online/base.log", game.Log.ToString());
		}
	}
}
