/*
 * Checks what happens when the player dies in a round: an equipped item or pet whose kind covers
 * that death shows its used image and lets play go on after its OK button, and one that does not
 * cover it, or is used up, leaves the game-over panels to open. Each test starts a round through
 * Rounds.Start with an edited save, types host commands such as land, fall, wait and click, and
 * reads labelled lines through Game.Line. The first test also follows a death through the
 * interstitial ad, a rewarded-video continue and the return to the menu.
 */
using System.Linq;
using Xunit;
using static Rounds;

public class DeathTests
{
    [Fact]
    public void AnEquippedItemSavesTheOtherwiseTheGameOverScreenAnAdAndAContinue()
    {
        using var game = Start(save: s => s.fallItem = 1, equip: "Fall");
        game.Do("land 1", "fall", "wait 1.5");
        Assert.Contains("UsedItemImage [fall item]", game.Screen);
        game.Do("click UseItemOKButton");
        // One fall item covers one fall: after OK the player is back in the air and the item's
        // on-round mark is gone.
        Assert.StartsWith("in the air", game.Line("player"));
        Assert.DoesNotContain("FallItemOn", game.Screen);

        game.Do("land 1", "fall", "wait 1.5");
        Assert.Equal(("LetterPanel, GameoverPanel, DamnitPanel", "1", "1"), (game.Line("open"), game.Line("GameoverDistance"), game.Line("GameoverBest")));
        game.Do("wait 2.5");
        Assert.Contains("[interstitial ad shown]", game.Screen);
        Assert.Contains("ResultPanel", game.Line("open"));
        game.Do("click ContinueButton");
        Assert.Contains("[rewarded video ad shown]", game.Screen);
        Assert.Equal("LetterPanel", game.Line("open"));
        game.Do("land 1", "fall", "wait 4.5");
        // Once the continue has been used, a further death no longer offers ContinueButton.
        Assert.DoesNotContain("ContinueButton", game.Line("buttons"));
        game.Do("click MenuButton");
        Assert.Contains("== Menu ==", game.Screen);
        Assert.Equal(1, game.Save.easybestScore);
    }

    [Theory]
    [InlineData("Color", "fall", false)]
    [InlineData("Police", "fall", false)]
    [InlineData("Color", "wrong colour", true)]
    [InlineData("Police", "enemy", true)]
    public void EachItemSavesFromItsOwnDeath(string item, string death, bool saved)
    {
        using var game = Start(death == "enemy" ? "Amateur" : "Newbie", s => s.colorItem = s.policeItem = 1, item);
        if (death == "fall") game.Do("fall");
        else if (death == "enemy") game.Do("land 1", "wait 6");
        else game.Do("land " + Index(game.Platforms[1..].First(p => p.Contains('c') && Colour(p) != 0)));
        game.Do("wait 2");
        Assert.Equal(saved, game.Screen.Contains("UsedItemImage [" + item.ToLower() + " item]"));
        Assert.Equal(!saved, game.Line("open").Contains("GameoverPanel"));
    }

    [Fact]
    public void AfterTheItemSavesFromTheFloatingEnemyItFollowsThePlayerAndAttacksAgain()
    {
        using var game = Start("Amateur", s => s.policeItem = 1, "Police");
        game.Do("land 1", "wait 8", "click UseItemOKButton", "land 2", "wait 6");
        Assert.Equal(("down", "LetterPanel, GameoverPanel, DamnitPanel"), (game.Line("player").Split(',')[0], game.Line("open")));
    }

    [Fact]
    public void APetSavesFromItsDeathsTwiceForTheProfessionalUniqueOnes()
    {
        using var game = Start(save: s => (s.equipPet, s.petGroupIdx, s.petDetailIdx, s.hardPet[6].isHave) = ("VAQUITA", 2, 6, true));
        for (int life = 0; life < 2; life++)
        {
            game.Do("fall", "wait 2");
            Assert.Contains("UsedPetImage [VAQUITA]", game.Screen);
            game.Do("click UsePetOKButton", "land 1");
        }
        // After two saves the pet line is gone, so the third fall ends the round.
        Assert.Null(game.Line("pet"));
        game.Do("fall", "wait 2");
        Assert.Contains("GameoverPanel", game.Line("open"));
    }

    [Fact]
    public void APetDoesNotSaveFromADeathItsKindDoesNotCover()
    {
        using var game = Start(save: s => (s.equipPet, s.petGroupIdx, s.petDetailIdx, s.hardPet[2].isHave) = ("GORILLA", 2, 2, true));
        Assert.NotNull(game.Line("pet"));
        game.Do("fall", "wait 2");
        Assert.Contains("GameoverPanel", game.Line("open"));
    }
}
