// Stand-in for the Unity engine: time, input, logging, the application and the small classes that
// the game's scripts call. It is not Unity; it only lets the game's code run here.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
    }

    public enum KeyCode
    {
        Space, UpArrow, DownArrow, RightArrow, LeftArrow,
        Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        private static HashSet<KeyCode> heldLastFrame = new HashSet<KeyCode>();
        private static KeyCode[] down = { };

        /// <summary>Host: holds the key of that name from the next frame on; false if no key has it.</summary>
        public static bool Hold(string name)
        {
            KeyCode[] keys = Enum.GetValues<KeyCode>().Where(key => Name(key) == name).ToArray();
            held.UnionWith(keys);
            return keys.Length > 0;
        }

        public static void Release(string name) => held.RemoveWhere(key => Name(key) == name);

        /// <summary>A key is down in the frame in which it starts being held.</summary>
        internal static void NextFrame()
        {
            down = held.Except(heldLastFrame).ToArray();
            heldLastFrame = new HashSet<KeyCode>(held);
        }

        public static bool anyKeyDown => down.Length > 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        /// <summary>Unity's key names: "a", "1", "space", "up".</summary>
        public static bool GetKeyDown(string name) => down.Any(key => Name(key) == name);

        /// <summary>
        /// Returns the raw -1, 0 or 1 from the arrow keys with no smoothing, unlike Unity's
        /// GetAxis, which eases toward the value; any name other than "Horizontal" reads the up and
        /// down arrows, where Unity throws for an axis it doesn't define.
        /// </summary>
        public static float GetAxis(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.RightArrow, KeyCode.LeftArrow)
            : Axis(KeyCode.UpArrow, KeyCode.DownArrow);

        private static float Axis(KeyCode positive, KeyCode negative) =>
            (held.Contains(positive) ? 1 : 0) - (held.Contains(negative) ? 1 : 0);

        private static string Name(KeyCode key) => key.ToString().Replace("Alpha", "").Replace("Arrow", "").ToLowerInvariant();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// The program's own folder, where Unity gives a per-user data folder.
        /// </summary>
        public static string persistentDataPath => AppContext.BaseDirectory;

        public static void Quit() => quitting?.Invoke();
    }

    public static class JsonUtility
    {
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines) { }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetFloat(string name, float value) => floats[name] = value;
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
    }
}
