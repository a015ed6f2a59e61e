// The host plays the engine's part: it registers the scenes, loads the first and runs frames on
// commands typed on standard input (wait SECONDS, click [NAME], look).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        // Starts in the scene named by the first argument, or Intro, then runs one command per
        // input line until standard input ends.
        Start(args.Length > 0 ? args[0] : "Intro");
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Run(line);
        }
    }

    public static void Start(string scene)
    {
        Scenes.Register();
        Engine.Load(scene);
    }

    public static void Run(string command)
    {
        // Splitting at the first space only keeps a name with spaces, such as Summoning circle, as
        // one word; an empty line gives an empty first word and reaches the default case.
        string[] words = command.Trim().Split(' ', 2);
        switch (words[0])
        {
            case "wait":
                // Seconds become whole frames of Time.deltaTime, rounded: wait 3.1 at 0.02 s a
                // frame runs 155 frames. A missing or non-numeric argument throws here.
                int frames = (int)Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / Time.deltaTime);
                for (int i = 0; i < frames; ++i)
                {
                    Engine.Frame(false, null);
                }
                break;
            case "click":
                // A bare click runs a pressed frame on no object; a named object that is not
                // active runs no frame.
                GameObject target = words.Length > 1 ? Find(words[1]) : null;
                if (words.Length > 1 && target == null)
                {
                    Console.WriteLine("No active object named " + words[1]);
                    break;
                }
                Engine.Frame(true, target);
                break;
            case "look":
                Look();
                break;
            default:
                Console.WriteLine("Commands: wait SECONDS, click [NAME], look");
                break;
        }
    }

    /// <summary>
    /// Matches the exact name among active objects only, so an object that is inactive, or under an
    /// inactive parent, gives null.
    /// </summary>
    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

    // A text stand-in for the renderer: what each active object shows.
    static void Look()
    {
        Console.WriteLine("Camera background " + Camera.main.backgroundColor);
        foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
        {
            Renderer renderer = go.GetComponent<Renderer>();
            Image image = go.GetComponent<Image>();
            // Lists objects with an enabled Renderer or with an Image, whether or not that Image
            // is enabled.
            if ((renderer == null || !renderer.enabled) && image == null)
            {
                continue;
            }
            Vector3 p = go.transform.position;
            string line = FormattableString.Invariant($"{go.name} at ({p.x:0.##}, {p.y:0.##})");
            if (renderer != null && renderer.material != null)
            {
                line += " material " + renderer.material.name;
            }
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null)
            {
                line += " text \"" + text.text + "\"";
            }
            if (image != null)
            {
                line += " colour " + image.color;
            }
            Console.WriteLine(line);
        }
    }
}
