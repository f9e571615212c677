using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps static singletons, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example afresh: no saved data and no singletons left by an earlier test.
/// </summary>
public static class Play
{
    private static bool registered;

    public static void Load(string scene, System.Action saved = null)
    {
        PlayerPrefs.DeleteAll();
        saved?.Invoke();
        Time.timeScale = 1f;
        Engine.QuitRequested = false;
        RoleEventManagerText.mInstance = null;
        pool.dic.Clear();
        typeof(UIManager).GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        typeof(StateMechine).GetField("Instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        if (!registered)
        {
            Scenes.Register();
            registered = true;
        }
        Next(scene);
    }

    /// <summary>
    /// Loads a scene keeping the saved data, as a restart of the game would.
    /// </summary>
    public static void Next(string scene)
    {
        SceneManager.LoadScene(scene);
        Engine.Frame(Game.FrameTime);
    }

    /// <summary>
    /// Plays frames until the scene is loaded anew and has started.
    /// </summary>
    public static void Reach(string scene)
    {
        GameObject root = GameObject.Find("UI Root");
        Assert.True(Until(() => Engine.Scene == scene && GameObject.Find("UI Root") != root, 3f), "no switch to " + scene);
        Engine.Frame(Game.FrameTime);
    }

    public static T Find<T>(string name) where T : Component
    {
        return Object.FindObjectsOfType<T>().LastOrDefault(c => c.name == name);
    }

    public static string Text(string label)
    {
        return Find<UILabel>(label).text;
    }

    public static bool Shown(string name)
    {
        return GameObject.Find(name) != null;
    }

    public static EnemyControl[] Enemies()
    {
        return Object.FindObjectsOfType<EnemyControl>();
    }

    /// <summary>
    /// Waits until the condition holds, up to the given seconds of frames.
    /// </summary>
    public static bool Until(System.Func<bool> condition, float seconds)
    {
        for (int i = 0; i < seconds * 60 && !condition(); i++)
        {
            Engine.Frame(Game.FrameTime);
        }
        return condition();
    }
}
