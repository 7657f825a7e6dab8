/*
 * Drives whole rounds through Game's text commands and reads the results back from the screen
 * lines and the save. The Rounds helpers do most of the work: Start enters a mode, Advance lands
 * farther on, and PlayUntil picks up items and advances until a predicate holds or it throws. The
 * tests cover round setup, aiming and colours, platform generation, pick-ups, answering the word
 * and its rewards, and hints.
 */
using System.Linq;
using Xunit;
using static Rounds;

public class RoundTests
{
    [Fact]
    public void ARoundStartsWithAWordItsSlotsTheClockTheSensitivityItemsAndTheComicTheFirstTime()
    {
        // The tutorial is marked done so the menu opens directly, and one colour item is owned so
        // ColorItemButton can equip it. cartoon is left unset, so the comic appears.
        using var game = new Game(s => (s.isTutorialDone, s.colorItem) = (true, 1));
        game.Do("tap", "click ColorItemButton", "click PlayButton", "click NewbieButton");
        string word = game.Word;
        Assert.Contains(word, CWordManager.wordsEasy);
        // Slots are numbered from 0. A 4-letter word shows Letter3 but no Letter4.
        Assert.Contains("Letter" + (word.Length - 1) + " [?] 0%", game.Screen);
        Assert.DoesNotContain("Letter" + word.Length + " ", game.Screen);
        Assert.Contains("ColorItemOn [color item]", game.Screen);
        Assert.Contains("ComicPage [EasyGame comic 1]", game.Screen);
        // Closing the comic this way must record cartoon[1]. The restart below checks that the
        // comic then stays closed.
        game.Do("click ComicNextButton", "click ComicNextButton", "click ComicNextButton", "check", "click ComicOKButton");
        Assert.DoesNotContain("ComicPanel", game.Line("open"));
        Assert.True(game.Save.cartoon[1]);
        // The clock is the first space-separated token of TimeText. Comparing to one decimal
        // place, the clock must read exactly 3 more after the slide and the 2-second wait.
        float time = float.Parse(game.Line("TimeText").Split(' ')[0]);
        game.Do("slide 8", "wait 2");
        Assert.Equal("8", game.Line("SensitivityText"));
        Assert.Equal(time + 3, float.Parse(game.Line("TimeText").Split(' ')[0]), 1);

        game.Restart();
        game.Do("tap", "click PlayButton", "click NewbieButton");
        Assert.DoesNotContain("ComicPanel", game.Line("open"));
        // The slider value is saved, so it survives the restart.
        Assert.Equal("8", game.Line("SensitivityText"));
    }

    [Fact]
    public void DraggingAimsAndJumpsColoursChangeAndLandingScoresAndBuildsMorePlatforms()
    {
        using var game = Start();
        int last = Index(game.Platforms.Last());
        // This drag gives a full arrow and 10 trajectory points and launches the player while
        // still showing colour 0.
        game.Do("drag -200 -100");
        Assert.Contains("(aiming: arrow 100%, 10 trajectory points)", game.Screen);
        Assert.StartsWith("in the air, colour 0", game.Line("player"));
        game.Do("tap");
        Assert.StartsWith("in the air, colour 1", game.Line("player"));
        game.Do("key space");
        // Tap, then space, then ChangeButton move the player's colour from 0 to 1 and back to 0,
        // with the spinner showing colour 2 in between.
        Assert.Contains("ColourSpinner [colour 2]", game.Screen);
        game.Do("click ChangeButton");
        Assert.StartsWith("in the air, colour 0", game.Line("player"));
        // a quick tap on the platform is no jump, whatever force the last jump had
        game.Do("land 1", "tap");
        // Landing on platform 1 scores 1, and the player line's first comma field gives where the
        // player is.
        Assert.Equal(("1", "on platform 1"), (game.Line("ScoreText"), game.Line("player").Split(',')[0]));
        Assert.True(Index(game.Platforms.Last()) > last);

        // The player is on colour 0 here, so this picks a coloured platform whose colour does not
        // match. Landing on it ends the round after 1.5 s, with the distance left at the score of
        // 1.
        string special = game.Platforms.First(p => p.Contains('c') && Colour(p) != 0);
        game.Do("land " + Index(special), "wait 1.5");
        Assert.Contains("GameoverPanel, DamnitPanel", game.Line("open"));
        Assert.Equal("1", game.Line("GameoverDistance"));
    }

