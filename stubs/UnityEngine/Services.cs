// Stand-in for Unity's engine services: time, input, screen, logging, saved preferences, randomness, yield instructions.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        internal static double timeAsDouble;
        public static float timeScale = 1f;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)timeAsDouble;
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// Equals time exactly here, whereas Unity's fixedTime advances in fixed-step increments.
        /// </summary>
        public static float fixedTime => time;
        public static int frameCount { get; private set; }

        internal static void Advance(float frame)
        {
            frameCount++;
            unscaledDeltaTime = frame;
            unscaledTime += frame;
            deltaTime = frame * timeScale;
            timeAsDouble += deltaTime;
        }

        internal static void Reset()
        {
            timeAsDouble = 0;
            unscaledTime = deltaTime = unscaledDeltaTime = 0f;
            timeScale = 1f;
            frameCount = 0;
        }
    }

    public enum KeyCode
    {
        None, Space, Return, Escape, LeftArrow, RightArrow, UpArrow, DownArrow,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        /// <summary>
        /// These are fixed values: with no mouse or touch they report nothing, unlike Unity.
        /// </summary>
        public static Vector3 mousePosition => Vector3.zero;
        public static int touchCount => 0;
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetMouseButtonDown(int button) => false;
        public static bool GetMouseButton(int button) => false;

        internal static void Press(KeyCode key) => pressed.Add(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pressed);
            pressed.Clear();
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Always 1280 here, whereas Unity reports the real screen width.
        /// </summary>
        public static int width => 1280;
    }

    public static class Application
    {
        public static bool isPlaying => true;
    }

    public static class Debug
    {
        public static void Log(object message) => Write(message?.ToString());
        public static void LogWarning(object message) => Write("Warning: " + message);
        public static void LogError(object message) => Write("Error: " + message);
        public static void LogException(Exception exception) => Write("Exception: " + exception);

        static void Write(string line)
        {
            Host.Log.Add(line);
            Console.WriteLine(line);
        }
    }

    /// <summary>Kept in a small text file in the working folder, so values outlive the run, as in Unity.</summary>
    public static class PlayerPrefs
    {
        const string File = "playerprefs.txt";
        static Dictionary<string, string> values;

        static Dictionary<string, string> Values => values ??= System.IO.File.Exists(File)
            ? System.IO.File.ReadAllLines(File).Select(l => l.Split('\t')).ToDictionary(p => p[0], p => Uri.UnescapeDataString(p[1]))
            : new Dictionary<string, string>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var v) ? int.Parse(v) : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Values.TryGetValue(key, out var v) ? v : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value.ToString());
        public static void SetString(string key, string value) => Set(key, value);

        public static void DeleteAll()
        {
            Values.Clear();
            Save();
        }

        /// <summary>
        /// Every set writes the file at once, whereas Unity holds changes until Save or quit.
        /// </summary>
        static void Set(string key, string value)
        {
            Values[key] = value;
            Save();
        }

        public static void Save() =>
            System.IO.File.WriteAllLines(File, Values.Select(p => p.Key + "\t" + Uri.EscapeDataString(p.Value)));
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>
        /// NextDouble never returns 1, so value and the float Range never reach their upper bound,
        /// whereas Unity's are inclusive of it.
        /// </summary>
        public static float value => (float)random.NextDouble();
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    public static class Gizmos
    {
        public static void DrawWireSphere(Vector3 center, float radius) { }
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public sealed class WaitForFixedUpdate : YieldInstruction { }
}
