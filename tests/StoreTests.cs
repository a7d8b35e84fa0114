/*
 * Walks the upgrade store through its UI: the category pages and rank labels, buying ranks with k
 * or GK, boosts and the hazard level, GK conversion, and real-money items that go through the
 * GoogleIAB billing stub. Each test reaches the idle main room, adds credits and goes upstairs,
 * then taps by button text and checks labels, singletons, the store kitty's animation and printed
 * host output. Billing replies arrive over several frames, so those checks use WaitFor.
 */
using UnityEngine;
using Xunit;

// The upgrade store upstairs: pages, buying with k and GK, and purchases through billing.
public class StoreTests : GameTest
{
    /// <summary>
    /// Credits are added before going upstairs so the store shows them as soon as it opens.
    /// </summary>
    void OpenStore(int k, int gk)
    {
        StartAtIdle();
        ScoreManager.Singleton.AddEarnedKittyCredits(k);
        ScoreManager.Singleton.AddEarnedGoldenKittyCredits(gk);
        GoUpstairs();
    }

    bool StoreKittyIs(string animationName)
    {
        return GameObject.Find("Store Kitty").GetComponent<Animation>().IsPlaying(animationName);
    }

    [Fact]
    public void CategoriesAndPagesShowRanks()
    {
        OpenStore(0, 0);
        Assert.True(Shows("PICKUPS") && Shows("SUPER BOOSTERS"));
        // The premium version item is offered only in the free build; this launch is premium.
        Assert.False(Shows("PREMIUM VERSION"));
        // The level is set before the pickups page opens, so the page must show rank 2 of 3.
        GameStateManager.Singleton.HealthPickupLevel = 2;

        Tap("PICKUPS");
        Assert.True(Shows("CATNIP") && Shows("FIRST AID KIT") && Shows("KITTY'S BLESSING"));
        Assert.True(Shows("RANK 2 / 3"));
        Tap("BACK");
        Tap("ABILITIES");
        Assert.True(Shows("MID-AIR CHARGE") && Shows("RANK 0 / 2"));
    }

