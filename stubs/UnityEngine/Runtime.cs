// Stand-in for the Unity engine, not a rebuild of it: time, input, levels, logging and attributes.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Serves Unity's runtime statics from the shared Engine clock and from input the host sets.
    /// Time.deltaTime here is always the fixed Engine.step, unlike Unity, where it is the length of
    /// the last frame.
    /// </summary>
    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime => Engine.step;
        public static float timeSinceLevelLoad => (float)(Engine.time - Engine.levelStart);
    }

    // The host presses keys and buttons and sets axes for the coming frame; "down" and "up" hold
    // only in the frame of the change.
    public static class Input
    {
        static HashSet<string> held = new HashSet<string>(), last = new HashSet<string>(), next = new HashSet<string>();
        static Dictionary<string, float> axes = new Dictionary<string, float>(), nextAxes = new Dictionary<string, float>();

        public static void Press(string name) => next.Add(name);

        public static void SetAxis(string name, float value) => nextAxes[name] = value;

        internal static void NextFrame()
        {
            last = held;
            held = next;
            next = new HashSet<string>();
            axes = nextAxes;
            nextAxes = new Dictionary<string, float>();
        }

        internal static void Clear()
        {
            NextFrame();
            NextFrame();
        }

        public static bool GetKey(string name) => held.Contains(name);
        public static bool GetKeyDown(string name) => held.Contains(name) && !last.Contains(name);
        public static bool GetButton(string name) => GetKey(name);
        public static bool GetButtonDown(string name) => GetKeyDown(name);
        public static bool GetButtonUp(string name) => last.Contains(name) && !held.Contains(name);
        public static float GetAxis(string name) => axes.TryGetValue(name, out float v) ? v : 0f;
    }

    // No scene is loaded: the level asked for is recorded for the host.
    public static class Application
    {
        public static string loadedLevelName { get; internal set; }
        public static string levelAsked { get; internal set; }
        public static bool quitAsked { get; internal set; }

        public static void LoadLevel(string name)
        {
            loadedLevelName = levelAsked = name;
            Engine.levelStart = Engine.time;
        }

        public static void Quit() => quitAsked = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720, unlike Unity, which reports the actual screen size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }
}
