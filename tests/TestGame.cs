using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// Starts each test from a new game: a fresh engine, an empty save folder, no player data or table
// left from an earlier test; scenes are built by the host example, as when the game runs.
public static class TestGame
{
    static bool hooked;

    public static void Reset()
    {
        EngineLoop.Reset();
        DG.Tweening.DOTween.KillAll();
        UnityEngine.Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        foreach (Type type in typeof(PlayerData).Assembly.GetTypes())
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(SingletonBase<>) && !type.ContainsGenericParameters)
                {
                    t.GetField("_instance", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, null);
                }
            }
        }
        EventManager.Clear();
        Telretor.Application.Events.Clear();
        Telretor.Application.Managers.CharactersManager.characters.Clear();
        if (!hooked)
        {
            SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
            hooked = true;
        }
    }

    // Loads the scene and runs frames until every panel is loaded and the first one shown.
    public static void Load(string scene)
    {
        SceneManager.LoadScene(scene);
        EngineLoop.Run(2);
    }

    public static void NewGame(string scene = "MainScene")
    {
        Reset();
        Load(scene);
    }

    public static T Panel<T>(PanelType type) where T : BasePanel
    {
        return (T)GameUIManager.Instance.panelDict[type];
    }

    public static PlayerData Player
    {
        get { return PlayerData.Instance; }
    }

    // What the code prints meanwhile (the device's Java side prints each call).
    public static string CaptureOut(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter writer = new StringWriter();
        Console.SetOut(writer);
        try { action(); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
