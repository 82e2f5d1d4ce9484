/*
 * Checks the idle screen: settings that must survive a relaunch, the red dot on the settings
 * button, a refused remove-ads purchase, a toast replaced by a newer one, the guide that only a
 * fresh install sees, and the debug view. Each test launches through TestGame and, where
 * persistence matters, relaunches and reads the same UI again from UIManager.
 */
using LTGame;
using LTGame.UI;
using MainGame;
using UnityEngine;
using Xunit;

public class IdleTests
{
    [Fact]
    public void MusicOffIsKeptAcrossANewStart()
    {
        TestGame.Launch();
        Assert.True(GameHost.Click("UI_Idle/btns/*btn_set"));
        Assert.True(GameHost.Click("UI_Idle/btns/*set_panel/*btn_music_off"));

        TestGame.Relaunch();

        // The music setting was saved, so it is still off after the relaunch.
        Assert.False(GameManager.instance.isMusicOn);
        Assert.True(GameHost.Click("UI_Idle/btns/*btn_set"));
        UI_Idle idle = UIManager.instance.Get<UI_Idle>();
        // With music off, the settings panel offers btn_music_on and hides btn_music_off.
        Assert.True(idle.btn_music_on.gameObject.activeSelf);
        Assert.False(idle.btn_music_off.gameObject.activeSelf);
    }

    [Fact]
    public void FacebookRedDotStaysGone()
    {
        TestGame.Launch();
        UI_Idle idle = UIManager.instance.Get<UI_Idle>();
        // A fresh launch shows the red dot on the settings button.
        Assert.True(idle.img_set_node.gameObject.activeSelf);
        Assert.True(GameHost.Click("UI_Idle/btns/*btn_set"));
        Assert.True(GameHost.Click("UI_Idle/btns/*set_panel/*btn_facebook"));
        // Pressing the facebook button hides the dot at once.
        Assert.False(idle.img_set_node.gameObject.activeSelf);

        TestGame.Relaunch();

        idle = UIManager.instance.Get<UI_Idle>();
        Assert.False(idle.img_set_node.gameObject.activeSelf);
        // After the relaunch both the settings dot and the facebook dot stay hidden.
        Assert.False(idle.img_facebook_node.gameObject.activeSelf);
    }

    [Fact]
    public void RemoveAdsPurchaseIsRefusedAndTheButtonStays()
    {
        TestGame.Launch();
        Assert.True(GameHost.Click("UI_Idle/*btn_noads"));
        GameHost.Wait(0.5f);
        Assert.True(GameHost.Click("UI_Skipads/*btn_ok"));
        GameHost.Wait(0.5f);

        // The purchase fails, so the dialog closes, a toast says so, and the remove-ads button
        // stays.
        Assert.False(TestGame.IsShown("UI_Skipads"));
        Assert.True(TestGame.IsShown("UI_Toast"));
        Assert.Equal("Purchase failed", UIManager.instance.Get<UI_Toast>().text_content.text);
        Assert.True(UIManager.instance.Get<UI_Idle>().btn_noads.gameObject.activeSelf);
    }

    [Fact]
    public void SecondToastWhileOneShowsTakesTheNewText()
    {
        TestGame.Launch();
        LTEventCenter.SendNotify("OPEN_TOAST_UI", "first");
        GameHost.Wait(1f);
        // The second toast is sent while the first is still shown.
        LTEventCenter.SendNotify("OPEN_TOAST_UI", "second");
        GameHost.Wait(0.5f);

        Assert.True(TestGame.IsShown("UI_Toast"));
        Assert.Equal("second", UIManager.instance.Get<UI_Toast>().text_content.text);
        // 2.5 seconds after the second toast it has closed.
        GameHost.Wait(2f);
        Assert.False(TestGame.IsShown("UI_Toast"));
        Assert.Equal(0, Engine.exceptionCount);
    }

    [Fact]
    public void TheGuideOpensOnTheFirstRunOfAFreshInstallOnly()
    {
        TestGame.Launch();
        GameHost.Down();
        // The guide opens on the first press of a fresh install.
        Assert.True(TestGame.IsShown("UI_Guide"));
        Assert.True(GameHost.Click("UI_Guide/*btn_ok"));
        Assert.False(TestGame.IsShown("UI_Guide"));
        // The first run is played to the end before the relaunch.
        TestGame.WaitUntil(() => GameManager.instance.eState == EGameState.OVER, 10);

        TestGame.Relaunch();
        GameHost.Down();
        // After the relaunch, the press no longer opens the guide.
        Assert.False(TestGame.IsShown("UI_Guide"));
    }

    [Fact]
    public void ADebugStartShowsTheFrameTime()
    {
        TestGame.Launch(debug: true);
        GameHost.Wait(1f);
        Assert.True(TestGame.IsShown("UI_Debug"));
        Assert.Contains("16.7 ms", UIManager.instance.Get<UI_Debug>().text_bttom.text);
    }
}
