// Runs each test on a fresh engine, with a temporary persistentDataPath, one test at a time.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// xUnit creates a new instance for each test, so this constructor and Dispose bracket every test.
/// </summary>
public abstract class EngineTest : IDisposable
{
    /// <summary>
    /// A random folder name per instance keeps saved files from passing between tests. Dispose
    /// deletes the folder.
    /// </summary>
    protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "bird-tests-" + Guid.NewGuid().ToString("N"));

    protected EngineTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
        Host.Reset();
        // revived is static and would otherwise carry over a revive from the previous test.
        PlayerCameraDeathPlane.revived = false;
        Scenes.Register();
    }

    public void Dispose()
    {
        // Any error recorded by the host during the test fails it here, before cleanup.
        Assert.Empty(Host.errors);
        Host.Reset();
        if (Directory.Exists(dataPath)) Directory.Delete(dataPath, true);
    }

    protected static GameObject find(string path) { return GameObject.Find(path); }
    protected static T get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }
    protected static GameObject bird { get { return DataController.instance.inGameData.bird; } }

    /// <summary>What the scripts log while the action runs.</summary>
    protected static string log(Action action)
    {
        // The finally block restores the original console writer even when the action throws.
        TextWriter console = Console.Out;
        StringWriter written = new StringWriter();
        Console.SetOut(written);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(console);
        }
        return written.ToString();
    }

    /// <summary>Loads GameScene, taps and lets the bird fall into the start zone.</summary>
    protected static void startGame()
    {
        Host.LoadScene("GameScene");
        Host.Step();
        Host.MouseDown(540, 960);
        Host.Step();
        Host.MouseUp();
        // Waits up to 100 frames for StartCamera to be switched off, which marks that play has
        // begun.
        for (int i = 0; i < 100 && get<StartCamera>("Managers/Camera").enabled; i++) Host.Step();
        Assert.False(get<StartCamera>("Managers/Camera").enabled);
    }

    protected static void press(string name)
    {
        UnityEngine.UI.Button button = get<UnityEngine.UI.Button>(name);
        // Failing here names the button, instead of silently invoking a click the player could not
        // make.
        Assert.True(button.interactable && button.enabled, name + " is not interactable");
        button.onClick.Invoke();
    }
}