    [Fact]
    public void PlatformsAndEnemiesStartMovingFartherOn()
    {
        using var game = Start();
        // No moving platforms (marked '~') or enemies exist at the start. Within 40 landings a
        // moving enemy and a moving numbered platform must both appear.
        Assert.DoesNotContain(game.Platforms, p => p.Contains('~') || p.StartsWith("enemy"));
        PlayUntil(game, g => g.Platforms.Any(p => p.StartsWith("enemy~")) && g.Platforms.Any(p => char.IsDigit(p[0]) && p.Contains('~')), 40);
    }

    [Fact]
    public void EachPlatformHasANumberOfItsOwn()
    {
        using var game = Start("Amateur");
        // After 24 advances in Amateur, platform numbers pass 60 and no two shown platforms share
        // a number.
        for (int i = 0; i < 24; i++) Advance(game);
        int[] numbers = game.Platforms.Where(p => char.IsDigit(p[0])).Select(Index).ToArray();
        Assert.True(numbers.Max() > 60);
        Assert.Equal(numbers.Distinct(), numbers);
    }

    [Fact]
    public void PickUpsFillLetterSlotsGiveGuessesAndAddGoldDoubledByTheGoldItem()
    {
        // The equip argument clicks GoldItemButton, so the one owned gold item is active for this
        // round.
        using var game = Start(save: s => s.goldItem = 1, equip: "Gold");
        PlayUntil(game, g => g.Screen.Contains("GetItemPanel"));
        // "CardLetter [" is 12 characters long, so Substring(12, 1) is the letter on the card.
        string letter = game.Screen.Split('\n').First(l => l.Contains("CardLetter [")).Trim().Substring(12, 1);
        Assert.Contains(letter, game.Word);
        Assert.Matches(@"Letter\d \[" + letter + @"\]", game.Screen);
        // With gold false, PlayUntil leaves coins unpicked, so they build up until at least two
        // are shown.
        PlayUntil(game, g => g.Platforms.Count(p => p.Contains("+gold")) > 1, gold: false);
        string coin = game.Platforms.First(p => p.Contains("+gold"));
        int gold = game.Number("GoldCount");
        game.Do("pick " + Index(coin));
        // The accepted rises are the coin amounts doubled by the gold item. The save must match
        // the counter straight away.
        Assert.Contains(game.Number("GoldCount") - gold, new[] { 20, 60, 200 });
        Assert.Equal(game.Number("GoldCount"), game.Save.gold);
        PlayUntilKeyboards(game, 1, gold: false);
    }

    [Fact]
    public void TheRightWordWinsItsFirstClearRewardsABagAndRecordsAWrongOneShowsTheWrongPanel()
    {
        // Newbie is marked not done, so this clear is the first one and earns the first-clear
        // reward.
        using var game = Start(save: s => s.isNewbieDone = false);
        PlayUntilKeyboards(game, 2);
        int keyboards = game.Number("KeyboardCount");
        game.Do("click InputButton");
        // Opening the input costs one keyboard and starts a countdown at 29.
        Assert.Equal(("29", keyboards - 1), (game.Line("InputCountdown"), game.Number("KeyboardCount")));
        game.Do("type WRONG", "click DoneButton");
        Assert.Contains("WrongPanel", game.Line("open"));
        game.Do("click WrongBackButton", "click InputButton");
        int gold = game.Save.gold;
        // The word is typed in lower case, so the answer check must ignore case.
        game.Do("type " + game.Word.ToLower(), "click DoneButton");
        Assert.Contains("CorrectPanel", game.Line("open"));
        Assert.Matches(@"WonBag \[bag [01]\]", game.Screen);
        Assert.Equal((game.Line("ScoreText"), game.Line("ScoreText")), (game.Line("DistanceText"), game.Line("BestDistanceText")));
        float time = float.Parse(game.Line("ClearTimeText"));
        Assert.Equal(time.ToString("N1"), game.Line("BestTimeText"));
        // A first clear adds 2000 gold, plus 2000 more when the clear time is at most 150. For
        // example, a time of 120 adds 4000.
        Assert.Equal(gold + 2000 + (time <= 150 ? 2000 : 0), game.Save.gold);
        Assert.Equal((true, 1), (game.Save.isNewbieDone, game.Save.bagCount));
        game.Do("click CorrectOKButton", "click PauseButton", "click HomeButton", "click QuitOKButton", "click RankButton");
        // The leaderboard entry shows the saved easy best score.
        Assert.Contains("YOUR_LEADERBOARD_ID_EASY_SCORE " + game.Save.easybestScore, game.Screen);
        Assert.Contains("Bag0Button [bag", game.Screen);
    }

