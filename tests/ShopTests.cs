/*
 * Runs the shop as a player would: buying a character with coins, unlocking achievement characters
 * by playing runs, starting afresh from a save whose selection is not listed, filling character
 * rows after the chest tab, and merging a ride. _Cell finds a visible cell by its shown name
 * across the scroll view's rows, and _ClickCell invokes its button. _PlayARun and _BackToTheMenu
 * play a short run and return through continue and restart, so achievements are checked after a
 * whole run.
 */
using System.Linq;
using LTGame.UI;
using LTGame.Utils;
using MainGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The shop: buying a character, an achievement unlocked by a run, merging a ride.
/// </summary>
public class ShopTests
{
    static UIShopItem _Cell(string itemName)
    {
        var list = UIManager.instance.Get<UI_Shop>().scrollView;
        // Cells from all shown rows are flattened; First throws if no active cell shows the name,
        // which fails the test.
        return list.ShownItems
            .SelectMany(row => row.GetComponent<UISubList>().list)
            .Select(cell => cell.GetComponent<UIShopItem>())
            .First(cell => cell.gameObject.activeSelf && cell.m_name.text == itemName);
    }

    /// <summary>
    /// Rows share one name, so a cell is clicked as GameHost.Click does: its Button's onClick.
    /// </summary>
    static void _ClickCell(string itemName)
    {
        _Cell(itemName).GetComponent<Button>().onClick.Invoke();
        // The short wait lets the panel that the click opens appear.
        GameHost.Wait(0.1f);
    }

    [Fact]
    public void BuyingACoinCharacterTakesItsPriceAndSelectsIt()
    {
        TestGame.Launch();
        TestGame.OpenShop();
        var buyItem = UIManager.instance.Get<UI_BuyItem>();

        // The Pirate costs 500 and a new player has no coins.
        Assert.Equal(0, GameManager.instance.coinCount);
        _ClickCell("Pirate");
        Assert.True(buyItem.isShowing);
        // Without enough coins, the buy panel opens but hides its buy button.
        Assert.False(buyItem.btn_buy.gameObject.activeSelf);
        Assert.True(GameHost.Click("UI_BuyItem/*img_bg/*btn_ok"));

        GameManager.instance.AddCoin(600);
        _ClickCell("Pirate");
        Assert.True(GameHost.Click("UI_BuyItem/*img_bg/*btn_buy"));
        GameHost.Wait(0.1f);

        // 600 coins minus the price of 500 leave 100.
        Assert.Equal(100, GameManager.instance.coinCount);
        Assert.Equal("Pirate", ShopManager.instance.currentPlayer.name);
        Assert.True(_Cell("Pirate").m_select.activeSelf);
        Assert.Contains("character: Pirate", GameHost.Show());
        Transform modelRoot = GlobalUnit.followCamera.m_target.modelRoot;
        Assert.Equal(1, modelRoot.childCount);
        // The model under the player is replaced, leaving a single child.
        Assert.StartsWith("player_02", modelRoot.GetChild(0).name);
    }

    [Fact]
    public void AScoreAchievementUnlocksAfterARunThatReachesItAndIsNewUntilTheShopCloses()
    {
        TestGame.Launch();
        // The Sailor needs a best score of 50: nine centre rings in a row give 2 + 3 + ... + 10.
        GameHost.Down();
        GameHost.Wait(0.2f);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        // Nine centre rings add 2 + 3 + ... + 10 = 54 points, past 50.
        for (int i = 0; i < 9; i++) {
            GameManager.instance.ThroughCenter();
        }
        Assert.True(GameManager.instance.score >= 50);
        TestGame.WaitUntil(() => GameManager.instance.eState != EGameState.GAME, 20);
        Assert.Equal(EGameState.OVER, GameManager.instance.eState);
        ShopItem sailor = ShopManager.instance.GetPlayerItem(3);
        Assert.Equal("Sailor", sailor.name);
        // The achievement unlocks as NEW when the run ends, and a small notice is shown.
        Assert.Equal(EShopItemSaveState.NEW, sailor.unlockState);
        Assert.True(TestGame.IsShown("UI_SmallNotice"));

        _BackToTheMenu();
        TestGame.OpenShop();
        Assert.True(_Cell("Sailor").m_new.activeSelf);
        Assert.False(_Cell("Sailor").m_lock.activeSelf);

        Assert.True(GameHost.Click("UI_Shop/*btn_back"));
        // Closing the shop turns NEW into UNUSED, so the new mark is gone on the next visit.
        Assert.Equal(EShopItemSaveState.UNUSED, sailor.unlockState);
        TestGame.OpenShop();
        Assert.False(_Cell("Sailor").m_new.activeSelf);

        // The Collector needs runs played with three characters: the Diver and now the Sailor give 2.
        _ClickCell("Sailor");
        Assert.True(GameHost.Click("UI_Shop/*btn_back"));
        _PlayARun();
        TestGame.OpenShop();
        _ClickCell("Collector");
        Assert.Equal("2/3", UIManager.instance.Get<UI_AcheiveUnlock>().text_progress.text);
        Assert.True(GameHost.Click("UI_AcheiveUnlock/*img_bg/*btn_ok"));
        // 500 coins pay for the Pirate, the third character, and the next run completes the
        // achievement.
        GameManager.instance.AddCoin(500);
        _ClickCell("Pirate");
        Assert.True(GameHost.Click("UI_BuyItem/*img_bg/*btn_buy"));
        Assert.True(GameHost.Click("UI_Shop/*btn_back"));
        _PlayARun();
        Assert.Equal(EShopItemSaveState.NEW, ShopManager.instance.GetPlayerItem(12).unlockState);
    }

