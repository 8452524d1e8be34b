// Stand-in for Unity's player loop, Time and Input (not the real engine): EngineLoop (not a Unity API) is what the host and tests call to advance time frame by frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class Timer
        {
            internal MonoBehaviour owner;
            internal string method;
            internal float due, rate;
            internal bool cancelled;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        internal static readonly List<Timer> timers = new List<Timer>();

        // Raised once a frame after LateUpdate (DOTween advances its tweens here).
        public static event Action Tick;

        public static IEnumerable<GameObject> RootObjects => objects.Where(g => !g.destroyed && g.tr.parentT == null).ToList();

        public static void Frame(float dt = 1f / 30f)
        {
            SceneManager.ApplyPending();
            Time.Advance(dt);
            Input.BeginFrame();
            List<MonoBehaviour> all = Behaviours();
            foreach (MonoBehaviour b in all)
            {
                if (!b.started && b.enabledSent && !b.destroyed)
                {
                    b.started = true;
                    Messages.Send(b, "Start");
                }
            }
            // No FixedUpdate or physics step runs in this loop, and Time has no fixedDeltaTime,
            // unlike Unity, which calls FixedUpdate at fixed intervals.
            Call(all, "Update");
            RunTimers();
            RunRoutines(false);
            Call(all, "LateUpdate");
            RunRoutines(true);
            try
            {
                Tick?.Invoke();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            Input.EndFrame();
            Sweep();
        }

        public static void Run(float seconds, float dt = 1f / 30f)
        {
            int frames = (int)Math.Ceiling(seconds / dt - 1e-4);
            for (int i = 0; i < frames; i++)
            {
                Frame(dt);
            }
        }

        // As Unity, to every script on an active object of the scene (DontDestroyOnLoad ones included).
        public static void SendToAll(string message, params object[] args)
        {
            foreach (GameObject g in objects.ToArray())
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (g.live && c is MonoBehaviour)
                    {
                        Messages.Send(c, message, args);
                    }
                }
            }
        }

        // For tests: every object goes (without messages), timers and the pending scene load are dropped, time restarts.
        public static void Reset()
        {
            foreach (GameObject g in objects.ToArray())
            {
                DestroyNow(g, true);
            }
            objects.Clear();
            routines.Clear();
            timers.Clear();
            SceneManager.Reset();
            Time.Reset();
            Input.Reset();
            Serializer.ClearCache();
            Application.isQuitRequested = false;
        }

        static List<MonoBehaviour> Behaviours()
        {
            var list = new List<MonoBehaviour>();
            foreach (GameObject g in objects.ToArray())
            {
                if (g.live)
                {
                    list.AddRange(g.components.OfType<MonoBehaviour>());
                }
            }
            return list;
        }

        static void Call(List<MonoBehaviour> all, string message)
        {
            foreach (MonoBehaviour b in all)
            {
                if (b.started && b.enabledSent && !b.destroyed)
                {
                    Messages.Send(b, message);
                }
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.cancelled || t.owner.destroyed || Time.time < t.due)
                {
                    continue;
                }
                if (t.rate > 0f)
                {
                    t.due += t.rate;
                }
                else
                {
                    t.cancelled = true;
                }
                if (!Messages.Send(t.owner, t.method))
                {
                    Debug.LogError($"Trying to Invoke method: {t.owner.GetType().Name}.{t.method} couldn't be called.");
                }
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToArray())
            {
                if (c.Ready(endOfFrame))
                {
                    c.Step();
                }
            }
        }

        static void Sweep()
        {
            objects.RemoveAll(g => g.destroyed);
            routines.RemoveAll(c => c.done || c.owner.destroyed);
            timers.RemoveAll(t => t.cancelled || t.owner.destroyed);
        }

        // After an activity change (SetActive, SetParent, Instantiate): Awake/OnEnable or
        // OnDisable for the objects whose state in the scene changed.
        internal static void Propagate(GameObject go, bool was)
        {
            if (go.live != was)
            {
                SetLive(go, !was);
            }
        }

        static void SetLive(GameObject go, bool on)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (go.live != on)
                {
                    return;
                }
                if (c is MonoBehaviour mb && !mb.destroyed)
                {
                    if (on)
                    {
                        mb.Wake();
                    }
                    else
                    {
                        mb.Sleep();
                    }
                }
            }
            foreach (Transform child in go.tr.children.ToArray())
            {
                if (child.go.active)
                {
                    SetLive(child.go, on);
                }
            }
        }

        internal static void DestroyNow(GameObject g, bool silent)
        {
            if (!g)
            {
                return;
            }
            g.tr.parentT?.children.Remove(g.tr);
            Kill(g, silent);
        }

        static void Kill(GameObject g, bool silent)
        {
            foreach (Component c in g.components.ToArray())
            {
                TearDown(c, silent);
            }
            foreach (Transform child in g.tr.children.ToArray())
            {
                Kill(child.go, silent);
            }
            g.destroyed = true;
        }

        static void TearDown(Component c, bool silent)
        {
            (c as MonoBehaviour)?.TearDown(silent);
            c.destroyed = true;
        }
    }

    public static class Time
    {
        static double time_;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)time_;
        public static int frameCount { get; private set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = dt;
            // Not capped: Unity limits deltaTime to Time.maximumDeltaTime, a third of a second by
            // default, so Frame(1f) moves time a full second here but less in Unity.
            deltaTime = dt * timeScale;
            time_ += deltaTime;
            frameCount++;
        }

        internal static void Reset()
        {
            time_ = 0;
            deltaTime = unscaledDeltaTime = 0f;
            frameCount = 0;
            timeScale = 1f;
        }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> pending = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        // Not a Unity API: the host presses a key; GetKeyDown sees it during the next frame only.
        public static void PressKey(KeyCode key) => pending.Add(key);

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        internal static void BeginFrame()
        {
            down.UnionWith(pending);
            pending.Clear();
        }

        internal static void EndFrame() => down.Clear();

        internal static void Reset()
        {
            pending.Clear();
            down.Clear();
        }
    }

    /// <summary>
    /// Only Escape is defined here, with Unity's value 27; Unity's KeyCode has a member for every
    /// key.
    /// </summary>
    public enum KeyCode
    {
        Escape = 27,
    }
}