    [Fact]
    public void ARoundClearedBeforeGivesNoFirstClearRewardAndAFullBagRowNoBag()
    {
        using var game = Start(save: s =>
        {
            s.isNewbieMasterDone = true;
            // All six bag slots are filled and bagCount is 6, so no bag can be won. With the
            // master flag set, no first-clear gold is given either.
            foreach (var bag in new[] { s.bag0, s.bag1, s.bag2, s.bag3, s.bag4, s.bag5 }) (bag.isHave, bag.type, bag.openTime) = (true, 1, System.DateTime.Now.ToString());
            s.bagCount = 6;
        });
        PlayUntilKeyboards(game, 1);
        int gold = game.Save.gold;
        game.Do("click InputButton", "type " + game.Word, "click DoneButton");
        Assert.Contains("WonBag [no bag]", game.Screen);
        Assert.Equal((gold, 6), (game.Save.gold, game.Save.bagCount));
    }

    [Theory]
    [InlineData("Amateur")]
    [InlineData("Professional")]
    public void TheFirstClearOfAmateurGivesItemsForNoGoldAndOfProfessionalAUniquePet(string mode)
    {
        // Amateur is left not done only in its own case, so each mode gets its first clear. The
        // master flags are set so that only the first-clear reward changes the save.
        using var game = Start(mode, s => (s.gold, s.isAmateurDone, s.isAmateurMasterDone, s.isProfessionalMasterDone) = (500, mode != "Amateur", true, true));
        PlayUntilKeyboards(game, 1, gold: false);
        game.Do("click InputButton", "type " + game.Word, "click DoneButton");
        CSave save = game.Save;
        // The Amateur reward gives 15 gold items and 15 colour items while leaving the 500 gold
        // untouched. The Professional reward owns only hardPet[6].
        if (mode == "Amateur")
            Assert.Equal((15, 15, 500, true), (save.goldItem, save.colorItem, save.gold, save.isAmateurDone));
        else
            Assert.Equal((true, 1, true), (save.hardPet[6].isHave, save.hardPet.Count(p => p.isHave), save.isProfessionalDone));
    }

    [Fact]
    public void HintsSellTheWordsLettersInOrderForRisingGold()
    {
        // 1000 gold pays for both hints: 1000 − 100 − 200 = 700.
        using var game = Start(save: s => s.gold = 1000);
        PlayUntilKeyboards(game, 2, gold: false);
        game.Do("click InputButton", "click HintButton");
        Assert.Equal("GET HINT | 100 G", game.Line("HintBuyText"));
        // The hint slots are numbered from 0, like the letter slots.
        Assert.Contains("HintLetter" + (game.Word.Length - 1) + " [?]", game.Screen);
        Assert.DoesNotContain("HintLetter" + game.Word.Length, game.Screen);
        game.Do("click HintBuyButton");
        Assert.Contains("HintLetter0 [" + game.Word[0] + "]", game.Screen);
        Assert.DoesNotContain("HintBuyButton", game.Line("buttons"));
        // A wrong answer and a return to the input bring the hint button back at a price of 200.
        game.Do("type X", "click DoneButton", "click WrongBackButton", "click InputButton");
        Assert.Equal("GET HINT | 200 G", game.Line("HintBuyText"));
        game.Do("click HintBuyButton");
        Assert.Contains("HintLetter1 [" + game.Word[1] + "]", game.Screen);
        Assert.Equal((700, "700"), (game.Save.gold, game.Line("GoldCount")));
    }

    [Fact]
    public void AHintNeedsItsGold()
    {
        // 99 gold is one short of the first hint's 100, so buying reveals nothing and spends
        // nothing.
        using var game = Start(save: s => s.gold = 99);
        PlayUntilKeyboards(game, 1, gold: false);
        game.Do("click InputButton", "click HintButton", "click HintBuyButton");
        Assert.Contains("HintLetter0 [?]", game.Screen);
        Assert.Equal(99, game.Save.gold);
    }
}