    [Fact]
    public void ASaveWhoseSelectedCharacterIsNotListedStartsAfresh()
    {
        TestGame.Launch();
        ShopManager.instance.UnlockPlayer(ShopManager.instance.GetPlayerItem(1).id, false);
        var save = LocalData.instance.GetObj<ShopSaveData>(ShopSaveData.STORE_KEY);
        // -1 stands for a selected character that no listed item has.
        save.selectRoldID = -1;
        LocalData.instance.SaveObj(ShopSaveData.STORE_KEY, save);

        TestGame.Relaunch();
        Assert.Equal("Diver", ShopManager.instance.currentPlayer.name);
        Assert.Equal(EShopItemSaveState.USED, ShopManager.instance.currentPlayer.unlockState);
        // The relaunch starts afresh: the Diver is selected and the unlock made earlier is
        // dropped.
        Assert.Equal(EShopItemSaveState.LOCKED, ShopManager.instance.GetPlayerItem(1).unlockState);
    }

    [Fact]
    public void RowsLeftPartlyEmptyByTheChestTabShowEveryCharacterAgain()
    {
        TestGame.Launch();
        for (int i = 0; i < 4; i++) {
            // Four chests fill the chest tab's rows differently from the character tab.
            ChestManager.instance.AddChest(EChestType.NORMAL);
        }
        TestGame.OpenShop();
        Assert.True(GameHost.Click("UI_Shop/*btn_chest"));
        Assert.True(GameHost.Click("UI_Shop/*btn_charactor"));

        var rows = UIManager.instance.Get<UI_Shop>().scrollView.ShownItems;
        // Every character gets an active cell again after switching back from the chest tab.
        Assert.Equal(ShopManager.instance.playerCount,
            rows.SelectMany(row => row.GetComponent<UISubList>().list).Count(cell => cell.activeSelf));
    }

    static void _PlayARun()
    {
        GameHost.Down();
        GameHost.Wait(0.2f);
        GameHost.Up();
        // The run ends on its own once the press is let go.
        TestGame.WaitUntil(() => GameManager.instance.eState == EGameState.OVER, 20);
        _BackToTheMenu();
    }

    /// <summary>From the end of a run: the continue offer is passed by, then restart.</summary>
    static void _BackToTheMenu()
    {
        GameHost.Wait(1f);
        Assert.True(GameHost.Click("UI_Dead/*panel_continue/*btn_continue"));
        GameHost.Wait(0.5f);
        Assert.True(GameHost.Click("UI_Dead/*panel_dead/*btn_restart"));
        GameHost.Wait(0.5f);
    }

    [Fact]
    public void MergingAFullRideMakesItSelectable()
    {
        TestGame.Launch();
        // What a chest's fragments give: the Dolphin needs 10.
        RideManager.instance.AddFragment(202, 10);
        TestGame.OpenShop();
        Assert.True(GameHost.Click("UI_Shop/*btn_ride"));
        // The cell shows held fragments over those needed.
        Assert.Equal("10/10", _Cell("Dolphin").m_progressText.text);

        _ClickCell("Dolphin");
        Assert.True(TestGame.IsShown("UI_MergeItem"));
        // btn_megre is the merge button's name as the panel has it.
        Assert.True(GameHost.Click("UI_MergeItem/*img_bg/*btn_megre"));
        GameHost.Wait(0.1f);
        Assert.True(TestGame.IsShown("UI_MergeRide"));
        Assert.True(GameHost.Click("UI_MergeRide/*btn_ok"));
        Assert.False(_Cell("Dolphin").m_lock.activeSelf);

        _ClickCell("Dolphin");
        // A merged ride is selected on click rather than opening the merge panel.
        Assert.False(TestGame.IsShown("UI_MergeItem"));
        Assert.Equal("Dolphin", RideManager.instance.currentRide.name);
        Assert.Contains("ride: Dolphin", GameHost.Show());
        Transform rideRoot = GlobalUnit.followCamera.m_target.rideRoot.transform;
        // The ride under the player is replaced, leaving a single child.
        Assert.Equal(1, rideRoot.childCount);
        Assert.StartsWith("ride_02", rideRoot.GetChild(0).name);
    }
}
