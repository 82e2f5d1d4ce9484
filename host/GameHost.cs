using System;
using System.Text;
using LTGame.UI;
using LTGame.Utils;
using MainGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Does the Unity player's part: makes the scene's MainLogic object, runs frames at 1/60 s and
/// passes touches and button clicks in.
/// </summary>
public class GameHost
{
    public const float FRAME_TIME = 1f / 60f;

    public static void Launch(string saveFolder, bool debug)
    {
        Engine.Reset();
        LocalData.saveFolder = saveFolder;
        Engine.debugBuild = debug;
        new GameObject("MainLogic").AddComponent<MainLogic>();
    }

    public static void Wait(float sec)
    {
        int frames = (int)Math.Round(sec / FRAME_TIME);
        for (int i = 0; i < frames; i++) {
            Engine.Step(FRAME_TIME);
        }
    }

    public static void Down()
    {
        Engine.PointerDown();
        Engine.Step(FRAME_TIME);
    }

    public static void Up()
    {
        Engine.PointerUp();
        Engine.Step(FRAME_TIME);
    }

    /// <summary>
    /// Invokes the active Button at PATH (a shown view's uiName, then the child path under its
    /// root); false if there is none.
    /// </summary>
    public static bool Click(string path)
    {
        int slash = path.IndexOf('/');
        string uiName = slash < 0 ? path : path.Substring(0, slash);
        foreach (var ui in UIManager.instance.shownUIs) {
            if (ui.uiName != uiName) {
                continue;
            }
            Transform root = ui.rootObj.transform;
            Transform node = slash < 0 ? root : root.Find(path.Substring(slash + 1));
            Button button = node == null ? null : node.GetComponent<Button>();
            if (button == null || !button.gameObject.activeInHierarchy) {
                return false;
            }
            button.onClick.Invoke();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Each shown view with its active texts and buttons, then the game's numbers.
    /// </summary>
    public static string Show()
    {
        var sb = new StringBuilder();
        foreach (var ui in UIManager.instance.shownUIs) {
            sb.AppendLine(ui.uiName);
            _AppendNodes(sb, ui.rootObj.transform, "");
        }
        var game = GameManager.instance;
        sb.AppendLine($"score: {game.scoreStr}  best: {game.highestScoreStr}  coins: {game.coinCount}  tokens: {game.tokenCount}  energy: {game.energyCount}  state: {game.eState}");
        sb.AppendLine($"character: {ShopManager.instance.currentPlayer?.name}  ride: {RideManager.instance.currentRide?.name}");
        return sb.ToString();
    }

    private static void _AppendNodes(StringBuilder sb, Transform parent, string prefix)
    {
        for (int i = 0; i < parent.childCount; i++) {
            Transform child = parent.GetChild(i);
            if (!child.gameObject.activeSelf) {
                continue;
            }
            string path = prefix + child.name;
            Text text = child.GetComponent<Text>();
            if (text != null && text.enabled) {
                sb.AppendLine($"  {path}: {text.text}");
            }
            if (child.GetComponent<Button>() != null) {
                sb.AppendLine($"  button {path}");
            }
            _AppendNodes(sb, child, path + "/");
        }
    }
}
