// Stand-in for the Unity engine, written from what the game's scripts call (not the engine's code):
// values, maths, time, input, scene loading and logging.
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    // Holds a turn about z, the only turn the scripts make.
    public struct Quaternion
    {
        internal readonly float angle;
        internal Quaternion(float angle) { this.angle = angle; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public Color(float r, float g, float b) : this(r, g, b, 1.0f) { }
        public static Color white => new Color(1, 1, 1);

        public static Color Lerp(Color from, Color to, float t)
        {
            t = System.Math.Clamp(t, 0, 1);
            return new Color(from.r + (to.r - from.r) * t, from.g + (to.g - from.g) * t,
                from.b + (to.b - from.b) * t, from.a + (to.a - from.a) * t);
        }

        // Equal within a small epsilon, as in the engine.
        public static bool operator ==(Color p, Color q) =>
            (p.r - q.r) * (p.r - q.r) + (p.g - q.g) * (p.g - q.g) + (p.b - q.b) * (p.b - q.b) + (p.a - q.a) * (p.a - q.a) < 1e-10f;
        public static bool operator !=(Color p, Color q) => !(p == q);
        public override bool Equals(object other) => other is Color c && this == c;
        public override int GetHashCode() => 0;
        public override string ToString() => System.FormattableString.Invariant($"RGBA({r:0.000}, {g:0.000}, {b:0.000}, {a:0.000})");
    }

    public static class Mathf
    {
        public const float PI = (float)System.Math.PI;
        public static float Sin(float f) => (float)System.Math.Sin(f);
        public static float Cos(float f) => (float)System.Math.Cos(f);
        public static float InverseLerp(float a, float b, float value) => a == b ? 0 : System.Math.Clamp((value - a) / (b - a), 0, 1);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();
        public static int Range(int min, int max) => source.Next(min, max);
        public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
    }

    public static class Time
    {
        /// <summary>
        /// Fixed at 0.02 s, where Unity gives the length of the last frame.
        /// </summary>
        public static float deltaTime => 0.02f;
        public static float time => Engine.frame * deltaTime;
    }

    public static class Input
    {
        /// <summary>
        /// Only the left button can read as down; Unity reports the right and middle buttons too.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.mouseDown;
    }

    public static class Application
    {
        // Loads at the end of this frame.
        public static void LoadLevel(string name) => Engine.pending = name;
    }

    public static class Debug
    {
        public static void Log(object message) => System.Console.WriteLine(message);
    }
}
