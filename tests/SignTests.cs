/*
 * Walks the daily sign-in across days and checks two start-up details of the idle menu. _NextDay
 * adds a day to NetTimeManager.offset and relaunches, and since the offset only grows, each call
 * moves one more day forward. Rewards are checked through the running coin total.
 */
using System;
using LTGame.Net;
using LTGame.UI;
using MainGame;
using Xunit;

public class SignTests
{
    static void _NextDay()
    {
        NetTimeManager.offset += TimeSpan.FromDays(1);
        TestGame.Relaunch();
    }

    [Fact]
    public void EachNewDayShowsTheNextRewardOnceAndDayFiveUnlocksTheSignCharacter()
    {
        TestGame.Launch();
        Assert.True(TestGame.IsShown("UI_Sign"));
        Assert.Equal(1, GlobalUnit.signManager.GetCurrentSignDay().signDay);
        Assert.True(GameHost.Click("UI_Sign/*btn_ok"));
        // Day one gives 100 coins.
        Assert.Equal(100, GameManager.instance.coinCount);

        TestGame.Relaunch();
        // A relaunch on the same day does not show the sign-in again.
        Assert.False(TestGame.IsShown("UI_Sign"));

        _NextDay();
        Assert.True(TestGame.IsShown("UI_Sign"));
        Assert.Equal(2, GlobalUnit.signManager.GetCurrentSignDay().signDay);
        Assert.True(GameHost.Click("UI_Sign/*btn_ok"));
        // Day two adds 300, making 400.
        Assert.Equal(400, GameManager.instance.coinCount);

        for (int day = 3; day <= 5; day++)
        {
            _NextDay();
            Assert.True(GameHost.Click("UI_Sign/*btn_ok"));
        }
        // Days three to five add 1500 more, making 1900, and day five unlocks the sign character.
        Assert.Equal(1900, GameManager.instance.coinCount);
        Assert.True(ShopManager.instance.signPlayer.isUnlocked);
        Assert.False(TestGame.IsShown("UI_Sign"));
    }

    [Fact]
    public void AHigherBestScoreFromTheGameServiceReplacesTheSavedOne()
    {
        TestGame.Launch();
        GameServiceHelper.instance.PostScore(42.5f);

        TestGame.Relaunch();
        // The wait gives the relaunched game time to fetch the posted score.
        GameHost.Wait(1.5f);

        Assert.Equal("42.5", UIManager.instance.Get<UI_Idle>().text_best.text);
    }

    [Fact]
    public void TheIdleMenuOpenedAgainDoesNotAddTheDaysTwice()
    {
        TestGame.Launch();
        LTGame.LTEventCenter.SendNotify("OPEN_IDLE_UI");

        // Reopening the idle menu keeps six day entries rather than adding them again.
        Assert.Equal(6, UIManager.instance.Get<UI_Sign>().content_all.transform.childCount);
    }
}
