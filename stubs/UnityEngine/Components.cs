// Stand-in for the Unity engine, written from what the game's scripts call (not the engine's code):
// the components that the scripts use. Nothing is drawn; the host's `look` prints what would show.
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        public Material material;
        public bool enabled = true;
    }

    public class Material : Object
    {
        public Material(string name) { this.name = name; }
    }

    public class TextMesh : Component
    {
        public string text;
    }

    public class Camera : Behaviour
    {
        public Color backgroundColor;
        public static Camera main => Engine.objects.Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null);
    }

    public class Light : Behaviour
    {
    }

    public class AudioSource : Behaviour
    {
        public void Play() => System.Console.WriteLine(gameObject.name + ": sound plays");
    }

    namespace UI
    {
        public class Image : Behaviour
        {
            public Color color = Color.white;

            // Sets the colour at once.
            public void CrossFadeColor(Color targetColor, float duration, bool ignoreTimeScale, bool useAlpha) => color = targetColor;
        }
    }
}
