// Stand-in for Unity's player loop and its small services (Time, Input, Debug, Application, PlayerPrefs).
// The host calls Engine.Frame once a frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour by, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(MonoBehaviour by, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();

        /// <summary>
        /// Awake and Start for scripts not yet started, Update, due Invokes and coroutines, animation events,
        /// physics, a pending scene load; then the keys pressed for this frame are released.
        /// </summary>
        public static void Frame(float step)
        {
            Time.deltaTime = step * Time.timeScale;
            Time.time += Time.deltaTime;
            var scripts = Object.Live<MonoBehaviour>();
            foreach (var b in scripts.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
            foreach (var b in scripts.Where(b => !b.started && b.enabled)) { b.started = true; Call(b, "Start"); }
            foreach (var b in scripts.Where(Runs)) Call(b, "Update");
            foreach (var i in invokes.Where(i => i.at <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (i.by.gameObject.inScene) Call(i.by, i.method);
            }
            foreach (var c in coroutines.ToList())
                if (!Runs(c.by) || !c.routine.MoveNext()) coroutines.Remove(c);
            foreach (var clips in Object.Live<ClipPlayer>()) clips.Advance(Time.deltaTime);
            if (Time.deltaTime > 0) Physics.Step(Time.deltaTime);
            SceneManager.Update();
            Input.Clear();
        }

        static bool Runs(MonoBehaviour b) => b.started && b.enabled && b.gameObject.inScene && b.gameObject.activeInHierarchy;

        /// <summary>Calls the named method on each running script of the object, as SendMessage does.</summary>
        internal static void Send(GameObject go, string method, params object[] args)
        {
            foreach (var b in go.components.OfType<MonoBehaviour>().Where(Runs).ToList()) Call(b, method, args);
        }

        static void Call(MonoBehaviour b, string method, params object[] args)
        {
            try
            {
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, args);
            }
            catch (TargetInvocationException e)
            {
                // As in the editor's console: one script's error is logged and the game goes on.
                Console.Error.WriteLine(e.InnerException);
            }
        }
    }

    public static class Time
    {
        public static float deltaTime, time, timeScale = 1;
    }

    public enum KeyCode { R, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        /// <summary>The host presses a key for the next frame.</summary>
        public static void Press(KeyCode key) => down.Add(key);
        internal static void Clear() => down.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>Cleared by Quit; the host's loop ends on it.</summary>
        public static bool isPlaying = true;

        public static void Quit() => isPlaying = false;
        public static void OpenURL(string url) => Console.WriteLine("Open URL (no browser here): " + url);
    }

    /// <summary>Ints kept in memory; Save writes them as key=value lines to the file the host names.</summary>
    public static class PlayerPrefs
    {
        static string file;
        static Dictionary<string, int> values;

        public static string path
        {
            get => file;
            set { file = value; values = null; }
        }

        static Dictionary<string, int> Values => values ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Values.TryGetValue(key, out var v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void Save() => File.WriteAllLines(file, Values.Select(p => p.Key + "=" + p.Value));
    }
}
