using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as the example does (a fresh engine, server account and Main) and drives it as
// the host does: frames, clicks and presses on a window's child paths.
public static class TestGame
{
    public static void Start()
    {
        Engine.Reset();
        GameServer.Reset();
        new GameObject("Main").AddComponent<Main>();
        Frames(1);
    }

    public static void Frames(int n, float dt = 1 / 30f)
    {
        for (int i = 0; i < n; i++)
            Engine.Frame(dt);
    }

    public static T Open<T>() where T : Component
    {
        T window = UIManager.Open<T>();
        Frames(2);
        return window;
    }

    public static GameObject Find(Component window, string path)
    {
        return window.transform.Find(path).gameObject;
    }

    public static void Click(Component window, string path)
    {
        Engine.Click(Find(window, path));
        Frames(3);
    }

    public static string Text(Component window, string path)
    {
        return Find(window, path).GetComponent<UILabel>().text;
    }
}
