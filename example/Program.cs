using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

/// <summary>
/// The start: does the engine's part for the game. It registers the level scenes, keeps one
/// GameControl, runs frames and plays commands read one a line from standard input, printing a
/// line of state after each.
/// </summary>
public static class Program
{
    public static void Main()
    {
        bool quit = false;
        Application.quitting += () => quit = true;
        Host.Start();
        Console.WriteLine(Host.State());
        for (string line; !quit && (line = Console.ReadLine()) != null;)
        {
            try
            {
                Console.WriteLine(Host.Run(line) ?? Host.State());
            }
            catch (Exception e)
            {
                Console.WriteLine(e.GetType().Name + ": " + e.Message);
            }
        }
    }
}

public static class Host
{
    private const string Usage = "commands: hold KEY[+KEY] [FRAMES], type WORD, wait [FRAMES], click BUTTON, put X Y";

    public static void Start()
    {
        PlayerLoop.Reset();
        Levels.Register();
        new GameObject("GameControl").AddComponent<GameControl>();
        SceneManager.LoadScene(0);
        PlayerLoop.RunFrame();
    }

    /// <summary>Plays one command; returns the line that answers one it can't play, which changes nothing.</summary>
    public static string Run(string command)
    {
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string[] keys = words.Length > 1 ? words[1].Split('+') : null;
        switch (words.FirstOrDefault())
        {
            case "hold" when words.Length is 2 or 3 && Count(words, 2) is int frames && Known(keys):
                foreach (string key in keys)
                    Input.Hold(key);
                Frames(frames);
                foreach (string key in keys)
                    Input.Release(key);
                return null;
            case "type" when words.Length == 2 && Known(words[1].Select(letter => letter.ToString())):
                // A free frame between keys, so that a repeated letter is pressed anew.
                foreach (char letter in words[1])
                {
                    Input.Hold(letter.ToString());
                    Frames(1);
                    Input.Release(letter.ToString());
                    Frames(1);
                }
                return null;
            case "wait" when words.Length is 1 or 2 && Count(words, 1) is int waited:
                Frames(waited);
                return null;
            case "click" when words.Length == 2:
                Button button = Shown().FirstOrDefault(shown => shown.gameObject.name == words[1]);
                if (!button)
                    return "no button " + words[1] + " is shown";
                button.onClick.Invoke();
                return null;
            case "put" when words.Length == 3 && float.TryParse(words[1], CultureInfo.InvariantCulture, out float x) && float.TryParse(words[2], CultureInfo.InvariantCulture, out float y):
                GameObject cat = GameObject.FindGameObjectWithTag("Player");
                cat.transform.position = new Vector3(x, y);
                cat.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
                return null;
            default:
                return "unknown command: " + command + " (" + Usage + ")";
        }
    }

    /// <summary>Frame, scene, the cat, the camera, the open panel's text and the buttons shown.</summary>
    public static string State()
    {
        GameObject cat = GameObject.FindGameObjectWithTag("Player");
        CatController controller = cat.GetComponent<CatController>();
        IEnumerable<string> panels = Object.FindObjectsOfType<Animator>().Where(anim => anim.GetBool("IsOpen"))
            .Select(anim => anim.gameObject.GetComponentInChildren<Text>().text);
        return $"frame {Time.frameCount} | {SceneManager.GetActiveScene().name} | cat {(Vector2)cat.transform.position} "
            + $"{(controller && controller.IsAlive() ? "alive" : "dead")} | camera {(Vector2)Object.FindObjectOfType<CameraController>().transform.position} "
            + $"| panel \"{string.Join(" / ", panels)}\" | buttons {string.Join(" ", Shown().Select(shown => shown.gameObject.name))}";
    }

    /// <summary>A button shows while it is active and no panel above it is closed.</summary>
    public static Button[] Shown() => Object.FindObjectsOfType<Button>().Where(button => Open(button.transform)).ToArray();

    private static bool Open(Transform transform) =>
        !transform || ((!transform.GetComponent<Animator>() || transform.GetComponent<Animator>().GetBool("IsOpen")) && Open(transform.parent));

    private static int? Count(string[] words, int index) =>
        words.Length <= index ? 1 : int.TryParse(words[index], out int count) && count >= 0 ? count : null;

    /// <summary>Whether every name is a key; holding takes effect only in the next frame, so trying changes nothing.</summary>
    private static bool Known(IEnumerable<string> names)
    {
        bool known = names.All(Input.Hold);
        foreach (string name in names)
            Input.Release(name);
        return known;
    }

    private static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.RunFrame();
    }
}
