using System.IO;
using UnityEngine;
using Xunit;

public class TutorialMissionTests
{
	[Fact]
	public void Scratch()
	{
		using (GameRun game = new GameRun(true, "/tmp/tut/scratch-save-" + System.Guid.NewGuid().ToString("N")))
		{
			try
			{
				game.Do("wait 8\ntap StartBtn\nwait 2\ntap 274 171\nwait 1\ntap BabyOkBtn\nwait 1\ntap 206 117");
				Assert.True(game.WaitFor(() => "stageScene" == game.Scene, 10));
				game.Do("wait 2");
				cTutorialManager.instance.State = cTutorialManager.TutorialState.ArcadeClear;
				cSceneManager.instance.LoadLevel("stageScene");
				game.Do("wait 4");
				game.Log.WriteLine("=== SCREEN1\n" + game.Screen);
				game.Do(File.ReadAllText("/tmp/tut/scratch.txt").TrimEnd());
			}
			finally { File.WriteAllText("/tmp/tut/scratch.log", game.Log.ToString() + "\n=== END\n" + game.Screen); }
		}
	}
}
