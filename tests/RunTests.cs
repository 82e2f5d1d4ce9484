/*
 * Exercises a run from the first press to its end: the rope, scoring, the player's model, ride and
 * sounds, the camera, rings, coins, energy and the reward stage, race fish and the checkpoint
 * banner. _Player reads the player as the follow camera's target. _StartRun launches and presses,
 * leaving the press held. _PutOnPlayer takes a pooled object, moves it onto the player and
 * activates it for one frame so its pickup runs. Event listeners are bound, registered with
 * RegistAll, and removed with UnRegistAll once the test has what it needs.
 */
using System.Collections.Generic;
using System.Linq;
using LTGame;
using LTGame.UI;
using MainGame;
using UnityEngine;
using Xunit;

/// <summary>
/// A run: started from the idle screen, scored, ended on a stick; the player's model and camera;
/// rings, pickups, the reward stage and the race fish, met by the player.
/// </summary>
public class RunTests
{
    const string PORTAL_PATH = "Assets/data/prefab/items/portal.prefab";

    static PlayerController _Player()
    {
        return GlobalUnit.followCamera.m_target;
    }

    /// <summary>Touches the idle screen and keeps holding: the run starts on the swing (the player's
    /// state changes on the frame after the press).</summary>
    static PlayerController _StartRun()
    {
        TestGame.Launch();
        GameHost.Down();
        GameHost.Wait(GameHost.FRAME_TIME);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        return _Player();
    }

    /// <summary>Puts a pooled object on the player for one frame.</summary>
    static GameObject _PutOnPlayer(string key)
    {
        GameObject obj = AlnoLorObjPool.instance.GetObj(key);
        obj.transform.position = _Player().transform.position;
        obj.SetActive(true);
        // One frame lets the pickup take place before the caller checks its effect.
        GameHost.Wait(GameHost.FRAME_TIME);
        return obj;
    }

    [Fact]
    public void RunFromIdleScoresAndEndsOnAStick()
    {
        TestGame.Launch();
        bool gameOver = false;
        var listener = new LTEventContainer();
        listener.BindEvent("GAME_OVER", () => gameOver = true);
        // Without RegistAll the bound callbacks would not fire.
        listener.RegistAll();

        GameHost.Down();
        // The first press switches from the idle screen to the fight screen right away.
        Assert.True(TestGame.IsShown("UI_Fight"));
        Assert.False(TestGame.IsShown("UI_Idle"));
        GameHost.Wait(0.5f);
        GameHost.Up();
        GameHost.Wait(0.25f);
        // Releasing the press lets go of the rope.
        Assert.False(_Player().isLinked);
        GameHost.Down();
        GameHost.Wait(0.1f);
        // Pressing again links the rope within 0.1 seconds.
        Assert.True(_Player().isLinked);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        float score = GameManager.instance.score;
        // The score grows with time in the run: it is at least 0.5 here and still rising 0.2
        // seconds later.
        Assert.True(score >= 0.5f);
        GameHost.Wait(0.2f);
        Assert.True(GameManager.instance.score > score);

        // Held on, the swing goes round the hook and into the ceiling.
        TestGame.WaitUntil(() => gameOver, 10);
        // The listener is removed so later notifications do not reach this test's callback.
        listener.UnRegistAll();
        Assert.True(gameOver);
        Assert.True(_Player().isCollided);
        Assert.Equal(EGameState.OVER, GameManager.instance.eState);
        GameHost.Wait(1f);
        Assert.True(TestGame.IsShown("UI_Dead"));
    }

    [Fact]
    public void AThrownRopeGrowsFromNothingAndAnEarlyReleaseLetsGo()
    {
        PlayerController player = _StartRun();
        GameHost.Wait(0.5f);
        GameHost.Up();
        GameHost.Wait(0.25f);
        GameHost.Down();
        GameHost.Wait(GameHost.FRAME_TIME);
        // After one frame, the rope is linkSpeed times the frame time long, to 3 decimal places,
        // so it grows from zero.
        Assert.Equal(GameCommon.linkSpeed * GameHost.FRAME_TIME, player.linkData.currentLinkLength, 3);

        GameHost.Up();
        GameHost.Wait(GameHost.FRAME_TIME);
        Assert.False(player.isLinked);
    }

