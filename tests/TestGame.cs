using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Starts the game through the start's builder, as the program does, on fresh data: the stand-in
/// reset, PlayerPrefs in a new folder, the game's statics cleared as a new process would have them.
/// The game's console output is kept in Log.
/// </summary>
static class TestGame
{
    public static StringWriter Log;

    /// <summary>A new process on new data; save, when given, is stored as the saved progress first.</summary>
    public static void Start(Action<AppData> save = null)
    {
        NewProcess();
        Environment.SetEnvironmentVariable("UNITY_STANDIN_DATA", Path.Combine(Path.GetTempPath(), "standin-" + Guid.NewGuid()));
        if (save != null)
        {
            save(AppData.Instance);
            AppData.Instance.SaveData();
            NewProcess();
        }
        GameBuilder.Start();
    }

    /// <summary>Ends the process's state but keeps the saved data, as a restart of the app does.</summary>
    public static void NewProcess()
    {
        StandIn.Reset();
        typeof(AppData).GetField("_sInstance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        ((IDictionary<string, JalveTia.Comp.BaseBehavior>)typeof(JalveTia.Comp.Singletons)
            .GetField("m_singletons", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null)).Clear();
        Log = new StringWriter();
        Console.SetOut(Log);
    }

    /// <summary>Runs frames until the condition holds; false when it has not within max frames.</summary>
    public static bool RunUntil(Func<bool> condition, int max = 3000)
    {
        for (int i = 0; i < max; i++)
        {
            if (condition()) return true;
            StandIn.RunFrame();
        }
        return condition();
    }

    /// <summary>Starts the game and waits for the main menu, past the splash and the Game scene's load.</summary>
    public static void ToMainMenu(Action<AppData> save = null)
    {
        Start(save);
        if (!RunUntil(() => Shown<MainLayer>() != null)) throw new Exception("no main menu:\n" + Log);
        GameBuilder.RunFrames(120);
    }

    /// <summary>A bullet the player fires, entering the target's collider, as physics would report it.</summary>
    public static void Hit(GameObject target) =>
        BulletPool._instance.Create(Player.Instance.bulletTransform.rotation.eulerAngles, 0)
            .SendMessage("OnTriggerEnter", target.GetComponent<Collider>());

    public static T Shown<T>() where T : Component
    {
        var found = UIMgr.Instance.GetComponentsInChildren<T>();
        return found.Length > 0 ? found[0] : null;
    }

    public static string[] Exceptions() => Array.FindAll(Log.ToString().Split('\n'), l => l.StartsWith("Exception:"));
}
