using System;
using System.Collections.Generic;
using LTGame;
using LTGame.Net;
using LTGame.UI;
using MainGame;
using Xunit;

/// <summary>
/// Chests (job 11): a chest earned in a run is started, priced by the time left, skipped with an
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
        var item = ChestManager.instance.GetShopItem(0);
        LTEventCenter.SendNotifyObj("OPEN_UI_ChestDetail", item);
        GameHost.Wait(0.1f);
        return item;
    }

    static void _PassMinutes(double minutes)
    {
        NetTimeManager.offset += TimeSpan.FromMinutes(minutes);
        GameHost.Wait(0.2f);
    }

    [Fact]
    public void StartedChest_PriceFallsWithTimeLeft_AndIsZeroAfterUnlockTime()
    {
        // Wooden chest: 30 minutes, 30 coins.
        var chest = _LaunchWithChest(EChestType.NORMAL).chestData;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_start"));
        Assert.Equal(EChestState.OPENING, chest.state);
        Assert.Equal(30, chest.remainCoin);

        _PassMinutes(15);
        Assert.Equal(15, chest.remainCoin);
        Assert.Equal(15, chest.remainMinutes);
        Assert.Equal("00:15:00", chest.remainTime);

        _PassMinutes(16);
        Assert.Equal(0, chest.remainCoin);
        Assert.Equal(0, chest.remainMinutes);
        Assert.True(UIManager.instance.Get<UI_ChestDetail>().btn_open.gameObject.activeSelf);

        // The started chest is kept across launches.
        TestGame.Relaunch();
        Assert.Equal(EChestState.OPENING, ChestManager.instance.GetShopItem(0).chestData.state);
        Assert.Equal(0, ChestManager.instance.GetShopItem(0).chestData.remainCoin);
    }

    [Fact]
    public void WatchAD_Takes30MinutesOff_AndSaysSo()
    {
        // Golden chest: 480 minutes.
        var chest = _LaunchWithChest(EChestType.HIGH).chestData;
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_watchAD"));
        GameHost.Wait(0.5f);

        Assert.Equal(450, chest.remainMinutes);
        Assert.Equal("WATCH AD SKIPED 30 MINUTES", UIManager.instance.Get<UI_Notice>().text_content.text);
        Assert.True(GameHost.Click("UI_Notice/*img_bg/*btn_ok"));
        GameHost.Wait(0.5f);
        Assert.False(TestGame.IsShown("UI_Notice"));
    }

    [Fact]
    public void OpenNow_WithoutEnoughCoins_ToastsAndKeepsTheChest()
    {
        var item = _LaunchWithChest(EChestType.NORMAL);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_openNow"));
        GameHost.Wait(0.5f);

        Assert.True(TestGame.IsShown("UI_Toast"));
        Assert.Equal("NOT enough coin!", UIManager.instance.Get<UI_Toast>().text_content.text);
        Assert.False(TestGame.IsShown("UI_OpenChest"));
        Assert.Equal(1, ChestManager.instance.chestCount);
        Assert.Equal(EChestState.OPENING, item.chestData.state);
    }

    [Fact]
    public void Rewards_AddCoinsAndFragments_AndACompleteRidesFragmentPaysCoins()
    {
        var item = _LaunchWithChest(EChestType.NORMAL);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        GameManager.instance.AddCoin(100);
        int coins = GameManager.instance.coinCount;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_openNow"));
        GameHost.Wait(0.5f);
        Assert.Equal(coins - 30, GameManager.instance.coinCount);
        Assert.True(TestGame.IsShown("UI_OpenChest"));

        // The roll: the row's coins, then one fragment of its list.
        var rolled = item.chestData.rewards;
        Assert.Equal(2, rolled.Count);
        Assert.Equal(0, rolled[0].id);
        Assert.Equal(20, rolled[0].number);
        Assert.Contains(rolled[1].id, new[] { 201, 202, 203 });

        // Ride 201 is complete from the start (its fragment pays 5 coins); 202 takes fragments.
        item.chestData.rewards = new List<ChestReward>() {
            new ChestReward() { id = 0, number = 20 },
            new ChestReward() { id = 202, number = 2 },
            new ChestReward() { id = 201, number = 1 },
        };
        Assert.True(GameHost.Click("UI_OpenChest/*btn_open"));
        Assert.Equal(coins - 30 + 20 + 5, GameManager.instance.coinCount);
        Assert.Equal(2, RideManager.instance.GetRideData(202).currentCount);

        GameHost.Wait(3f);
        Assert.True(GameHost.Click("UI_OpenChest/*btn_collect"));
        GameHost.Wait(0.5f);
        Assert.False(TestGame.IsShown("UI_OpenChest"));
        Assert.Equal(0, ChestManager.instance.chestCount);
    }

    [Fact]
    public void ReadyChest_OpensWithoutCoins()
    {
        var item = _LaunchWithChest(EChestType.NORMAL);
        GameHost.Click("UI_ChestDetail/img_bg/*btn_start");
        _PassMinutes(31);
        int coins = GameManager.instance.coinCount;
        Assert.True(GameHost.Click("UI_ChestDetail/img_bg/*btn_open"));
        GameHost.Wait(0.5f);

        Assert.True(TestGame.IsShown("UI_OpenChest"));
        Assert.Equal(coins, GameManager.instance.coinCount);
        Assert.True(GameHost.Click("UI_OpenChest/*btn_open"));
        int fragmentCoins = item.chestData.rewards[1].id == 201 ? 5 : 0;
        Assert.Equal(coins + 20 + fragmentCoins, GameManager.instance.coinCount);
    }
}