    [Fact]
    public void ThePlayerWearsTheSelectedCharacterAndRide()
    {
        TestGame.Launch();
        PlayerController player = _Player();
        AutoGen.PlayerStencil row = ShopManager.instance.currentPlayer.playerConfig;

        // Unity names an instantiated copy after its asset with "(Clone)" added, so the child's
        // name shows which model was loaded.
        Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(row.model_path) + "(Clone)", player.modelRoot.GetChild(0).name);
        Assert.Equal(System.IO.Path.GetFileNameWithoutExtension(RideManager.instance.currentRide.rideData.modelPath) + "(Clone)",
            player.rideRoot.transform.GetChild(0).name);
        // The ride is loaded but hidden outside the reward stage.
        Assert.False(player.rideRoot.activeSelf);
        // The four sound ids come from the selected character's row, in this order.
        Assert.Equal(new[] { row.swing_audio, row.move_audio, row.move2_audio, row.dead_audio },
            new[] { player.AUDIO_PRELINK_ID, player.AUDIO_MOVE1_ID, player.AUDIO_MOVE2_ID, player.AUDIO_DEAD_ID });
    }

    [Fact]
    public void TheCameraStartsAtTheIdleSwingAndFollowsThePlayer()
    {
        TestGame.Launch();
        Transform camera = GlobalUnit.followCamera.transform;
        Assert.True(System.Math.Abs(camera.position.x - 1) < 0.5f);
        // At launch the camera stands near x 1 at height 4.
        Assert.Equal(4, camera.position.y);

        GameHost.Down();
        GameHost.Wait(1f);
        Assert.True(camera.position.x > 2);
        // After a second of the run, the camera has moved on and stays about 4 units behind the
        // player.
        Assert.True(System.Math.Abs(camera.position.x - (_Player().transform.position.x - 4)) < 2);
    }

    [Fact]
    public void RingsGiveCentreStreaksAndBorderAndAMissBreaksTheStreak()
    {
        PlayerController player = _StartRun();
        var bonuses = new List<int>();
        var listener = new LTEventContainer();
        listener.BindEvent("THROUGH_PORTAL", o => bonuses.Add((int)o));
        listener.RegistAll();
        var center = Vector3.zero;
        // Border rings sit 1.2 below the player, missed ones 1.2 to the left.
        var border = new Vector3(0, -1.2f, 0);
        var missed = new Vector3(-1.2f, 0, 0);

        foreach (Vector3 offset in new[] { center, center, center, border, center, missed, center }) {
            GameObject ring = Object.Instantiate(Engine.LoadAsset(PORTAL_PATH) as GameObject);
            ring.transform.position = player.transform.position + offset;
            GameHost.Wait(GameHost.FRAME_TIME);
            // Each ring is hidden after one frame, so the player passes through it only once.
            ring.SetActive(false);
        }
        listener.UnRegistAll();

        // Traced: three centres give 2, 3, 4; the border gives 1; a centre gives 2; the miss sends
        // nothing; the last centre gives 2 again, since the miss broke the streak.
        Assert.Equal(new[] { 2, 3, 4, 1, 2, 2 }, bonuses);
        // Of the seven rings, five were passed through the centre and six in all, the miss being
        // left out.
        Assert.Equal(5, GameManager.instance.throughCircleCenterCount);
        Assert.Equal(6, GameManager.instance.throughCircleCount);
    }

    [Fact]
    public void TheWorldPlacesRings()
    {
        _StartRun();
        // Active GamePortal objects under any scene root count as rings placed by the world.
        var rings = Engine.roots.SelectMany(r => r.GetComponentsInChildren<GamePortal>())
            .Where(p => p.gameObject.activeInHierarchy).ToList();
        Assert.NotEmpty(rings);
    }

    [Fact]
    public void ACoinPaysTokensAndFliesToTheCounter()
    {
        _StartRun();
        GameObject coin = _PutOnPlayer("coin");
        int value = coin.GetComponent<GameCoin>().value;

        Assert.True(value > 0);
        // The run began with no tokens, so the count equals this coin's value.
        Assert.Equal(value, GameManager.instance.tokenCount);
        Assert.False(coin.activeSelf);
        // Single fails unless exactly one root carries a FlyCoin.
        GameObject flyCoin = Engine.roots.Single(r => r.GetComponent<FlyCoin>() != null);
        GameHost.Wait(1.2f);
        // The flying coin is gone within 1.2 seconds.
        Assert.DoesNotContain(flyCoin, Engine.roots);
    }

    [Fact]
    public void AFullEnergyBarEntersAndLeavesTheRewardStage()
    {
        PlayerController player = _StartRun();
        // Energy is added until the state leaves GAME, with a bound of 100 pickups so a full bar
        // that never triggers still ends the loop.
        for (int i = 0; i < 100 && GameManager.instance.eState == EGameState.GAME; i++) {
            _PutOnPlayer("energy");
        }
        Assert.Equal(EGameState.REWARD, GameManager.instance.eState);
        Assert.Equal(GameManager.MAX_ENERGY_COUNT, GameManager.instance.energyCount);
        GameHost.Up();

        GameHost.Wait(3f);
        // The reward stage shows the ride.
        Assert.True(player.rideRoot.activeSelf);
        TestGame.WaitUntil(() => GameManager.instance.eState != EGameState.REWARD, 30);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        // Leaving the reward stage returns to GAME with the energy bar emptied and the ride
        // hidden.
        Assert.Equal(0, GameManager.instance.energyCount);
        Assert.False(player.rideRoot.activeSelf);
    }

    [Fact]
    public void ACaughtRaceFishGivesItsChest()
    {
        _StartRun();
        GameObject fish = AlnoLorObjPool.instance.GetObj("raceFish02");
        fish.transform.position = _Player().transform.position;
        // Init is called before activation, so chestType is set when the player meets the fish.
        fish.GetComponent<GameRaceFish>().Init();
        fish.SetActive(true);
        GameHost.Wait(GameHost.FRAME_TIME);

        // The chest list holds exactly the fish's chest type.
        Assert.Equal(new[] { fish.GetComponent<GameRaceFish>().chestType }, GameManager.instance.chestList);
        Assert.False(fish.activeSelf);
    }

    [Fact]
    public void TheBigFishBannerShowsAtTwentyPoints()
    {
        PlayerController player = _StartRun();
        // Held on the swing and touching nothing, the run goes on.
        player.GetComponent<Collider2D>().enabled = false;
        // 20.05 leaves a margin above 20.
        TestGame.WaitUntil(() => GameManager.instance.score >= 20.05f, 30);
        Assert.Equal(EGameState.GAME, GameManager.instance.eState);
        Assert.True(TestGame.IsShown("UI_Checkpoint"));
        Assert.True(UIManager.instance.Get<UI_Checkpoint>().img_jingyu.gameObject.activeSelf);
    }

    [Fact]
    public void RingsThatLiftTheScorePastTheMarksStillBringTheFish()
    {
        _StartRun();
        // 2 + 3 + 4 + 5 + 6 points between two ticks of the score timer.
        for (int i = 0; i < 5; i++) {
            GameManager.instance.ThroughCenter();
        }
        GameHost.Wait(0.2f);
        Assert.True(TestGame.IsShown("UI_Checkpoint"));
        // A race fish is active somewhere in the scene.
        Assert.Contains(Engine.roots.SelectMany(r => r.GetComponentsInChildren<GameRaceFish>()), f => f.gameObject.activeInHierarchy);
    }
}
