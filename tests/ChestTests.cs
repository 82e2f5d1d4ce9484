/*
 * Drives the chest flow the way a player would, through the test host, and checks chest state,
 * price, time left and coin totals after each step. Each test launches the game, adds a chest to
 * the chest manager, and clicks UI paths such as UI_ChestDetail or UI_OpenChest. _LaunchWithChest
 * opens the detail panel with the same item object the test keeps, so changes made by the panel's
 * buttons show up in the test's chestData. _PassMinutes moves game time forward by adding to
 * NetTimeManager.offset, and the tests rely on chest timing reading that offset. Relaunch keeps
 * saved data, which lets tests check what a chest keeps across a restart.
 */
using System;
using System.Collections.Generic;
using LTGame;
using LTGame.Net;
using LTGame.UI;
using MainGame;
using Xunit;

/// <summary>
/// Chests: a chest earned in a run is started, priced by the time left, skipped with an
/// ad, opened now or when ready, and its rewards land.
/// </summary>
public class ChestTests
{
    /// <summary>
    /// Launches, grants a chest as the game-over screen does and opens its detail as a shop cell
    /// does.
    /// </summary>
    static ShopItem _LaunchWithChest(EChestType level)
    {
        TestGame.Launch();
        ChestManager.instance.AddChest(level);
        // Index 0 is the chest just added, because a fresh launch starts with no chests.
        var item = ChestManager.instance.GetShopItem(0);
        // The panel is opened by a notification that carries the item itself, so assertions on
        // item.chestData see what the panel's buttons change.
        LTEventCenter.SendNotifyObj("OPEN_UI_ChestDetail", item);
        // Gives the panel a moment to open before the caller clicks its buttons.
        GameHost.Wait(0.1f);
        return item;
    }

    static void _PassMinutes(double minutes)
    {
        // The offset is added to, never reset, so calls in one test add up: three quarters of
        // needTime and then needTime / 4 + 1 give needTime + 1 minutes in all.
        NetTimeManager.offset += TimeSpan.FromMinutes(minutes);
        // The wait gives the game a few frames to update with the moved clock.
        GameHost.Wait(0.2f);
    }

    [Fact]
    public void ChestEarnedInARun_IsKept_AndNewUntilTheChestTabIsSeen()
    {
        TestGame.Launch();
        // A fresh launch shows the sign-in dialog first, and it is closed so the press reaches the
        // game.
        GameHost.Click("UI_Sign/*btn_ok");
        GameHost.Down();
        GameHost.Wait(0.2f);
        GameHost.Up();
        // The race fish's catch.
        GameManager.instance.EatFish(EChestType.MIDDLE);
        // The run ends on its own after the release, within 30 seconds.
        TestGame.WaitUntil(() => TestGame.IsShown("UI_Dead"), 30);
        Assert.True(GameHost.Click("UI_Dead/*panel_continue/*btn_continue"));
        GameHost.Wait(0.5f);
        // The continue panel's middle-chest label shows the count with a trailing space, "1 ", for
        // the single chest eaten.
        Assert.Equal("1 ", UIManager.instance.Get<UI_Dead>().img_chest_middle.transform.GetChild(0).GetComponent<UnityEngine.UI.Text>().text);

        // Pressing continue handed the chest over and saved it, so it comes back after the
        // relaunch, still marked new.
        TestGame.Relaunch();
        Assert.Equal(1, ChestManager.instance.chestCount);
        Assert.Equal(EChestType.MIDDLE, ChestManager.instance.GetShopItem(0).chestData.level);
        Assert.True(ChestManager.instance.hasNew);

        GameHost.Click("UI_Sign/*btn_ok");
        TestGame.OpenShop();
        Assert.True(GameHost.Click("UI_Shop/*btn_chest"));
        GameHost.Wait(0.2f);
        Assert.True(GameHost.Click("UI_Shop/*btn_back"));
        GameHost.Wait(0.5f);
        // Viewing the chest tab and going back clears the new flag but does not start the chest,
        // which stays NO_OPEN.
        Assert.False(ChestManager.instance.hasNew);
        Assert.Equal(EChestState.NO_OPEN, ChestManager.instance.GetShopItem(0).chestData.state);
    }

    [Fact]
    public void StartedChest_PriceFallsWithTimeLeft_AndIsZeroAfterUnlockTime()
    {
        var chest = _LaunchWithChest(EChestType.HIGH).chestData;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_start"));
        Assert.Equal(EChestState.OPENING, chest.state);
        // Right after starting, all the time is left, so the price is the full needCoin.
        Assert.Equal(chest.needCoin, chest.remainCoin);

        _PassMinutes(chest.needTime * 3 / 4);
        // With needTime 240, 180 minutes pass and remainMinutes is 60.
        Assert.Equal(chest.needTime / 4, chest.remainMinutes);
        // The price follows the share of time left and rounds up: with needCoin 30, a quarter is
        // 7.5, so the price is 8.
        Assert.Equal((int)Math.Ceiling(chest.needCoin / 4.0), chest.remainCoin);
        // Whole seconds, rounded up; the real clock may tick one second meanwhile.
        var left = TimeSpan.FromMinutes(chest.needTime / 4);
        Assert.Contains(chest.remainTime, new[] { left.ToString(@"hh\:mm\:ss"), (left - TimeSpan.FromSeconds(1)).ToString(@"hh\:mm\:ss") });

        // The extra minute takes the chest past its unlock time.
        _PassMinutes(chest.needTime / 4 + 1);
        Assert.Equal(0, chest.remainCoin);
        Assert.Equal(0, chest.remainMinutes);
        // Once the time is over, the detail panel shows btn_open.
        Assert.True(UIManager.instance.Get<UI_ChestDetail>().btn_open.gameObject.activeSelf);

        // The started chest is kept across launches (the clock stays where it was).
        TestGame.Relaunch();
        // A ready chest keeps the OPENING state after a relaunch; its readiness shows as a price
        // of 0.
        Assert.Equal(EChestState.OPENING, ChestManager.instance.GetShopItem(0).chestData.state);
        Assert.Equal(0, ChestManager.instance.GetShopItem(0).chestData.remainCoin);
    }

