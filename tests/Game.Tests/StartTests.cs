using Xunit;

public class StartTests
{
	[Fact]
	public void SplashRunsItsLogosAndLoadsTheMainMenu()
	{
		using (GameRun game = new GameRun())
		{
			game.Do("wait 2");
			// After "wait 2" the splash scene must still be the current one.
			Assert.Equal("StartScene", game.Scene);
			Assert.True(game.WaitFor(() => "StartMenu2" == game.Scene, 10));
			game.Do("wait 5");
			Assert.Contains("StartBtn", game.Screen);
		}
	}
}
