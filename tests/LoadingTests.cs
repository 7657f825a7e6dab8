/*
 * Checks the first start: the loading text changes after a wait, a fresh save holds no gold and
 * nine hard pets, and a tap opens the menu.
 */
using Xunit;

public class LoadingTests
{
    [Fact]
    public void LoadingMakesTheSaveOnTheFirstRunReadsItAfterAndATapOpensTheMenu()
    {
        using var game = new Game();
        Assert.Equal("LOADING", game.Line("LoadingText"));
        game.Do("wait 1.5");
        Assert.Equal("TOUCH SCREEN TO CONTINUE", game.Line("LoadingText"));
        Assert.Equal(0, game.Save.gold);
        Assert.Equal(9, game.Save.hardPet.Count);

        game.Do("tap");
        Assert.Contains("== Menu ==", game.Screen);
        Assert.Equal("0", game.Line("GoldText"));
    }
}
