/*
 * Checks parts of start-up: the score timer, material sharing on a stick, the login streak kept in
 * LocalData, and the idle menu built from saved values. Stored values are written straight into
 * LocalData and read back after a relaunch, which is how saved state reaches the game.
 */
using System;
using System.Linq;
using LTGame.Utils;
using MainGame;
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void ScoreTimerAddsATenthEachTenthOfASecond()
    {
        TestGame.Launch();
        GameManager.instance.StartGame(false);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        GameHost.Wait(1f);
        // One second at a tenth per tenth gives 1.0; the range allows for one tick more or less.
        Assert.InRange(GameManager.instance.score, 0.85f, 1.05f);

        GameManager.instance.GameOver();
        float score = GameManager.instance.score;
        GameHost.Wait(0.5f);
        // The score stops changing once the game is over.
        Assert.Equal(score, GameManager.instance.score);
        Assert.Equal(EGameState.OVER, GameManager.instance.eState);
    }

    [Fact]
    public void StickMaterialsAreSharedByTextureEvenBesideOneWithNone()
    {
        // A stick of three parts is built in memory; the middle part has no texture.
        var texture = new Texture { name = "stick_wood" };
        var stick = new GameObject("stick");
        var parts = new Renderer[3];
        for (int i = 0; i < parts.Length; i++) {
            var part = new GameObject("part" + i);
            part.transform.SetParent(stick.transform);
            parts[i] = part.AddComponent<Renderer>();
            parts[i].sharedMaterial = new Material { shader = new Shader { name = "Mobile/Diffuse" }, mainTexture = i == 1 ? null : texture };
        }

        LTMatShareHelper.instance.CacheAndReplaceMat(stick);
        // The two parts with the same texture end with the same material, while the one without a
        // texture keeps its own.
        Assert.Same(parts[0].sharedMaterial, parts[2].sharedMaterial);
        Assert.NotSame(parts[0].sharedMaterial, parts[1].sharedMaterial);
    }

    [Fact]
    public void LoginStreakGrowsOnTheNextDayOnly()
    {
        TestGame.Launch();
        Assert.Equal(1, GameManager.instance.continueOpenDay);
        LocalData.instance.SaveLong("SAVE_OPEN_TIME", DateTime.Now.AddDays(-1).Ticks);
        // The last open is moved to yesterday with a streak of 3.
        LocalData.instance.SaveInt("CONTINUE_OPEN_COUNT", 3);

        TestGame.Relaunch();
        // A launch on the next day raises the streak to 4.
        Assert.Equal(4, GameManager.instance.continueOpenDay);

        TestGame.Relaunch();
        // A second launch on the same day leaves it at 4.
        Assert.Equal(4, GameManager.instance.continueOpenDay);

        LocalData.instance.SaveLong("SAVE_OPEN_TIME", DateTime.Now.AddDays(-3).Ticks);
        TestGame.Relaunch();
        // A gap of three days resets the streak to 1.
        Assert.Equal(1, GameManager.instance.continueOpenDay);
    }

    [Fact]
    public void StartReachesTheIdleMenuWithTheSavedBestScoreAndCoins()
    {
        TestGame.Launch();
        // The best score is stored in tenths: 123 shows as 12.3.
        LocalData.instance.SaveInt("SCORE_KEY", 123);
        LocalData.instance.SaveInt("COIN_KEY", 250);

        TestGame.Relaunch();

        Assert.True(TestGame.IsShown("UI_Idle"));
        Assert.Equal(0, Engine.exceptionCount);
        Assert.Equal(EGameState.READY, GameManager.instance.eState);
        Assert.Contains(Engine.roots, root => root.GetComponent<PlayerController>() != null);
        string shown = GameHost.Show();
        Assert.Contains("*text_best: 12.3", shown);
        Assert.Contains("*img_coin/*text_coin: 250", shown);
        Assert.Contains("best: 12.3  coins: 250", shown);
        // A new player starts with the Diver and the Turtle.
        Assert.Contains("character: Diver  ride: Turtle", shown);
    }
}