    [Fact]
    public void WatchAD_Takes30MinutesOff_AndSaysSo()
    {
        var chest = _LaunchWithChest(EChestType.HIGH).chestData;
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        // The ad button is pressed after starting, while the full time is still left.
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_watchAD"));
        GameHost.Wait(0.5f);

        // The ad takes 30 off the full time; with needTime 240, 210 minutes are left.
        Assert.Equal(chest.needTime - 30, chest.remainMinutes);
        // The notice text is checked exactly as the game shows it, spelling included.
        Assert.Equal("WATCH AD SKIPED 30 MINUTES", UIManager.instance.Get<UI_Notice>().text_content.text);
        Assert.True(GameHost.Click("UI_Notice/*img_bg/*btn_ok"));
        GameHost.Wait(0.5f);
        Assert.False(TestGame.IsShown("UI_Notice"));
    }

    [Fact]
    public void OpenNow_WithoutEnoughCoins_ToastsAndKeepsTheChest()
    {
        var item = _LaunchWithChest(EChestType.HIGH);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        // A new player's coins must be below the price, or the refusal below would not be tested.
        Assert.True(GameManager.instance.coinCount < item.chestData.remainCoin);
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_openNow"));
        GameHost.Wait(0.5f);

        Assert.True(TestGame.IsShown("UI_Toast"));
        Assert.Equal("NOT enough coin!", UIManager.instance.Get<UI_Toast>().text_content.text);
        Assert.False(TestGame.IsShown("UI_OpenChest"));
        // A refused open keeps the chest in the list and in the OPENING state.
        Assert.Equal(1, ChestManager.instance.chestCount);
        Assert.Equal(EChestState.OPENING, item.chestData.state);
    }

    [Fact]
    public void Rewards_AddCoinsAndFragments_AndACompleteRidesFragmentPaysCoins()
    {
        var item = _LaunchWithChest(EChestType.NORMAL);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        // Coins are added after starting, and the price is read only then, so the deduction can be
        // checked exactly.
        GameManager.instance.AddCoin(1000);
        int coins = GameManager.instance.coinCount;
        int price = item.chestData.remainCoin;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_openNow"));
        GameHost.Wait(0.5f);
        Assert.Equal(coins - price, GameManager.instance.coinCount);
        Assert.True(TestGame.IsShown("UI_OpenChest"));

        // The roll: the row's coins, then one ride fragment.
        var rolled = item.chestData.rewards;
        Assert.Equal(2, rolled.Count);
        Assert.Equal(0, rolled[0].id);
        Assert.True(rolled[0].number > 0);
        Assert.NotNull(RideManager.instance.GetRideData(rolled[1].id));

        // The first ride is complete from the start: its fragment pays its coin value.
        var complete = RideManager.instance.GetShopItem(0).rideData;
        var fragment = RideManager.instance.GetShopItem(1).rideData;
        // The roll is swapped for known rewards before btn_open, so the totals can be worked out:
        // 20 coins, 2 fragments of an incomplete ride and 1 of the complete ride.
        item.chestData.rewards = new List<ChestReward>() {
            new ChestReward() { id = 0, number = 20 },
            new ChestReward() { id = fragment.id, number = 2 },
            new ChestReward() { id = complete.id, number = 1 },
        };
        coins = GameManager.instance.coinCount;
        Assert.True(GameHost.Click("UI_OpenChest/*btn_open"));
        // If the complete ride's valueCoin is 50, coins rise by 20 + 50 = 70; its fragment adds no
        // count.
        Assert.Equal(coins + 20 + complete.valueCoin, GameManager.instance.coinCount);
        // The count is exactly 2, so the incomplete ride held no fragments before.
        Assert.Equal(2, fragment.currentCount);

        // Waits out the opening of the rewards before btn_collect is clicked.
        GameHost.Wait(3f);
        Assert.True(GameHost.Click("UI_OpenChest/*btn_collect"));
        GameHost.Wait(0.5f);
        Assert.False(TestGame.IsShown("UI_OpenChest"));
        // Collecting removes the chest.
        Assert.Equal(0, ChestManager.instance.chestCount);
    }

    [Fact]
    public void ReadyChest_OpensWithoutCoins_AndIsNotPaidAgainAfterARestartBeforeCollect()
    {
        var item = _LaunchWithChest(EChestType.NORMAL);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        // needTime + 1 minutes put the chest past its unlock time.
        _PassMinutes(item.chestData.needTime + 1);
        int coins = GameManager.instance.coinCount;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_open"));
        GameHost.Wait(0.5f);

        Assert.True(TestGame.IsShown("UI_OpenChest"));
        // Opening a ready chest costs no coins.
        Assert.Equal(coins, GameManager.instance.coinCount);
        Assert.True(GameHost.Click("UI_OpenChest/*btn_open"));
        // The rewards are paid on btn_open, before collect is pressed.
        Assert.True(GameManager.instance.coinCount > coins);

        TestGame.Relaunch();
        // After a restart before collect, the chest is already gone, so its rewards cannot be paid
        // a second time.
        Assert.Equal(0, ChestManager.instance.chestCount);
    }
}
