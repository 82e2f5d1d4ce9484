using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game in-process as the host does, on a fresh save folder, with every static singleton
/// of the game and the framework reset first, so each test sees a new launch.
/// </summary>
static class TestGame
{
    public static string saveFolder;
    /// <summary>The stats host the game reports to during the tests, on this machine.</summary>
    public static readonly StatsServer.StatsHost stats = StatsServer.StatsHost.StartOnFreePort();

    public static void Launch(bool debug = false)
    {
        if (saveFolder != null)
        {
            Directory.Delete(saveFolder, true);
        }
        saveFolder = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(saveFolder);
        LTGame.Net.NetTimeManager.offset = TimeSpan.Zero;
        Relaunch(debug);
    }

    /// <summary>A new launch on the same save folder.</summary>
    public static void Relaunch(bool debug = false)
    {
        ResetStatics();
        GameHost.Launch(saveFolder, debug);
        WaitUntil(() => IsShown("UI_Idle"), 10);
    }

    public static void OpenShop()
    {
        Xunit.Assert.True(GameHost.Click("UI_Idle/btns/*btn_shop"));
        GameHost.Wait(0.1f);
        Xunit.Assert.True(IsShown("UI_Shop"));
    }

    /// <summary>Runs frames until done holds or the seconds run out.</summary>
    public static void WaitUntil(Func<bool> done, float seconds)
    {
        for (float t = 0; t < seconds && !done(); t += GameHost.FRAME_TIME)
        {
            GameHost.Wait(GameHost.FRAME_TIME);
        }
    }

    public static bool IsShown(string uiName)
    {
        return LTGame.UI.UIManager.instance.shownUIs.Any(ui => ui.uiName == uiName);
    }

    static void ResetStatics()
    {
        Engine.Reset();
        _ = stats;
        var assemblies = new[] { typeof(MainGame.GameManager).Assembly, typeof(LTGame.LTEventCenter).Assembly };
        var types = assemblies.SelectMany(a => a.GetTypes()).ToList();
        // Closed generic bases (a MonoSingleton<T> of a class) hold their own statics.
        types.AddRange(types.Select(t => t.BaseType).Where(b => b != null && b.IsConstructedGenericType).Distinct().ToList());
        foreach (var type in types)
        {
            if (type.ContainsGenericParameters || (type.Namespace ?? "").StartsWith("UnityEngine"))
            {
                continue;
            }
            foreach (var field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            {
                if (field.IsLiteral)
                {
                    continue;
                }
                object value = field.GetValue(null);
                if (value != null && !(value is Array) && (value is IDictionary || value is IList || value.GetType().GetMethod("Clear", Type.EmptyTypes) != null && value is IEnumerable))
                {
                    value.GetType().GetMethod("Clear", Type.EmptyTypes).Invoke(value, null);
                }
                else if (!field.IsInitOnly && !field.FieldType.IsValueType && field.FieldType != typeof(string))
                {
                    field.SetValue(null, null);
                }
            }
        }
    }
}
