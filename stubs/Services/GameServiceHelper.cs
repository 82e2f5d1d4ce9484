// Stand-in for the game's sign-in and leaderboard service (not its SDK): keeps the best score posted to it.
using System;
using LTGame;
using LTGame.Utils;
using UnityEngine;

public class GameServiceHelper
{
    // The "server's" best score, kept in LocalData so it survives launches.
    const string SCORE_KEY = "GAME_SERVICE_BEST_SCORE";
    // Seconds the sign-in takes before the best score is reported.
    const float SIGN_IN_TIME = 1f;

    static GameServiceHelper _instance;

    public static GameServiceHelper instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GameServiceHelper();
            }
            return _instance;
        }
    }

    public Action<float> onHighScoreLoaded;

    /// <summary>
    /// Signs in, then reports the best score through onHighScoreLoaded.
    /// </summary>
    public void Init()
    {
        Debug.Log("GameService: signing in");
        LTTimeManager.instance.AddTimer(SIGN_IN_TIME, () =>
        {
            float best = LocalData.instance.GetObj<float>(SCORE_KEY);
            Debug.Log("GameService: best score " + best);
            onHighScoreLoaded?.Invoke(best);
        }, 1);
    }

    public void PostScore(float score)
    {
        Debug.Log("GameService: post score " + score);
        if (score > LocalData.instance.GetObj<float>(SCORE_KEY))
        {
            LocalData.instance.SaveObj(SCORE_KEY, score);
        }
    }

    public void GoToMarket()
    {
        Debug.Log("GameService: open the store page");
    }

    public void ShowLeaderboard()
    {
        Debug.Log("GameService: show the leaderboard");
    }
}
