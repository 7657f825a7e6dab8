/*
 * Drives the main menu reached by tapping past the loading screen; each test first edits the save
 * through Game's constructor, then clicks buttons by name and reads labelled screen lines. Covers
 * the menu's counts and banner, equipping items, the level locks, settings kept across a restart,
 * pets, the gold shop and the store for money products, timed bags and their rewards, the all-pets
 * bonus, comics, the back key, and the leaderboard, achievement and rate buttons. Results are
 * checked both on the screen and in the saved record through Game.Save.
 */
using System;
using System.Linq;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Starts a game on an optionally edited save and taps once to pass the loading screen; the
    /// caller owns the returned Game and disposes it, as every test does with using.
    /// </summary>
    static Game Menu(Action<CSave> save = null)
    {
        var game = new Game(save);
        game.Do("tap");
        return game;
    }

    [Fact]
    public void MenuShowsGoldItemsTheEquippedPetAndABanner()
    {
        using var game = Menu(s =>
        {
            (s.gold, s.goldItem, s.policeItem, s.fallItem, s.colorItem) = (1234, 1, 2, 3, 4);
            s.hardPet[6].isHave = true;
            (s.equipPet, s.petGroupIdx, s.petDetailIdx) = ("VAQUITA", 2, 6);
        });
        Assert.Contains("[banner ad shown]", game.Screen);
        Assert.Equal("1234", game.Line("GoldText"));
        // Maps the four count labels through Game.Line in order, so each count set in the save is
        // checked against its own label.
        Assert.Equal(new[] { "1", "2", "3", "4" }, new[] { "GoldItemCount", "PoliceItemCount", "FallItemCount", "ColorItemCount" }.Select(game.Line));
        Assert.Contains("PetImage [VAQUITA]", game.Screen);
        Assert.Equal("VAQUITA", game.Line("PetNameText"));
        Assert.Equal("SAVE LIFE FROM WRONG DISGUISE & FALL TWICE 100%", game.Line("PetSkillText"));
    }

    [Fact]
    public void RemovedAdsShowNoBanner()
    {
        using var game = Menu(s => s.didBuyRemoveAd = true);
        Assert.Contains("== Menu ==", game.Screen);
        Assert.DoesNotContain("banner", game.Screen);
    }

    [Fact]
    public void EquippedItemsListTheirEffects()
    {
        using var game = Menu(s => (s.goldItem, s.policeItem) = (2, 1));
        game.Do("click GoldItemButton", "click PoliceItemButton");
        Assert.Contains("GoldItemEquipped [gold item equipped]", game.Screen);
        // With gold then police equipped the effects read in that order, each as ;EFFECT |, and
        // unequipping gold drops only its entry.
        Assert.Equal(";GAIN DOUBLE GOLD | ;SAVE LIFE FROM ENEMY ONCE |", game.Line("ItemInfoText"));
        game.Do("click GoldItemButton");
        Assert.DoesNotContain("GoldItemEquipped", game.Screen);
        Assert.Equal(";SAVE LIFE FROM ENEMY ONCE |", game.Line("ItemInfoText"));
    }

    [Fact]
    public void EquippingAnItemNoneOwnedOpensTheShopOnItsItemsTab()
    {
        using var game = Menu();
        game.Do("click FallItemButton");
        Assert.Contains("open: ShopPanel", game.Screen);
        // With none owned the item is not equipped, so no ItemInfoText line is printed and Line
        // gives null.
        Assert.Equal("50 G BUY", game.Line("FallItemBuyText"));
        Assert.Null(game.Line("ItemInfoText"));
    }

    [Fact]
    public void GameSelectShowsLocksAndRecordsAndStartingSpendsEquippedItems()
    {
        using var game = Menu(s => (s.isTutorialDone, s.isNewbieDone, s.easybestScore, s.easybestTime, s.goldItem) = (true, true, 42, 77.5f, 2));
        game.Do("click GoldItemButton", "click PlayButton");
        // With Tutorial and Newbie done, only Professional is still locked.
        Assert.Equal("ProfessionalLock", game.Line("locked"));
        Assert.Equal("BEST RECORD | ;DISTANCE : 42 M | ;TIME : 77.5 SEC", game.Line("NewbieRecord"));
        Assert.Equal("BEST RECORD | ;DISTANCE : NONE | ;TIME : NONE |", game.Line("AmateurRecord"));
        game.Do("click AmateurButton");
        Assert.Contains("== NormalGame ==", game.Screen);
        // Starting the round takes one equipped gold item from the save, 2 down to 1, and marks it
        // on in the round.
        Assert.Equal(1, game.Save.goldItem);
        Assert.Contains("GoldItemOn [gold item]", game.Screen);
    }

    [Fact]
    public void OnlyTheTutorialStartsBeforeItIsDone()
    {
        using var game = Menu();
        game.Do("click PlayButton");
        Assert.Equal("NewbieLock, AmateurLock, ProfessionalLock", game.Line("locked"));
        game.Do("click NewbieButton");
        // A locked level's button cannot be pressed, and the host says so instead of starting a
        // round.
        Assert.Contains("(no button NewbieButton to press)", game.Screen);
        game.Do("click TutorialButton");
        Assert.Contains("== TutorialGame ==", game.Screen);
    }

    [Fact]
    public void SettingsTurnMusicAndEffectsOffKeepThemAndShowHowToAndCredits()
    {
        using var game = Menu();
        game.Do("click SettingsButton", "click MusicButton", "click EffectButton");
        Assert.Equal(("OFF", "OFF", "off"), (game.Line("MusicText"), game.Line("EffectText"), game.Line("music")));
        game.Do("click HowToButton");
        Assert.Equal("1/5", game.Line("HowToPage"));
        // Four presses move from page 1 to page 5, where the right button is no longer offered.
        game.Do("click HowToRightButton", "click HowToRightButton", "click HowToRightButton", "click HowToRightButton");
        Assert.Equal("5/5", game.Line("HowToPage"));
        Assert.Contains("HowToPage5 [how to page 5]", game.Screen);
        Assert.DoesNotContain("HowToRightButton", game.Line("buttons"));
        game.Do("click HowToOKButton", "click CreditsButton");
        Assert.Contains("CreditsPanel", game.Line("open"));
        game.Do("click CreditsOKButton");
        Assert.DoesNotContain("CreditsPanel", game.Line("open"));

        // Restart makes a new host on the same data folder, so the off settings must have been
        // saved and read back.
        game.Restart();
        game.Do("tap", "click SettingsButton");
        Assert.Equal(("OFF", "OFF", "off"), (game.Line("MusicText"), game.Line("EffectText"), game.Line("music")));
        game.Do("click MusicButton");
        Assert.Equal("playing", game.Line("music"));
    }

    [Fact]
    public void PetsShowTheOwnedOnesOfEachGroupAndEquipOrUnequipOne()
    {
        using var game = Menu(s => s.easyPet[0].isHave = s.normalPet[2].isHave = true);
        game.Do("click PetButton");
        Assert.Equal(("PENGUIN", "?"), (game.Line("Pet0Name"), game.Line("Pet1Name")));
        game.Do("click AmateurPetsButton");
        Assert.Equal(("?", "AYE-AYE", "SAVE LIFE FROM ENEMY ONCE 20%"), (game.Line("Pet0Name"), game.Line("Pet2Name"), game.Line("Pet2Skill")));
        game.Do("click Pet0Button");
        Assert.Equal("?", game.Line("PetNameText"));
        game.Do("click Pet2Button");
        Assert.Contains("Pet2Button [equipped]", game.Screen);
        Assert.Equal("AYE-AYE", game.Line("PetNameText"));
        Assert.Equal("AYE-AYE", game.Save.equipPet);
        game.Do("click Pet2Button");
        Assert.Contains("Pet2Button [owned]", game.Screen);
        Assert.Equal(("?", ""), (game.Line("PetNameText"), game.Save.equipPet));
    }

    [Fact]
    public void TheShopSellsItemsForGoldAndTooLittleGoldBuysNothing()
    {
        using var game = Menu(s => s.gold = 6000);
        // Minus at quantity 1 leaves it at 1, priced 50 G.
        game.Do("click ShopButton", "click ItemsButton", "click PoliceItemMinusButton");
        Assert.Equal(("1", "50 G BUY"), (game.Line("PoliceItemQuantity"), game.Line("PoliceItemBuyText")));
        for (int i = 0; i < 9; i++) game.Do("click PoliceItemPlusButton");
        // Nine plus presses take the quantity from 1 to 100, at 50 G each 5000 G in all.
        Assert.Equal(("100", "5000 G BUY"), (game.Line("PoliceItemQuantity"), game.Line("PoliceItemBuyText")));
        game.Do("click PoliceItemBuyButton");
        // 6000 - 5000 leaves 1000 G, so the second 5000 G buy fails and changes nothing.
        Assert.Equal(("1000", "100"), (game.Line("GoldText"), game.Line("PoliceItemCount")));
        game.Do("click PoliceItemBuyButton");
        Assert.Equal(("1000", "100"), (game.Line("GoldText"), game.Line("PoliceItemCount")));
        game.Do("click BundleBuyButton");
        // The bundle takes the last 1000 G and adds 5 gold items and 5 police items, 100 + 5 =
        // 105; pressed again with 0 G it leaves gold at 0 and colour items at 5.
        Assert.Equal(("0", "5", "105"), (game.Line("GoldText"), game.Line("GoldItemCount"), game.Line("PoliceItemCount")));
        game.Do("click BundleBuyButton");
        Assert.Equal(("0", "5"), (game.Line("GoldText"), game.Line("ColorItemCount")));
    }

    [Fact]
    public void MoneyProductsGoToTheStoreWhichDeclinesThemAsUnpaid()
    {
        using var game = Menu(s => s.weeklyGold = DateTime.Now.AddDays(3).ToString());
        game.Do("click ShopButton");
        Assert.Equal(("BUY", "BUY", "BUY"), (game.Line("RemoveAdsBuyText"), game.Line("StarterBuyText"), game.Line("WeeklyItemBuyText")));
        // weeklyGold was set three days ahead a few seconds earlier, so the countdown reads 2 days
        // and 23:59 plus some seconds, and the weekly gold button is hidden.
        Assert.StartsWith("2 DAYS |  23:59:", game.Line("WeeklyGoldCountdown"));
        Assert.DoesNotContain("WeeklyGoldBuyButton", game.Line("buttons"));
        foreach (string buy in new[] { "RemoveAdsBuyButton", "StarterBuyButton", "WeeklyItemBuyButton" })
        {
            game.Do("click " + buy);
            Assert.Contains("[store: declined, unpaid]", game.Screen);
        }
        game.Do("click GoldButton", "click Gold30000BuyButton");
        // The gold product goes to the store under the id gold_30000 and is declined, so gold
        // stays 0.
        Assert.Contains("[store: buying gold_30000]\n[store: declined, unpaid]", game.Screen);
        Assert.Equal("0", game.Line("GoldText"));
        Assert.False(game.Save.didBuyRemoveAd || game.Save.didBuyStarter);
    }

    [Fact]
    public void BagsCountDownAndOpenEarlyForGoldOrFreeWhenDueGrantingTheirRewards()
    {
        using var game = Menu(s =>
        {
            // Bag 0 is type 1 and opens 15 minutes from now; bag 1 is type 4 and was due a minute
            // ago, so only bag 1 opens free.
            s.gold = 300;
            (s.bag0.isHave, s.bag0.type, s.bag0.openTime) = (true, 1, DateTime.Now.AddMinutes(15).ToString());
            (s.bag1.isHave, s.bag1.type, s.bag1.openTime) = (true, 4, DateTime.Now.AddMinutes(-1).ToString());
            s.bagCount = 2;
        });
        // Some seconds have passed since the save was edited, so bag 0 shows just under 15 minutes
        // left.
        Assert.StartsWith("00:14:5", game.Line("Bag0Time"));
        Assert.Equal("OPEN", game.Line("Bag1Time"));
        game.Do("click Bag0Button");
        Assert.Equal("OPEN WITH 200 G", game.Line("BagOpenText"));
        game.Do("click BagOpenButton");
        // Opening bag 0 early cost 200 G: 300 - 200 = 100.
        Assert.Equal("100", game.Line("GoldText"));
        int gold = game.Number("NormalRewardText0");
        Assert.InRange(gold, 70, 130);
        Assert.Equal("x 1", game.Line("NormalRewardText1"));
        string pet = game.Line("NormalRewardText2");
        game.Do("click NormalOKButton");
        // The gold reward, between 70 and 130, is added only on OK: 100 + gold.
        Assert.Equal((100 + gold).ToString(), game.Line("GoldText"));
        Assert.Equal(1, game.Save.goldItem + game.Save.policeItem + game.Save.fallItem + game.Save.colorItem);
        Assert.Contains(pet, CPetInfo.petInfo.easyPetContent.Where((p, i) => game.Save.easyPet[i].isHave).Select(p => p.name));
        Assert.Contains("Bag0Button [empty slot]", game.Screen);

        game.Do("click Bag1Button");
        Assert.Equal("OPEN", game.Line("BagOpenText"));
        game.Do("click BagOpenButton");
        // A type 4 bag gives between 840 and 1560 gold, counts of 3 and 1, and a pet from the hard
        // group.
        Assert.InRange(game.Number("SpecialRewardText0"), 840, 1560);
        Assert.Equal(("x 3", "x 1"), (game.Line("SpecialRewardText1"), game.Line("SpecialRewardText2")));
        Assert.Contains(game.Line("SpecialRewardText3"), CPetInfo.petInfo.hardPetContent.Select(p => p.name));
        game.Do("click SpecialOKButton");
        // Items total 1 from the first bag plus 3 and 1 from the second, 5, and both bags are
        // used, leaving bagCount at 0.
        Assert.Equal(5, game.Save.goldItem + game.Save.policeItem + game.Save.fallItem + game.Save.colorItem);
        Assert.Equal(0, game.Save.bagCount);
    }

    [Fact]
    public void ABagOpensEarlyOnlyWithEnoughGold()
    {
        using var game = Menu(s => (s.gold, s.bag0.isHave, s.bag0.type, s.bag0.openTime, s.bagCount) = (100, true, 2, DateTime.Now.AddHours(3).ToString(), 1));
        game.Do("click Bag0Button", "click BagOpenButton");
        // With three hours left the type 2 bag costs 2000 G, more than the 100 G held, so the
        // press opens BagFirstPanel and spends nothing.
        Assert.Equal("OPEN WITH 2000 G", game.Line("BagOpenText"));
        Assert.Equal("BagOpenPanel, BagFirstPanel", game.Line("open"));
        game.Do("key escape");
        // Escape closes both open panels at once, and the save keeps 100 G and one bag.
        Assert.Null(game.Line("open"));
        Assert.Equal((100, 1), (game.Save.gold, game.Save.bagCount));
    }

    [Fact]
    public void CollectingAllPetsPays5000GoldOnce()
    {
        using var game = Menu(s =>
        {
            foreach (var pet in s.easyPet.Concat(s.normalPet).Concat(s.hardPet)) pet.isHave = true;
            (s.bag0.isHave, s.bag0.type, s.bag0.openTime) = (true, 1, DateTime.Now.AddMinutes(-1).ToString());
            (s.bag1.isHave, s.bag1.type, s.bag1.openTime) = (true, 1, DateTime.Now.AddMinutes(-1).ToString());
            s.bagCount = 2;
        });
        game.Do("click Bag0Button", "click BagOpenButton");
        int first = game.Number("NormalRewardText0");
        game.Do("click NormalOKButton");
        // With every pet already owned, the first opened bag adds 5000 G besides its reward and
        // the second adds only its reward, so the bonus is paid once.
        Assert.Equal(5000 + first, game.Save.gold);
        game.Do("click Bag1Button", "click BagOpenButton");
        int second = game.Number("NormalRewardText0");
        game.Do("click NormalOKButton");
        Assert.Equal(5000 + first + second, game.Save.gold);
        Assert.True(game.Save.isAllPetColletDone);
    }

    [Fact]
    public void ComicsUnlockWithProgressAndOpenAndClose()
    {
        using var game = Menu(s => s.isTutorialDone = true);
        game.Do("click ComicButton");
        Assert.Equal("Comic1Lock, Comic2Lock, Comic3Lock, Comic4Lock", game.Line("locked"));
        game.Do("click Comic1Button");
        Assert.Contains("(no button Comic1Button to press)", game.Screen);
        game.Do("click Comic0Button");
        Assert.Equal("ComicPanel, Comic0Panel", game.Line("open"));
        Assert.Contains("ComicPage [comic 0]", game.Screen);
        game.Do("click ComicOKButton");
        Assert.Equal("ComicPanel", game.Line("open"));
    }

    [Fact]
    public void TheBackKeyClosesTheOpenPanelElseAsksToQuit()
    {
        using var game = Menu();
        // Escape closes the shop; with nothing open it opens QuitPanel, and pressed again it
        // closes that.
        game.Do("click ShopButton", "key escape");
        Assert.Null(game.Line("open"));
        game.Do("key escape");
        Assert.Equal("QuitPanel", game.Line("open"));
        game.Do("key escape");
        Assert.Null(game.Line("open"));
        game.Do("key escape", "click QuitOKButton");
        // Confirming on QuitPanel ends the game, and the host then reports that the game has
        // ended.
        Assert.True(game.Ended);
        Assert.Contains("(the game has ended)", game.Screen);
    }

    [Fact]
    public void LeaderboardsAchievementsAndTheRateLink()
    {
        using var game = Menu();
        // Do returns the last screen, so each press is checked inline; with nothing reported yet
        // both service screens read none yet.
        Assert.Contains("[leaderboards: none yet]", game.Do("click RankButton"));
        Assert.Contains("[achievements: none yet]", game.Do("click AchievementButton"));
        Assert.Contains("[opens market://details?id=", game.Do("click RateButton"));
    }
}
