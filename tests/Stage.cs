using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The tests' part as the host, beside the example's Scenes: a new run, the scenes the test builds,
/// and checks of what the game saved and loaded.
/// </summary>
static class Stage
{
    public static readonly List<string> loaded = new List<string>();
    public static Transform world;

    /// <summary>
    /// The music and the effects that SoundManager plays.
    /// </summary>
    public static AudioSource music { get { return SoundManager.instance.gameObject.GetComponents<AudioSource>()[0]; } }
    public static AudioSource effects { get { return SoundManager.instance.gameObject.GetComponents<AudioSource>()[1]; } }

    /// <summary>
    /// A new run with no progress, on an iPhone (which shows no promotion); when the game loads the scene called name, build makes it.
    /// </summary>
    public static void start(string name, Action build)
    {
        Host.Reset();
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString());
        Application.platform = RuntimePlatform.IPhonePlayer;
        Application.systemLanguage = SystemLanguage.English;
        loaded.Clear();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            loaded.Add(scene.name);
            if (scene.name != name)
                return;
            world = new GameObject("World").transform;
            world.gameObject.SetActive(false);
            build();
            Scenes.open();
            world.gameObject.SetActive(true);
        };
    }

    /// <summary>
    /// A new run that plays level index, loaded through the game, whose scene build makes.
    /// </summary>
    public static void level(int index, Action build)
    {
        start("Level" + (index + 1), build);
        LevelLoadManager.loadLevel(index);
        Host.Frame();
        Host.Frame();
    }

    /// <summary>
    /// A new run that plays level index, whose script T lies on a full-screen object in the Canvas and
    /// whose other objects build makes.
    /// </summary>
    public static T level<T>(int index, Action<T> build) where T : Component
    {
        T script = null;
        level(index, () => build(script = Scenes.ui<T>(typeof(T).Name, Scenes.newCanvas(), 0, 0, 720, 1280)));
        return script;
    }

    /// <summary>
    /// An object outside the Canvas, at a world position.
    /// </summary>
    public static T obj<T>(string name, float x, float y) where T : Component
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(world, false);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Level index was solved: the next scene loaded and the best level was saved.
    /// </summary>
    public static void solved(int index)
    {
        Assert.Equal(index == 29 ? "ToBeContiue" : "Level" + (index + 2), loaded.Last());
        Assert.Equal(Math.Min(index + 1, 29), Data.getLevelBest());
    }

    public static void tap(Component component)
    {
        Scenes.press(Scenes.screenPoint(component));
        Scenes.release();
    }

    /// <summary>
    /// Runs frames until done says so, for at most the given time.
    /// </summary>
    public static void until(Func<bool> done, float seconds = 30)
    {
        for (int i = 0; i < seconds * 60 && !done(); i++)
            Host.Frame();
    }

    /// <summary>
    /// Presses at a world point and moves in a circle round centre, a step of angle a frame.
    /// </summary>
    public static void circle(Vector2 centre, float radius, float step, int frames, GameObject mouseMessages = null)
    {
        for (int i = 0; i <= frames; i++)
        {
            Vector2 p = centre + new Vector2(MathF.Cos(i * step), MathF.Sin(i * step)) * radius;
            Input.mousePosition = new Vector2(p.x * 100 + 360, p.y * 100 + 640);
            Input.SetMouseButton(true);
            if (mouseMessages != null)
                mouseMessages.SendMessage(i == 0 ? "OnMouseDown" : "OnMouseDrag");
            Host.Frame();
        }
        Scenes.release();
    }

    public static void drag(Vector2 from, Vector2 to, int frames)
    {
        Scenes.press(from);
        for (int i = 1; i <= frames; i++)
            Scenes.moveTo(from + (to - from) * ((float)i / frames));
        Scenes.release();
    }
}
