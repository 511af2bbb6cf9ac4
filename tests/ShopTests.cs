/*
 * Checks the shop shown before play, and the ad panel. `Slot(i)` reads the `PurchasedItem` on the
 * object named "Slot" plus i, and `Gold` reads `GoldManager`'s total. Each test starts a custom
 * level with a chosen amount of gold, clicks buy buttons, slots (which sell) or Finish, and checks
 * gold, slot contents and the show text. The gold figures imply these prices: bomb 100, lantern
 * 150, speed 60, gamble 50.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ShopTests
{
    static PurchasedItem Slot(int i) => Game.Named("Slot" + i).GetComponent<PurchasedItem>();
    static float Gold => GoldManager.instance.TotalGold;

    [Fact]
    public void Buying_TakesThePriceFillsTheFirstFreeSlotAndCountsConsumablesUp()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, gold: 1000);
        // 1000 minus two bombs at 100 and a lantern at 150 leaves 650.
        string shown = game.Run("click BuyBomb", "click BuyBomb", "click BuyLantern", "show");

        Assert.Equal(650, Gold);
        Assert.Contains("Gold: 650", shown);
        // The second bomb stacks into slot 1 as amount 2. The lantern takes the next free slot.
        Assert.Equal(("Bomb", 2, "Bomb"), (Slot(1).name, Slot(1).Amount, Slot(1).ItemIcon.sprite.name));
        Assert.Equal(("Lantern", 1), (Slot(2).name, Slot(2).Amount));
        Assert.Contains("Slot1Amount: 2", shown);
        Assert.Contains("[sound] goldSound", shown);
    }

    [Fact]
    public void Buying_RefusesASecondNonConsumableAndANewItemWhenFull_AtNoCost()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, gold: 5000);
        game.Run("click BuyLantern", "click BuyLantern");
        // A second lantern is refused: the amount stays 1 and only one 150 is charged.
        Assert.Equal((1, 4850f), (Slot(1).Amount, Gold));

        // Speed, gamble and bomb cost 60 + 50 + 100 = 210, which fills all four slots. Portal then
        // finds no free slot and costs nothing.
        game.Run("click BuySpeed", "click BuyGamble", "click BuyBomb", "click BuyPortal");
        Assert.Equal(4640, Gold);
        Assert.DoesNotContain(Enumerable.Range(1, 4), i => Slot(i).name == "Portal");
        game.Run("click BuySpeed");
        // Another speed stacks in slot 2 for 60, leaving 4580.
        Assert.Equal((2, 4580f), (Slot(2).Amount, Gold));
    }

    [Fact]
    public void Buying_WithoutEnoughGold_IsRefusedAndTheGoldTextTurnsRedForAMoment()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, gold: 100);
        string shown = game.Run("click BuyLantern", "show");

        Assert.Equal(100, Gold);
        Assert.Null(Slot(1).name);
        // A refused buy leaves gold and slot 1 untouched and tints the gold text red. After 0.2
        // seconds the text is plain again; the `Replace` drops carriage returns before that check.
        Assert.Contains("Gold: 100 RGBA(1, 0, 0, 1)", shown);
        Assert.Contains("Gold: 100\n", game.Run("wait 0.2", "show").Replace("\r", ""));
    }

    [Fact]
    public void Selling_RefundsOneUnit_AndTheLastUnitEmptiesTheSlotAndMovesItToTheEnd()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, gold: 1000);
        // 1000 minus 200 for bombs, 60 for speed and 50 for gamble gives 690. Clicking Slot1 sells
        // one bomb back for 100, giving 790.
        game.Run("click BuyBomb", "click BuyBomb", "click BuySpeed", "click BuyGamble", "click Slot1");
        Assert.Equal((1, 790f), (Slot(1).Amount, Gold));

        // Selling the only speed refunds 60, giving 850. The slot is emptied to amount 0 and
        // ItemID -1, and its holder moves to the end of the order, at x 400.
        game.Run("click Slot2");
        Assert.Equal((0, -1, 850f), (Slot(2).Amount, Slot(2).ItemID, Gold));
        Assert.Equal(new[] { "Slot1", "Slot3", "Slot4", "Slot2" }, Game.Named("Inventory").GetComponent<ItemInventory>().PurchasedItemHolders.Select(h => h.name));
        Assert.Equal(400, Slot(2).transform.position.x);
        // The next purchase fills the first empty holder in that new order, which is now the
        // object Slot4.
        game.Run("click BuyLantern");
        Assert.Equal("Lantern", Slot(4).name);
    }

    [Fact]
    public void Finish_HidesTheShopSetsTheAbilityButtonsAndStartsTheClockAndMusic()
    {
        using Game game = new Game();
        game.PlayCustom(6, 6, 2, gold: 1000, time: 100);
        // Finish copies the slots onto the ability buttons: 2 bombs on Ability1, the lantern on
        // Ability2. After one second the 100-second clock shows 01:38.
        string shown = game.Run("click BuyBomb", "click BuyBomb", "click BuyLantern", "click Finish", "wait 1", "show");

        Assert.False(Game.Named("Shop").activeSelf);
        Assert.Contains("Ability1Amount: 2", shown);
        Assert.Contains("Ability2Amount: 1", shown);
        Assert.Equal("Lantern", Game.Named("Ability2").GetComponent<AbilityButton>().image.sprite.name);
        Assert.Contains("TimeLeft: 01:38", shown);
        Assert.Contains("[sound] ingameBackgroundMusic", shown);
    }

    [Fact]
    public void RewardAd_OnAHandheld_ShowsOnceLoadedAndWatchingAddsGold()
    {
        using Game game = new Game(handheld: true);
        game.PlayCustom(6, 6, 2, gold: 100);
        Assert.True(Game.Named("WatchAd").activeInHierarchy);

        game.Run("click WatchAd");
        // Each ad watched adds between 100 and 1499 gold, so from 100 the first lands in 200 to
        // 1599.
        Assert.InRange(Gold, 200, 1599);
        float first = Gold;
        game.Run("click WatchAd");
        Assert.InRange(Gold, first + 100, first + 1499);
    }

    [Fact]
    public void Desktop_HidesTheJoysticksAndTheAdPanel()
    {
        using Game game = new Game();
        // Without the handheld flag, both joysticks and the ad panel start hidden.
        game.PlayCustom(6, 6, 2);
        Assert.False(Game.Named("CharacterJoystick").activeSelf);
        Assert.False(Game.Named("MapJoystick").activeSelf);
        Assert.False(Game.Named("AdPanel").activeSelf);
    }
}
