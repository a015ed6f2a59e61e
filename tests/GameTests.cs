// One test a job of the game, played through the host's scenes and commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    static void Run(string command) => Program.Run(command);
    static GameObject Find(string name) => Program.Find(name);
    static IEnumerable<GameObject> Live => Engine.Objects.Where(o => o.activeInHierarchy);
    /// <summary>
    /// Throws when no active object has such a component.
    /// </summary>
    static T The<T>() where T : Component => Live.Select(o => o.GetComponent<T>()).First(c => c != null);
    static string Material(GameObject go) => go.GetComponent<Renderer>().material.name;
    static string Text(string name) => Find(name).GetComponent<TextMesh>().text;
    static List<GameObject> Symbols => Live.Where(o => o.GetComponent<TouchSymbol>() != null).ToList();
    static List<GameObject> Tiles => Live.Where(o => o.GetComponent<TileDispose>() != null).ToList();
    /// <summary>
    /// A tile shows its face through its first child's material.
    /// </summary>
    static string Face(GameObject tile) => Material(tile.transform.GetChild(0).gameObject);

    static void WaitFor(Func<bool> done)
    {
        // Gives up after 5000 frames, 100 s of game time, and then fails.
        for (int i = 0; i < 5000 && !done(); ++i)
        {
            Run("wait 0.02");
        }
        Assert.True(done());
    }

    [Fact]
    public void Intro()
    {
        Program.Start("Intro");
        Run("wait 0.5");
        // After 25 frames the first text is partly typed, 1 to 9 characters of it, and the second
        // is not yet active.
        Assert.True(Text("Text1").Length is > 0 and < 10 && "First text".StartsWith(Text("Text1")));
        Assert.Null(Find("Text2"));

        Run("click Button");
        Run("wait 3.1");
        // Assert.Equal uses Color's Equals, which allows only a tiny difference, so the background
        // must be at this grey 3.1 s after the click.
        Assert.Equal(new Color(27 / 255f, 27 / 255f, 27 / 255f), Camera.main.backgroundColor);
        Assert.NotNull(Find("Switcher"));
        Assert.Equal("First text", Text("Text1"));
        Assert.True(Text("Text2").Length < 11 && "Second text".StartsWith(Text("Text2")));

        WaitFor(() => TypeText.AllDone);
        Assert.Equal("Second text", Text("Text2"));
        Run("wait 1");
        Material[] flashes = The<FadeEffectUI>().matFlashes;
        int first = Array.FindIndex(flashes, m => m.name == Material(Find("Flashy background")));
        for (int i = 1; i <= flashes.Length; ++i)
        {
            Run("wait 0.02");
            // The flashy background moves on one material a frame and wraps: starting on index 2
            // of three, it shows 0, 1, then 2.
            Assert.Equal(flashes[(first + i) % flashes.Length].name, Material(Find("Flashy background")));
        }

        Run("wait 5");
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.False(Find("Text1").GetComponent<Renderer>().enabled);
        // Find also gives null for an object that is inactive, so this holds whether it was hidden
        // or destroyed.
        Assert.Null(Find("Flashy background"));
        Run("click");
        // A loaded level takes effect at the end of the click's own frame, so the scene has
        // changed when Run returns.
        Assert.Equal("Summon Room", Engine.Scene);
    }

    [Fact]
    public void SummonRoom()
    {
        Program.Start("Summon Room");
        Run("wait 0.1");
        Assert.Null(Find("Picture"));
        DemonSelect select = The<DemonSelect>();
        // A click on nothing before the circle has been clicked stays in this scene.
        Run("click");
        Assert.Equal("Summon Room", Engine.Scene);

        Run("click Summoning circle");
        Run("wait 1");
        Assert.Contains(Material(Find("Picture")), select.arrRandomMask.Select(m => m.name));
        Run("wait 5");
        Assert.Contains(Material(Find("Picture")), select.arrDemonPortraits.Select(m => m.name));
        Run("click");
        Assert.Equal("Game", Engine.Scene);
    }

    [Fact]
    public void TileStack()
    {
        Program.Start("Game");
        int size = The<GameManager>().iStackSize;
        Run("wait 0.1");
        for (int n = 1; n <= size; ++n)
        {
            // One more tile shows each second, so after 0.1 s plus n - 1 seconds there are n.
            Assert.Equal(n, Tiles.Count);
            Run("wait 1");
        }
        Assert.Equal(size, Tiles.Count);
        Assert.Equal(size, Tiles.Select(Face).Distinct().Count());

        foreach (GameObject tile in Tiles)
        {
            // Exactly one symbol must show each tile's face.
            GameObject symbol = Symbols.Single(s => Material(s) == Face(tile));
            Run("click " + symbol.name);
            // The destroyed tile compares equal to null, yet its name can still be read.
            Assert.True(tile == null);
            Assert.NotEqual(tile.name, Material(symbol));
            // The new material of the hit symbol is shared by no other symbol.
            Assert.Single(Symbols, s => Material(s) == Material(symbol));
        }
        Assert.Empty(Tiles);
        Run("wait 1.1");
        Assert.Single(Tiles);
    }

    [Fact]
    public void Clock()
    {
        Program.Start("Game");
        TextMesh clock = The<GameTime>().GetComponent<TextMesh>();
        Run("wait 0.02");
        // The clock shows its start time after a single frame.
        Assert.Equal("11:59:00 pm", clock.text);
        Run("wait 3.5");

        int Tick()
        {
            string before = clock.text;
            WaitFor(() => clock.text != before);
            // Characters 6 and 7 are the seconds: 00 in 11:59:00 pm.
            return int.Parse(clock.text.Substring(6, 2));
        }
        int s = Tick();
        float start = Time.time;
        Assert.Equal(s + 1, Tick());
        // One tick takes about a second, 49 to 53 frames.
        Assert.InRange(Time.time - start, 0.98f, 1.06f);
        GameTime.TimeBonus = 45;
        // A bonus shows one tick late: the reading after it is set still rises by one, and only
        // the next jumps.
        Assert.Equal(s + 2, Tick());
        Assert.Equal(s + 33, Tick());
        GameTime.TimeBonus = -45;
        Assert.Equal(s + 34, Tick());
        Assert.Equal(s + 5, Tick());
        GameTime.TimeBonus = -30;
        Assert.Equal(s + 6, Tick());
        Assert.Equal(1, Tick());

        WaitFor(() => clock.text == "12:00:00 am");
        GameObject display = Find("Display");
        Assert.Equal("defeatedScreen", Material(display));
        display.GetComponent<Renderer>().material = new Material("Blank");
        // The first click on Display, made as soon as it shows, does not leave; one made 1.1 s
        // later loads Summon Room.
        Run("click Display");
        Assert.Equal("Game", Engine.Scene);
        Run("wait 1.1");
        Run("click Display");
        Assert.Equal("Summon Room", Engine.Scene);
    }

    [Fact]
    public void Win()
    {
        Program.Start("Game");
        Run("wait 0.02");
        WinComboDisplay win = The<WinComboDisplay>();
        List<string> combo = win.gameManager.seqWinCombo.Select(m => m.name).ToList();
        // Panels are active objects named after a combo material that have a Renderer.
        List<GameObject> Panels() => Live.Where(o => combo.Contains(o.name) && o.GetComponent<Renderer>() != null).ToList();
        Assert.Equal(combo, Panels().Select(Material));
        for (int i = 0; i < combo.Count; ++i)
        {
            // Panel i sits at goPanel's x plus fShift * i, to three decimals.
            Assert.Equal(win.goPanel.transform.position.x + win.fShift * i, Panels()[i].transform.position.x, 3);
        }

        // Hit a combo symbol where one shows; else clear a tile, which gives its symbol another material.
        for (int step = 0; step < 1000 && Panels().Count > 0; ++step)
        {
            GameObject hit = Symbols.FirstOrDefault(s => Panels().Any(p => p.name == Material(s)));
            GameObject symbol = hit ?? Symbols.FirstOrDefault(s => Tiles.Any(t => Face(t) == Material(s)));
            int left = Panels().Count;
            Run(symbol == null ? "wait 0.5" : "click " + symbol.name);
            // Hitting a combo symbol removes exactly one panel; clearing a tile or waiting removes
            // none.
            Assert.Equal(hit == null ? left : left - 1, Panels().Count);
        }
        Assert.Empty(Panels());
        Run("wait 4.8");
        Assert.NotNull(Find("Win picture"));
        Assert.Equal("Game", Engine.Scene);
        Run("wait 0.4");
        // The win picture shows within 4.8 s and the scene turns to Summon Room within 0.4 s more.
        Assert.Equal("Summon Room", Engine.Scene);

        Run("click Summoning circle");
        Run("wait 6");
        Run("click");
        Run("wait 0.1");
        // A second game started through the summon room shows the combo panels again, in the same
        // order.
        Assert.Equal(combo, Panels().Select(Material));
    }

    [Fact]
    public void Ring()
    {
        Program.Start("Game");
        Run("wait 0.02");
        Rotate ring = The<Rotate>();
        Vector3 centre = ring.transform.position;
        List<double> Angles() => Enumerable.Range(0, ring.transform.childCount).Select(i => ring.transform.GetChild(i).position)
            .Select(p => Math.Atan2(p.y - centre.y, p.x - centre.x) * 180 / Math.PI).ToList();
        // The counter-clockwise turn from one angle to another, in 0 to 360: from 170 to -170
        // gives 20.
        double Turn(double from, double to) => ((to - from) % 360 + 360) % 360;

        List<double> before = Angles();
        for (int i = 0; i < before.Count; ++i)
        {
            Vector3 p = ring.transform.GetChild(i).position;
            Assert.Equal(ring.fRadius, Math.Sqrt((p.x - centre.x) * (p.x - centre.x) + (p.y - centre.y) * (p.y - centre.y)), 3);
            // Each next child sits 360 / count degrees further clockwise: 60 for the six symbols.
            Assert.Equal(360.0 / before.Count, Turn(before[(i + 1) % before.Count], before[i]), 3);
        }
        Run("wait 0.5");
        List<double> after = Angles();
        for (int i = 0; i < before.Count; ++i)
        {
            // In 25 frames every child turns 30 degrees counter-clockwise, 1.2 degrees a frame.
            Assert.Equal(30, Turn(before[i], after[i]), 3);
        }
    }
}
