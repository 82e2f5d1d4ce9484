/*
 * Covers the game-over screen: continuing with a reward ad, the results payout of coins and
 * chests, and the limit on interstitials shown on restart. _EndRun presses briefly, lets go and
 * waits until the state is OVER, then checks that UI_Dead is shown; every test ends its runs
 * through it. DEAD is the path prefix of the continue panel that the clicks share.
 */
using MainGame;
using Xunit;

/// <summary>Game over: continue with a reward ad, the results, restart.</summary>
public class DeadTests
{
    const string DEAD = "UI_Dead/*panel_continue/";

    /// <summary>A press that lets go: the run ends on its own (within 30 s).</summary>
    static void _EndRun()
    {
        GameHost.Down();
        GameHost.Wait(0.3f);
        GameHost.Up();
        TestGame.WaitUntil(() => GameManager.instance.eState == EGameState.OVER, 30);
        Assert.True(TestGame.IsShown("UI_Dead"));
    }

    [Fact]
    public void ContinuedRunKeepsScoreAndCountsRelive()
    {
        TestGame.Launch();
        _EndRun();
        float score = GameManager.instance.score;
        // The ad button starts the run again at once, keeping the score it had.
        Assert.True(GameHost.Click(DEAD + "*btn_ad"));
        GameHost.Wait(0.5f);
        Assert.True(TestGame.IsShown("UI_Fight"));
        Assert.Equal(score, GameManager.instance.score);
        _EndRun();
        // The second run adds to the kept score; one relive is counted and reliveScore is the
        // final score.
        Assert.True(GameManager.instance.score > score);
        Assert.Equal(1, GameManager.instance.reliveCount);
        Assert.Equal(GameManager.instance.score, GameManager.instance.reliveScore);
        // Engine.exceptionCount counts exceptions raised while the game ran, so 0 means the
        // continue went through without one.
        Assert.Equal(0, UnityEngine.Engine.exceptionCount);
    }

    [Fact]
    public void ResultsPayCoinsAndHandOverChests()
    {
        TestGame.Launch();
        GameHost.Down();
        // One frame lets the run begin before tokens and fish are added.
        GameHost.Wait(GameHost.FRAME_TIME);
        GameManager.instance.AddToken(37);
        GameManager.instance.EatFish(EChestType.NORMAL);
        GameManager.instance.EatFish(EChestType.HIGH);
        _EndRun();
        Assert.True(GameManager.instance.tokenCount >= 37);
        // Tokens pay coins by integer division by 10: 37 tokens give 3 coins.
        int coins = GameManager.instance.coinCount + GameManager.instance.tokenCount / 10;
        int chests = ChestManager.instance.chestCount + 2;
        Assert.True(GameHost.Click(DEAD + "*btn_continue"));
        Assert.Equal(coins, GameManager.instance.coinCount);
        Assert.Equal(chests, ChestManager.instance.chestCount);
        Assert.Equal(0, UnityEngine.Engine.exceptionCount);
    }

    [Fact]
    public void TwoRestartsWithinAMinuteShowOneInterstitial()
    {
        TestGame.Launch();
        // A minute passes before the first run, so the first restart may show an interstitial.
        GameHost.Wait(60);
        for (int i = 0; i < 2; i++)
        {
            _EndRun();
            GameHost.Click(DEAD + "*btn_continue");
            Assert.True(GameHost.Click("UI_Dead/*panel_dead/*btn_restart"));
            GameHost.Wait(0.5f);
            Assert.True(TestGame.IsShown("UI_Idle"));
        }
        // Two restarts close together show only one interstitial.
        Assert.Equal(1, ADManager.instance.interstitialShownCount);
    }
}
