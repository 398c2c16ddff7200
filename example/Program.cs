using System;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The start: does the host's part of one play-through. It loads Welcome and runs its frames, taps play
/// on Home, drags Level1's handle down as a player would, and stops when Level2 loads.
/// </summary>
public static class Program
{
    public static void Main()
    {
        string scene = null;
        Home home = null;
        Level1 level1 = null;

        SceneManager.sceneLoaded += (loaded, mode) =>
        {
            scene = loaded.name;
            Console.WriteLine("Scene " + scene);
            if (scene == "Welcome")
                Scenes.welcome();
            else if (scene == "Home")
                home = Scenes.home();
            else if (scene == "Level1")
                level1 = Scenes.level1();
        };

        SceneManager.LoadScene("Welcome");
        Host.Frame();
        Host.Run(2.1f);
        if (home == null)
            return;

        Host.Frame();
        Console.WriteLine("Home shows level " + home.level.text);
        home.loadLevel();
        Host.Frame();
        Host.Frame();

        if (level1 != null)
        {
            Vector2 handle = Scenes.screenPoint(level1.handle);
            Scenes.press(handle);
            for (int i = 1; i <= 70 && scene == "Level1"; i++)
                Scenes.moveTo(handle - new Vector2(0, 10 * i));
        }
    }
}
