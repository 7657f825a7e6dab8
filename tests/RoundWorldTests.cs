/*
 * Tests what happens around the player during a round: the floating enemy, the pause and back-key
 * handling, sharing a call for help, distance awards, background time and the scenery. Each test
 * starts a round with Rounds.Start. X reads an x coordinate out of any "(x, y)" position text so
 * that positions can be compared.
 */
using System;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;
using static Rounds;

public class RoundWorldTests
{
    /// <summary>
    /// X takes the text between the first '(' and the next comma. "Idle at (-6.0, 3.0)" gives −6.0.
    /// </summary>
    static float X(string position) => float.Parse(position.Split('(')[1].Split(',')[0]);

    [Fact]
    public void TheFloatingEnemyFollowsToThePlayersPlatformAndAttacks()
    {
        using var game = Start("Amateur");
        // The enemy's sound is listed only while effects are on. Escape opens pause, EffectButton
        // turns effects off, and escape closes pause again.
        Assert.Equal("Idle at (-6.0, 3.0), its sound playing", game.Line("floating enemy"));
        game.Do("key escape", "click EffectButton", "key escape");
        Assert.Equal("Idle at (-6.0, 3.0)", game.Line("floating enemy"));
        game.Do("land 1", "wait 3");
        // After 3 s the enemy is level with the player's x to one decimal place. Three seconds
        // more and its attack ends the round with the player down.
        Assert.Equal(X(game.Line("player")), X(game.Line("floating enemy")), 1);
        game.Do("wait 3");
        Assert.Contains("GameoverPanel", game.Line("open"));
        Assert.StartsWith("down", game.Line("player"));
    }

    [Fact]
    public void PauseAndTheBackKeyInARound()
    {
        using var game = Start();
        game.Do("key escape");
        // Escape goes back one panel at a time. From the how-to pages or the quit question it
        // returns to pause, and from pause it returns to the round.
        Assert.Equal(("LetterPanel, PausePanel", "ON"), (game.Line("open"), game.Line("MusicText")));
        game.Do("click MusicButton", "click EffectButton");
        Assert.Equal(("OFF", "OFF", "off"), (game.Line("MusicText"), game.Line("EffectText"), game.Line("music")));
        game.Do("key escape");
        Assert.Equal("LetterPanel", game.Line("open"));
        game.Do("click PauseButton", "click HowToButton");
        Assert.Equal("1/5", game.Line("HowToPage"));
        game.Do("key escape");
        Assert.Equal("LetterPanel, PausePanel", game.Line("open"));
        game.Do("click HomeButton", "key escape");
        Assert.Equal("LetterPanel, PausePanel", game.Line("open"));
        game.Do("click HomeButton", "click QuitOKButton");
        Assert.Contains("== Menu ==", game.Screen);
        // Both toggles are written to the save.
        Assert.False(game.Save.isMusicOn || game.Save.isEffectOn);
    }

    [Fact]
    public void AskingForHelpSharesTheLettersFoundSoFarAndTheImage()
    {
        using var game = Start();
        PlayUntil(game, g => g.Screen.Contains("GetItemPanel"));
        game.Do("click HelpButton");
        // For each letter index this takes the first character after "Letter{i} [", which is the
        // found letter or '?', and joins them with spaces.
        string letters = string.Join(" ", game.Word.Select((c, i) => game.Screen.Split("Letter" + i + " [")[1][0]));
        Assert.Contains("[share sheet \"Share Via\": ACTION_SEND, type text/plain, subject HELP !, stream -]", game.Screen);
        Assert.Contains("LETTERS : " + letters + " ", game.Screen);
        game.Do("click ShareButton", "wait 1");
        // ShareButton shares a PNG a second later, and the file it names must exist on disk.
        Assert.Contains("type image/png, subject Word Jump, stream file://", game.Screen);
        Assert.Contains("[share text: Jump with me and find the hidden word! / https://example.com/word-jump]", game.Screen);
        string image = game.Screen.Split("stream file://")[1].Split(']')[0];
        Assert.True(File.Exists(image));
    }

    [Fact]
    public void DistanceAwardsGiveItemsOnce()
    {
        using var game = Start();
        // Reaching a score of 500 sets the jumper flag and gives 5 police items and 5 colour
        // items. The next landing must not give them again.
        PlayUntil(game, g => g.Number("ScoreText") >= 500, 120, gold: false);
        Assert.True(game.Save.isNewbieJumperDone);
        Assert.Equal((5, 5), (game.Save.policeItem, game.Save.colorItem));
        Advance(game);
        Assert.Equal(5, game.Save.policeItem);
    }

    [Fact]
    public void TimeInTheBackgroundCountsInTheRoundsClock()
    {
        using var game = Start();
        float before = float.Parse(game.Line("TimeText").Split(' ')[0]);
        game.Do("pause");
        Thread.Sleep(2000);
        game.Do("resume", "wait 0.1");
        // Two seconds paused plus a 0.1 s wait must count fully, so the rise must lie between 2.05
        // and 3.
        Assert.InRange(float.Parse(game.Line("TimeText").Split(' ')[0]) - before, 2.05, 3);
    }

    [Fact]
    public void TheSceneryFollowsThePlayerAndMoves()
    {
        // The ostrich pet is owned and equipped so that the pet line exists.
        using var game = Start(save: s => (s.equipPet, s.petGroupIdx, s.petDetailIdx, s.easyPet[1].isHave) = ("OSTRICH", 0, 1, true));
        Assert.Contains("start ground there", game.Line("scenery"));
        game.Do("drag -200 -100");
        Assert.Contains("1 jump effects; start ground falling away", game.Line("scenery"));
        Assert.DoesNotContain("parallax 0.000 / 0.000", game.Line("scenery"));
        game.Do("land 5", "wait 2");
        Assert.Contains("parallax 0.000 / 0.000", game.Line("scenery"));
        Assert.Contains("0 jump effects; start ground gone", game.Line("scenery"));
        // The pet trails 1.5 units to the left of the player.
        Assert.Equal(X(game.Line("player")) - 1.5f, X(game.Line("pet")), 1);
        Assert.Contains("tiles from x -7.5 to 30", game.Line("scenery"));
        static string Clouds(Game g) => g.Line("scenery").Split("clouds at x ")[1].Split(';')[0];
        // Each check waits 1 s and needs the cloud positions to be non-empty and to have changed,
        // within 40 landings.
        PlayUntil(game, g =>
        {
            string before = Clouds(g);
            g.Do("wait 1");
            return before != "" && Clouds(g) != before;
        }, 40, gold: false);
    }
}
