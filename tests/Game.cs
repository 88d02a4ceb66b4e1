using System;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Plays the scenes that example/ builds, as a player would.</summary>
static class Game
{
    public static void Load(int scene, int seed = Scenes.DefaultSeed)
    {
        Engine.Reset();
        Scenes.Start(scene, seed);
        Engine.Frame();
    }

    /// <summary>The level, started with E on the loading panel.</summary>
    public static void StartLevel(int seed = Scenes.DefaultSeed)
    {
        Load(1, seed);
        Press(KeyCode.E);
    }

    public static void Hold(float seconds, params KeyCode[] keys)
    {
        Engine.Hold(keys);
        Engine.Run(Math.Max(1, (int)Math.Round(seconds / Engine.FrameTime)));
        Engine.Release();
    }

    public static void Press(params KeyCode[] keys)
    {
        Hold(0, keys);
    }

    /// <summary>Holds the mouse axes for the seconds given.</summary>
    public static void Look(float x, float y, float seconds)
    {
        Engine.Mouse(x, y);
        Hold(seconds);
    }

    public static void Wait(float seconds)
    {
        Engine.RunSeconds(seconds);
    }

    /// <summary>The scene stays `from` until just before the seconds have passed, and is `to` just after.</summary>
    public static void SceneChangesAfter(float seconds, int from, int to)
    {
        Wait(seconds - 0.1f);
        Assert.Equal(from, Engine.Scene);
        Wait(0.2f);
        Assert.Equal(to, Engine.Scene);
    }

    /// <summary>happened stays false until just before the seconds have passed, and is true just after.</summary>
    public static void TurnsTrueAfter(float seconds, Func<bool> happened)
    {
        Wait(seconds - 0.1f);
        Assert.False(happened());
        Wait(0.2f);
        Assert.True(happened());
    }

    public static void Click(string name)
    {
        GameObject.Find(name).GetComponent<Button>().onClick.Invoke();
    }

    public static string Text(string name)
    {
        return GameObject.Find(name).GetComponent<TextMeshProUGUI>().text;
    }

    public static T Find<T>(bool includeInactive = false) where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectOfType<T>(includeInactive);
    }

    public static T[] All<T>(bool includeInactive = false) where T : UnityEngine.Object
    {
        return UnityEngine.Object.FindObjectsOfType<T>(includeInactive);
    }

    public static GameObject Named(string name)
    {
        return All<Component>(true).Select(c => c.gameObject).First(go => go.name == name);
    }

    public static Transform Player => Find<PlayerLocomotion>().transform;

    /// <summary>Stands the player at (x, z), turned to the heading.</summary>
    public static void Place(float x, float z, float heading)
    {
        Player.position = new Vector3(x, 0, z);
        Player.rotation = Quaternion.Euler(0, heading, 0);
    }

    public static float Heading(Transform t)
    {
        return (float)((Math.Atan2(t.forward.x, t.forward.z) * 180 / Math.PI + 360) % 360);
    }

    public static int Count(string line)
    {
        return Engine.Lines.Count(l => l == line);
    }
}