    [Fact]
    public void BuyWithKTooLittleAndMaxRank()
    {
        OpenStore(150, 0);
        Tap("ABILITIES");
        Tap("OUTRUN THE FIRE");
        // The first rank costs exactly the 150 k added, so buying it leaves 0.
        Assert.Equal("Price: 150k", Text("Item Cost Label"));

        Tap("BUY");
        Assert.Equal(0, ScoreManager.Singleton.CurKittyCredit);
        Assert.Equal(1, GameStateManager.Singleton.RegenerationAbilityLevel);
        Assert.True(Shows("RANK 1 / 3"));

        Tap("OUTRUN THE FIRE");
        // The next rank is priced in GK; with no GK the purchase fails, the level stays 1 and the
        // store kitty plays its sad animation.
        Assert.Equal("Price: 75GK", Text("Item Cost Label"));
        Tap("BUY");
        Assert.Equal(1, GameStateManager.Singleton.RegenerationAbilityLevel);
        Assert.Equal(0, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.True(StoreKittyIs("Sad"));

        // Level 3 is the top rank, so on reopening the item must read as already purchased, with
        // OWNED in place of BUY.
        GameStateManager.Singleton.RegenerationAbilityLevel = 3;
        Tap("BACK");
        Tap("OUTRUN THE FIRE");
        Assert.Equal("Already Purchased", Text("Item Cost Label"));
        Assert.StartsWith("Max Rank: ", Text("Item Rank Description Label"));
        Assert.False(game.Tap("BUY"));
        Assert.True(game.Tap("OWNED"));
    }

    [Fact]
    public void BoostsCountForTheBoostMissionAndHazardIsRefundedAtTen()
    {
        OpenStore(1200, 0);
        Tap("SUPER BOOSTERS");
        Tap("INSTANT HEALTH");
        Tap("BUY");
        Assert.Equal(1, GameStateManager.Singleton.ExtraHealthBoostLevel);
        Assert.Equal(1, MissionManager.Singleton.GetProgressTowardGoal(MissionManager.GoalType.BuyBoost));

        // Eight increases take the hazard from 1 to 9, one below the maximum.
        for (int i = 0; i < 8; i++)
        {
            HazardManager.Singleton.IncreaseHazardLevel();
        }
        Tap("INCREASE HAZARD LEVEL");
        Tap("BUY");
        Assert.Equal(10, HazardManager.Singleton.CurHazardLevel);
        Assert.Equal("HAZARD LEVEL 10", Text("Store Hazard Label"));
        // Of the 1200 k, 700 went on the boost and the hazard increase together.
        Assert.Equal(500, ScoreManager.Singleton.CurKittyCredit);

        Tap("BUY");
        Assert.Equal(10, HazardManager.Singleton.CurHazardLevel);
        // Buying again at hazard 10 changes neither the level nor the credits, and the store kitty
        // turns sad.
        Assert.Equal(500, ScoreManager.Singleton.CurKittyCredit);
        Assert.True(StoreKittyIs("Sad"));
    }

    [Fact]
    public void CurrencyButtonShowsMoreKittiesAndConvertsGK()
    {
        OpenStore(0, 3);
        Tap("MORE KITTIES");
        foreach (string item in new[] { "GET 100GK", "CONVERT GK -> k", "GET 500GK", "KITTY DOUBLER", "GET 2000GK", "NINE LIVES" })
        {
            Assert.True(Shows(item), item);
        }

        Tap("CONVERT GK -> k");
        Tap("BUY");
        // Converting spends 1 GK and gives 100 k: 3 GK leaves 2, and the k label updates to match.
        Assert.Equal(2, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.Equal(100, ScoreManager.Singleton.CurKittyCredit);
        Assert.Equal("100k", Text("Store K Label"));
        Tap("BACK");
        // BACK returns to the currency page, not to the categories.
        Assert.True(Shows("GET 2000GK"));
    }

    [Fact]
    public void UnpaidBillingShowsThePriceThenItsReason()
    {
        OpenStore(0, 0);
        Tap("MORE KITTIES");
        Tap("GET 500GK");
        // The price, description and discount come from billing, so the test waits for them to
        // arrive.
        WaitFor(() => Text("Item Cost Label") == "$3.99");
        Assert.Equal("A bag of 500 GK.", Text("Item Rank Description Label"));
        Assert.Equal("20% off", Text("Item Discount Label"));
        Tap("BUY");
        WaitFor(() => Text("Item Rank Description Label") == GoogleIAB.UnpaidReason);
        Assert.Equal(0, ScoreManager.Singleton.CurGoldenKittyCredit);
        // An unpaid purchase credits nothing and records neither purchase event.
        Assert.False(Logged("Bought Something Real Money") || Logged("Bought Anything"));
        Assert.True(StoreKittyIs("Sad"));

        Tap("BACK");
        Assert.True(Shows("GET 2000GK"));
    }

    [Fact]
    public void PaidPurchasesCreditGKAndUnlockTheDoubler()
    {
        OpenStore(0, 0);
        // Marks these two products as paid in the billing stub before any purchase is tried.
        GoogleIAB.MarkPaid("sku.jonesonfire_googleplay.smallgkbag");
        GoogleIAB.MarkPaid("sku.jonesonfire_googleplay.kittydoubler");

        Tap("MORE KITTIES");
        Tap("GET 100GK");
        Tap("BUY");
        WaitFor(() => Text("Item Rank Description Label") == "Purchase completed.");
        Assert.Equal(IAPManager.StoreSmallGKBagSize, ScoreManager.Singleton.CurGoldenKittyCredit);
        Assert.True(Logged("Bought Something Real Money") && Logged("Bought Anything"));
        // The GK bag is consumed after crediting, so it can be bought again.
        Assert.True(Printed("[billing] consume sku.jonesonfire_googleplay.smallgkbag"));

        Tap("OK");
        Tap("MORE KITTIES");
        Tap("KITTY DOUBLER");
        Tap("BUY");
        WaitFor(() => GameStateManager.Singleton.HasKittyDoubler);
        Tap("OK");
        Tap("MORE KITTIES");
        Tap("KITTY DOUBLER");
        Tap("OWNED");

        GameStateManager.Singleton.HasKittyDoubler = false;
        // Clearing the flag and restoring purchases must bring the doubler back within a second.
        IAPManager.Singleton.RestorePurchases();
        game.Wait(1f);
        Assert.True(GameStateManager.Singleton.HasKittyDoubler);
    }

    [Fact]
    public void PremiumVersionInTheFreeVersionOpensTheStore()
    {
        // Relaunches as the free build so the premium version item is offered.
        Start(true, null);
        OpenStore(0, 0);
        Tap("PREMIUM VERSION");
        Assert.Equal("Removes all ads, and doubles the K/GK earned per kitty.", Text("Item Rank Description Label"));
        Tap("BUY");
        Assert.True(Printed("[url] open " + IAPManager.urlStoreGooglePlay));
    }

    [Fact]
    public void BillingNotSupportedFailsWithItsReason()
    {
        // Set before the store opens, so billing is already unsupported when the item is
        // requested; the reason appears after a fixed prefix.
        GoogleIAB.SetBillingNotSupported("no billing service");
        OpenStore(0, 0);
        Tap("MORE KITTIES");
        Tap("NINE LIVES");
        game.Wait(1f);
        Assert.Equal("Google Play Disabled: no billing service", Text("Item Rank Description Label"));
    }
}
