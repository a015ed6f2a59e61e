// The three scenes, built in code as the engine's scene files would hold them, with the inspector
// values set; materials and texts are blank placeholders named plainly.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Must run before Engine.Load; these names are what Load and Application.LoadLevel take.
    /// Registering again replaces each entry, so Program.Start can call it every time.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Intro", Intro);
        Engine.AddScene("Summon Room", SummonRoom);
        Engine.AddScene("Game", Game);
    }

    static void Intro()
    {
        // Camera.main is the first object with a Camera, and the host's look reads it, so each
        // scene builds one.
        Make("Main Camera", 0, 0).AddComponent<Camera>();
        Image panel = Make("Panel", 0, 0).AddComponent<Image>();
        GameObject flashes = Make("Flashy background", 0, 0);
        Show(flashes);
        GameObject fader = Make("Fader", 0, 0);
        FadeEffectUI fade = fader.AddComponent<FadeEffectUI>();
        fader.AddComponent<AudioSource>();
        fade.myPanel = panel;
        fade.matFlashes = Materials("Flash", 3);
        fade.goFlashyBG = flashes;
        fade.txtSwitcher = Text("Switcher", 0, -2, "Switcher text");
        TextMesh first = Text("Text1", 0, 2, "First text");
        TextMesh second = Text("Text2", 0, 1, "Second text");
        // Only the first TypeText gets a chain, pointing at the second text.
        first.gameObject.AddComponent<TypeText>().chain = second;
        second.gameObject.AddComponent<TypeText>();
        GameObject button = Make("Button", 0, -4);
        button.AddComponent<Image>();
        // Clicking Button calls the fader's FadeFunc through UIButton.
        button.AddComponent<UIButton>().onClick = fade.FadeFunc;
    }

    static void SummonRoom()
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>();
        // Picture is parented to Frame before its place is set, so its world (0, 2) over Frame at
        // (0, 2) is kept as local (0, 0).
        GameObject picture = Make("Picture", 0, 2, Make("Frame", 0, 2).transform);
        Show(picture);
        GameObject circle = Make("Summoning circle", 0, -3);
        Show(circle).material = new Material("Circle");
        DemonSelect select = circle.AddComponent<DemonSelect>();
        select.arrRandomMask = Materials("Mask", 3);
        select.arrDemonPortraits = Materials("Portrait", 3).ToList();
        select.goPicPlane = picture;
    }

    static void Game()
    {
        Make("Main Camera", 0, 0).AddComponent<Camera>();
        Make("Light", 0, 0).AddComponent<Light>();
        Material[] textures = Materials("Rune", 9);

        GameObject ring = Make("Ring", 0, 0);
        ring.AddComponent<Rotate>().bDebugRot = true;
        List<GameObject> symbols = new List<GameObject>();
        for (int i = 1; i <= 6; ++i)
        {
            // Symbols start at the ring's centre; the Ring test expects them at fRadius from it,
            // evenly spaced, once frames run.
            GameObject symbol = Make("Symbol" + i, 0, 0, ring.transform);
            Show(symbol);
            symbol.AddComponent<TouchSymbol>();
            symbols.Add(symbol);
        }

        // Templates sit under an inactive object, as prefabs outside the scene: never live themselves.
        Transform templates = Make("Templates", 0, 0).transform;
        // While Templates is inactive, Tile and Combo panel get no Awake or frame messages, but
        // Instantiate copies with no parent, so a copy of Tile is live.
        templates.gameObject.SetActive(false);
        GameObject tile = Make("Tile", 0, 0, templates);
        tile.AddComponent<TileDispose>();
        // The face is the tile's first child, which the tests read as its face.
        Show(Make("Tile face", 0, 0, tile.transform));

        GameManager manager = Make("Game manager", -9, 3).AddComponent<GameManager>();
        manager.listAllTextures = textures.ToList();
        manager.listSymbols = symbols;
        manager.goGenericObject = tile;
        // Indexes 0, 4 and 8 pick Rune A, Rune E and Rune I.
        manager.seqWinCombo = new List<Material> { textures[0], textures[4], textures[8] };

        GameObject display = Make("Display", 0, 0);
        Show(display);
        display.AddComponent<GoBackToSummon>();
        // Built with a Renderer, then hidden; setting it active later sends its behaviours Awake.
        display.SetActive(false);
        GameTime clock = Text("Clock", 7, 5, "").gameObject.AddComponent<GameTime>();
        clock.Display = display;
        clock.matLose = new Material("defeatedScreen");

        GameObject panel = Make("Combo panel", -3, -7, templates);
        Show(panel);
        GameObject picture = Make("Win picture", 0, 0);
        Show(picture);
        picture.SetActive(false);
        WinComboDisplay win = Make("Win combo", 0, 0).AddComponent<WinComboDisplay>();
        win.gameManager = manager;
        win.goPanel = panel;
        win.arrRandomMask = Materials("Mask", 3).ToList();
        win.goPicPlane = picture;
    }

    /// <summary>
    /// Parent is set before position, so x and y are world coordinates turned into a place local to
    /// the parent.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, 0);
        return go;
    }

    static Renderer Show(GameObject go) => go.AddComponent<Renderer>();

    static TextMesh Text(string name, float x, float y, string text)
    {
        GameObject go = Make(name, x, y);
        Show(go);
        TextMesh mesh = go.AddComponent<TextMesh>();
        mesh.text = text;
        return mesh;
    }

    /// <summary>
    /// Names run from the letter A: Materials("Flash", 3) gives Flash A, Flash B and Flash C.
    /// </summary>
    static Material[] Materials(string kind, int count) =>
        Enumerable.Range(0, count).Select(i => new Material(kind + " " + (char)('A' + i))).ToArray();
}

// Stands in for the scene's UI button: a click calls onClick.
public class UIButton : MonoBehaviour
{
    /// <summary>
    /// Must be set before the object is clicked; a null onClick throws in OnMouseDown.
    /// </summary>
    public System.Action onClick;

    void OnMouseDown()
    {
        onClick();
    }
}
