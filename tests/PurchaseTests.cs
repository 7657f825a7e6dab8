/*
 * Checks that paid shop products deliver their contents, that the shop hides offers already
 * bought, and that those purchases persist after a restart. Store.Pays is static state that every
 * test sees, so this test sets it to accept for its own body and restores it to declining in the
 * finally block, even when an assertion throws.
 */
using UnityEngine.Purchasing;
using Xunit;

public class PurchaseTests
{
    [Fact]
    public void APaidPurchaseGrantsItsContentsAndRefreshesTheShop()
    {
        // The store stand-in declines every purchase; only here is it made to pay.
        Store.Pays = product => true;
        try
        {
            using var game = new Game();
            game.Do("tap", "click ShopButton", "click RemoveAdsBuyButton");
            Assert.Contains("[banner ad removed]", game.Screen);
            Assert.DoesNotContain("RemoveAdsBuyButton", game.Line("buttons"));
            game.Do("click StarterBuyButton");
            // Starter gives 3000 gold and 10 colour items. Later steps take gold from 3000 to
            // 13000 and then to 23000, so the weekly gold pack and Gold10000 each add 10000.
            Assert.Equal(("3000", "10"), (game.Line("GoldText"), game.Line("ColorItemCount")));
            Assert.DoesNotContain("StarterBuyButton", game.Line("buttons"));
            game.Do("click WeeklyItemBuyButton", "click WeeklyGoldBuyButton");
            Assert.Equal(("13000", "20"), (game.Line("GoldText"), game.Line("FallItemCount")));
            // A fresh weekly countdown reads six days and 23:59, which is just under one week.
            Assert.StartsWith("6 DAYS |  23:59:", game.Line("WeeklyItemCountdown"));
            Assert.DoesNotContain("WeeklyGoldBuyButton", game.Line("buttons"));
            game.Do("click GoldButton", "click Gold10000BuyButton");
            Assert.Equal("23000", game.Line("GoldText"));

            // The restart reloads the save, so the ad removal and the starter flag must come back
            // from it.
            game.Restart();
            game.Do("tap");
            Assert.DoesNotContain("banner", game.Screen);
            Assert.True(game.Save.didBuyStarter);
        }
        finally
        {
            Store.Pays = product => false;
        }
    }
}
