// Stand-in for Unity's MonoBehaviour (not the real engine): messages by name (Awake, OnEnable, Start, Update, ...), Invoke timers and coroutines, driven by EngineLoop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool awake, enabledSent, started;

        // Becoming part of an active scene object: Awake once, then OnEnable when enabled.
        internal void Wake()
        {
            if (!awake)
            {
                awake = true;
                Messages.Send(this, "Awake");
            }
            if (enabled && !enabledSent && !destroyed && go.live)
            {
                enabledSent = true;
                Messages.Send(this, "OnEnable");
            }
        }

        // The object left the active scene: OnDisable, and its coroutines stop (Invoke timers go on).
        internal void Sleep()
        {
            if (enabledSent)
            {
                enabledSent = false;
                Messages.Send(this, "OnDisable");
            }
            StopAllCoroutines();
        }

        internal void EnabledChanged()
        {
            if (awake && go.live && enabled != enabledSent)
            {
                enabledSent = enabled;
                Messages.Send(this, enabled ? "OnEnable" : "OnDisable");
            }
        }

        internal void TearDown(bool silent)
        {
            if (!silent)
            {
                if (enabledSent)
                {
                    Messages.Send(this, "OnDisable");
                }
                if (awake)
                {
                    Messages.Send(this, "OnDestroy");
                }
            }
            enabledSent = false;
            StopAllCoroutines();
            CancelInvoke();
        }

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            EngineLoop.timers.Add(new EngineLoop.Timer { owner = this, method = methodName, due = Time.time + time, rate = repeatRate });

        public void CancelInvoke() => Timers(null).ForEach(t => t.cancelled = true);
        public void CancelInvoke(string methodName) => Timers(methodName).ForEach(t => t.cancelled = true);
        public bool IsInvoking(string methodName) => Timers(methodName).Count > 0;

        List<EngineLoop.Timer> Timers(string method) =>
            EngineLoop.timers.Where(t => t.owner == this && !t.cancelled && (method == null || t.method == method)).ToList();

        public Coroutine StartCoroutine(IEnumerator routine) => Begin(routine, null);

        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            MethodInfo m = Messages.Find(GetType(), methodName, value == null ? 0 : 1);
            if (m == null)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return Begin((IEnumerator)m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, Messages.Args(m, new[] { value }), null), methodName);
        }

        internal Coroutine Begin(IEnumerator routine, string methodName)
        {
            if (!go.live)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = this, routine = routine, method = methodName };
            EngineLoop.routines.Add(c);
            c.Step();
            return c;
        }

        public void StopCoroutine(string methodName) => Routines().Where(c => c.method == methodName).ToList().ForEach(c => c.done = true);

        public void StopAllCoroutines() => Routines().ToList().ForEach(c => c.done = true);

        IEnumerable<Coroutine> Routines() => EngineLoop.routines.Where(c => c.owner == this && !c.done);
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal string method;
        internal bool done;
        object wait;
        float resumeAt;
        int lastFrame = -1;

        // Whether the awaited thing is over: null or a number waits one frame, WaitForSeconds
        // scaled time, WaitForEndOfFrame the end-of-frame pass.
        internal bool Ready(bool endOfFrame)
        {
            if (done)
            {
                return false;
            }
            if (wait is WaitForEndOfFrame)
            {
                return endOfFrame;
            }
            if (endOfFrame || lastFrame == Time.frameCount)
            {
                return false;
            }
            // Any other yielded value resumes on the next frame, a Coroutine or IEnumerator
            // included, so yield return StartCoroutine(...) does not wait for the inner routine to
            // end, unlike Unity, which resumes the caller only after it has finished.
            return wait switch
            {
                WaitForSeconds _ => Time.time >= resumeAt,
                _ => true,
            };
        }

        internal void Step()
        {
            lastFrame = Time.frameCount;
            try
            {
                done = !routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
            }
            wait = done ? null : routine.Current;
            if (wait is WaitForSeconds w)
            {
                resumeAt = Time.time + w.seconds;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    // Finds and calls Unity messages by name: private ones too, the most derived declaration wins.
    static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();
        static readonly object[] none = new object[0];

        internal static MethodInfo Find(Type type, string name, int argCount)
        {
            if (!cache.TryGetValue((type, name, argCount), out MethodInfo found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    MethodInfo[] all = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                    found = all.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? all.FirstOrDefault();
                }
                cache[(type, name, argCount)] = found;
            }
            return found;
        }

        internal static object[] Args(MethodInfo m, object[] given)
        {
            ParameterInfo[] ps = m.GetParameters();
            if (ps.Length == 0)
            {
                return null;
            }
            var args = new object[ps.Length];
            for (int i = 0; i < ps.Length; i++)
            {
                args[i] = i < given.Length ? given[i] : ps[i].HasDefaultValue ? ps[i].DefaultValue : null;
            }
            return args;
        }

        // Calls the message if the component has it; an exception is logged, as Unity does.
        // A message written as a coroutine (IEnumerator Start) is started as one.
        internal static bool Send(Component target, string name, object[] args = null)
        {
            args ??= none;
            MethodInfo m = Find(target.GetType(), name, args.Length);
            if (m == null)
            {
                return false;
            }
            try
            {
                // Any message written as an IEnumerator is started as a coroutine here, Awake and
                // OnEnable included, whereas Unity lets Start be a coroutine but not Awake or
                // OnEnable.
                if (m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, Args(m, args), null) is IEnumerator e && target is MonoBehaviour mb)
                {
                    mb.StartCoroutine(e);
                }
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            return true;
        }
    }
}
