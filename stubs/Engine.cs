// Stand-in for the Unity engine: the frame loop, time, input, logging, prefs and scene loading.
// Own code, written from what the game scripts and the host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    /// <summary>
    /// Does the engine's part of a frame. Engine.Frame is the stand-in's own call: the host makes
    /// the frames.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public double resumeAt;
        }

        const double Slack = 1e-5;
        /// <summary>The scene's objects; a destroyed one leaves the list.</summary>
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object target, double at)> destroys = new List<(Object, double)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static double time;

        static bool running(MonoBehaviour b)
        {
            return b.enabled && b.gameObject.activeInHierarchy;
        }

        /// <summary>
        /// Calls a method with no parameters by name, public or private, as the engine calls Start
        /// and Update. What the script throws is printed and the frame goes on.
        /// </summary>
        internal static void Call(Component c, string method)
        {
            MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            try
            {
                m?.Invoke(c, null);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + c.GetType().Name + "." + method + ": " + e.InnerException.Message);
            }
        }

        internal static void Step(Routine r)
        {
            if (!r.body.MoveNext())
            {
                routines.Remove(r);
                return;
            }
            if (!routines.Contains(r)) routines.Add(r);
            r.resumeAt = time + ((r.body.Current as WaitForSeconds)?.seconds ?? 0f);
        }

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            time += deltaTime;
            List<MonoBehaviour> behaviours = objects.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(running).Where(b => !b.started))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(running)) Call(b, "Update");
            foreach (Routine r in routines.ToList())
            {
                if (r.owner.gameObject.destroyed) routines.Remove(r);
                else if (time >= r.resumeAt - Slack) Step(r);
            }
            foreach (var d in destroys.Where(d => time >= d.at - Slack).ToList())
            {
                destroys.Remove(d);
                Remove(d.target);
            }
            Input.pressed.Clear();
            if (SceneManager.pending != null) Load();
        }

        static void Remove(Object target)
        {
            target.destroyed = true;
            if (target is Component c) c.gameObject.components.Remove(c);
            if (target is GameObject g)
            {
                foreach (Transform t in g.transform.descendants()) t.gameObject.destroyed = true;
                g.transform.SetParent(null);
                objects.RemoveAll(o => o.destroyed);
            }
        }

        static void Load()
        {
            string name = SceneManager.pending;
            SceneManager.pending = null;
            foreach (GameObject g in objects) g.destroyed = true;
            objects.Clear();
            routines.Clear();
            destroys.Clear();
            SceneManager.active = name;
            SceneManager.builder?.Invoke(name);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();

        /// <summary>The host's key press: GetKeyDown answers true for the next frame.</summary>
        internal static void Press(KeyCode key)
        {
            pressed.Add(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return pressed.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }

    /// <summary>Kept in memory for the run. A missing key reads 0, 0 or "".</summary>
    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, object> saved = new SortedDictionary<string, object>();

        public static int GetInt(string key) => saved.TryGetValue(key, out object v) && v is int i ? i : 0;
        public static float GetFloat(string key) => saved.TryGetValue(key, out object v) && v is float f ? f : 0f;
        public static string GetString(string key) => saved.TryGetValue(key, out object v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void SetFloat(string key, float value) => saved[key] = value;
        public static void SetString(string key, string value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        /// <summary>The host's scene builder: makes the objects of the named scene.</summary>
        public static Action<string> builder;
        internal static string pending;
        internal static string active;

        /// <summary>Every object goes at the end of this frame, then the builder makes the scene.</summary>
        public static void LoadScene(string name)
        {
            pending = name;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = active };
        }
    }
}
