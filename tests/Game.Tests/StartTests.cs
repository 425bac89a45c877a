/*
 * Drives the game through GameRun's scripted waits and taps: the splash must hand over to the main
 * menu, and play time kept on a pause must be sent at the next start.
 */
using Xunit;

public class StartTests
{
	[Fact]
	public void SplashRunsItsLogosAndLoadsTheMainMenu()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("wait 2");
			Assert.Equal("StartScene", game.Scene);
			Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 10));
			game.Do("wait 5");
			Assert.Contains("StartBtn", game.Screen);
		}
	}

	[Fact]
	public void PlayTimesKeptOnPauseAreReportedAtTheNextStart()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("wait 2");
			// A pause, then a resume, keeps a play time; the restarted game reports it, and the
			// log is checked a second after that start.
			UnityEngine.Engine.Pause(true);
			UnityEngine.Engine.Pause(false);
			game.Restart();
			game.Do("wait 1");
			Assert.Contains("[Flurry] SendPlayTimeData", game.Log.ToString());
		}
	}
}
