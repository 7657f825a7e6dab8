/*
 * Plays the tutorial round on its fixed course. Tutorial starts it from the menu and clicks
 * through its comic, and Finish plays the rest of the course. The two tests compare a first
 * finish, which unlocks Newbie and gives items, with a repeated finish, which gives nothing.
 */
using System.Linq;
using Xunit;

public class TutorialTests
{
    static Game Tutorial(System.Action<CSave> save = null)
    {
        var game = new Game(save);
        // Three Next clicks and then OK close the tutorial comic before any test step runs.
        game.Do("tap", "click PlayButton", "click TutorialButton", "click ComicNextButton", "click ComicNextButton", "click ComicNextButton", "click ComicOKButton");
        return game;
    }

    /// <summary>Through the tutorial's row: colours for its special platforms, its letters and its keyboard.</summary>
    static void Finish(Game game) => game.Do("land 3", "click ChangeButton", "land 4", "click ChangeButton", "land 6", "pick 6",
        "land 7", "pick 7", "click InputButton", "type hi", "click DoneButton");

    [Fact]
    public void TheTutorialTeachesWithCheckpointsCoinsAndAFallAndItsWordOpensNewbie()
    {
        // Starting at tutorial level 1 lets the test see Checkpoint3 raise the level to 3 and open
        // how-to page 4.
        using var game = Tutorial(s => s.tutorialLevel = 1);
        Assert.Equal("HI", game.Word);
        Assert.Contains("Letter1 [?] 0%", game.Screen);
        Assert.DoesNotContain("Letter2 ", game.Screen);
        // The course always starts with these platforms: letters from platform 1 onwards, gold
        // from 2, and colours on 2 and 4.
        Assert.Equal(new[] { "0", "1+letter", "2c0+letter+gold", "3+letter+gold", "4c1+letter+gold" }, game.Platforms.Take(5));
        game.Do("touch Checkpoint3");
        Assert.Equal(("1/1", 3), (game.Line("HowToPage"), game.Save.tutorialLevel));
        Assert.Contains("HowToPage4 [how to page 4]", game.Screen);
        // As in a normal round, a tap on the platform after landing is no jump.
        game.Do("click HowToOKButton", "drag -200 -100", "land 1", "tap");
        Assert.StartsWith("on platform 1", game.Line("player"));
        game.Do("land 2", "pick 2");
        // The coin on platform 2 gives 50 gold, and landing there makes the score 2.
        Assert.Equal(("50", "2"), (game.Line("GoldCount"), game.Line("ScoreText")));
        game.Do("fall");
        // Falling puts the player back in the air at (3.0, 0.6). Landing on 4 does not change
        // that, and 4c1 is no longer listed.
        Assert.Equal("in the air, colour 0, at (3.0, 0.6)", game.Line("player"));
        game.Do("land 4");
        Assert.Equal("in the air, colour 0, at (3.0, 0.6)", game.Line("player"));
        Assert.DoesNotContain("4c1", game.Line("platforms"));
        Finish(game);
        Assert.Contains("WonBag [bag ", game.Screen);
        Assert.EndsWith("InputPanel, CorrectPanel", game.Line("open"));
        // A first finish gives 5 colour items, one bag and the tutorial flag.
        Assert.Equal((5, 1, true), (game.Save.colorItem, game.Save.bagCount, game.Save.isTutorialDone));
        game.Do("click CorrectOKButton", "key escape", "click HomeButton", "click QuitOKButton", "click PlayButton");
        // Only Amateur and Professional stay locked, so the tutorial word has opened Newbie.
        Assert.Equal("AmateurLock, ProfessionalLock", game.Line("locked"));
        game.Do("click AchievementButton");
        Assert.Contains("YOUR_ACHIEVEMENT_ID_TUTORIAL 100%", game.Screen);
    }

    [Fact]
    public void ASecondFinishedTutorialGivesNothingMore()
    {
        // With the tutorial already done at level 5, the course has no gold, and finishing it
        // gives no bag and no items.
        using var game = Tutorial(s => (s.isTutorialDone, s.tutorialLevel) = (true, 5));
        Assert.DoesNotContain("gold", game.Line("platforms"));
        Finish(game);
        Assert.Contains("WonBag [no bag]", game.Screen);
        Assert.Equal((0, 0), (game.Save.colorItem, game.Save.bagCount));
    }
}
