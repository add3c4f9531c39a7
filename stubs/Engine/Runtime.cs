// Stand-in for the Unity engine's player loop: frames, Start and Update, coroutines and their
// yield instructions, Time, Input, Debug and UnityEngine.SceneManagement.SceneManager.
// The program that plays the engine's part (example/) registers the scenes and calls Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<GameObject> kept = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<(Object obj, double time)> doomed = new List<(Object, double)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;

        public const float FrameTime = 1f / 60f;

        public static int frameCount { get; private set; }
        public static string sceneName { get; private set; }

        internal static double now => frameCount / 60.0;

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary>
        /// Takes an object out of the scene so it serves as a prefab: it is not found, started or run.
        /// </summary>
        public static GameObject Prefab(GameObject go)
        {
            roots.Remove(go);
            return go;
        }

        internal static void RequestScene(string name)
        {
            if (!scenes.ContainsKey(name)) throw new ArgumentException("Scene '" + name + "' is not registered.");
            pendingScene = name;
        }

        /// <summary>
        /// Destroys every object that is not kept and builds the named scene at once.
        /// </summary>
        public static void LoadScene(string name)
        {
            RequestScene(name);
            pendingScene = null;
            foreach (var go in roots.ToArray()) DestroyNow(go);
            roots.Clear();
            behaviours.RemoveAll(b => b.destroyed);
            sceneName = name;
            scenes[name]();
        }

        /// <summary>
        /// Destroys the kept objects too and forgets pending work, so a test starts clean.
        /// </summary>
        public static void Reset()
        {
            foreach (var go in kept.ToArray()) DestroyNow(go);
            foreach (var go in roots.ToArray()) DestroyNow(go);
            kept.Clear();
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            doomed.Clear();
            pendingScene = null;
            sceneName = null;
            Input.Clear();
            DG.Tweening.TweenRunner.Clear();
        }

        public static void Frame()
        {
            frameCount++;
            Time.time = (float)now;

            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.started || !Live(b)) continue;
                b.started = true;
                Send(b, "Start");
            }

            int count = behaviours.Count;
            for (int i = 0; i < count; i++)
            {
                var b = behaviours[i];
                if (b.started && Live(b)) Send(b, "Update");
            }

            foreach (var c in coroutines.ToArray())
            {
                if (Ready(c)) Step(c);
            }

            DG.Tweening.TweenRunner.Advance(FrameTime);

            foreach (var c in coroutines.ToArray())
            {
                if (c.wait == Wait.EndOfFrame && c.resumeFrame <= frameCount && Alive(c)) Step(c);
            }

            foreach (var d in doomed.ToArray())
            {
                if (d.time > now + 1e-6) continue;
                doomed.Remove(d);
                DestroyNow(d.obj);
            }
            behaviours.RemoveAll(b => b.destroyed);
            coroutines.RemoveAll(c => !Alive(c));
            Input.Clear();

            if (pendingScene != null) LoadScene(pendingScene);
        }

        static bool Live(MonoBehaviour b) => !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

        static bool Alive(Coroutine c) => !c.done && c.owner != null && c.owner.gameObject.activeInHierarchy;

        static bool Ready(Coroutine c)
        {
            if (!Alive(c)) return false;
            switch (c.wait)
            {
                case Wait.Frame: return c.resumeFrame <= frameCount;
                case Wait.Seconds: return c.resumeFrame <= frameCount && now >= c.resumeTime - 1e-6;
                case Wait.Routine: return c.awaited.done;
                default: return false;
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var c = new Coroutine { owner = owner };
            c.stack.Push(routine);
            coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>
        /// Runs the routine up to its next wait. A yielded IEnumerator runs nested at once; the outer
        /// routine goes on when it ends.
        /// </summary>
        static void Step(Coroutine c)
        {
            while (true)
            {
                if (c.done) return;
                if (c.stack.Count == 0)
                {
                    c.done = true;
                    return;
                }
                var top = c.stack.Peek();
                try
                {
                    if (!top.MoveNext())
                    {
                        c.stack.Pop();
                        continue;
                    }
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    c.done = true;
                    return;
                }
                c.resumeFrame = frameCount + 1;
                switch (top.Current)
                {
                    case IEnumerator nested:
                        c.stack.Push(nested);
                        continue;
                    case Coroutine other:
                        if (other.done) continue;
                        c.wait = Wait.Routine;
                        c.awaited = other;
                        return;
                    case WaitForSeconds w:
                        c.wait = Wait.Seconds;
                        c.resumeTime = now + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        c.wait = Wait.EndOfFrame;
                        c.resumeFrame = frameCount;
                        return;
                    default:
                        c.wait = Wait.Frame;
                        return;
                }
            }
        }

        /// <summary>
        /// Calls a Unity message such as Start, Update or OnMouseDown if the script has it; an exception
        /// is logged, as Unity does, and the frame goes on.
        /// </summary>
        internal static void Send(MonoBehaviour b, string message)
        {
            var type = b.GetType();
            if (!messages.TryGetValue((type, message), out var method))
            {
                for (var t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                messages[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(b, null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
        }

        static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                foreach (var child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
                foreach (var c in go.components) c.destroyed = true;
                var parent = go.transform.parent;
                if (parent is null)
                {
                    roots.Remove(go);
                    kept.Remove(go);
                }
                else parent.children.Remove(go.transform);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
            obj.destroyed = true;
        }
    }

    internal enum Wait { Frame, Seconds, EndOfFrame, Routine }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal bool done;
        internal Wait wait;
        internal int resumeFrame;
        internal double resumeTime;
        internal Coroutine awaited;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public class AsyncOperation : YieldInstruction
    {
        public bool isDone;
    }

    public static class Time
    {
        public static float deltaTime => Engine.FrameTime;
        public static float time { get; internal set; }
    }

    public enum KeyCode
    {
        None,
        Space,
        Escape
    }

    /// <summary>
    /// Set by the example for one frame; cleared at the end of it.
    /// </summary>
    public static class Input
    {
        static bool mouseUp;
        static KeyCode keyDown;

        public static Vector3 mousePosition { get; private set; }

        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;

        public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == keyDown;

        public static void ReleaseMouse(Vector3 position)
        {
            mousePosition = position;
            mouseUp = true;
        }

        public static void PressKey(KeyCode key) => keyDown = key;

        internal static void Clear()
        {
            mouseUp = false;
            keyDown = KeyCode.None;
        }
    }

    /// <summary>
    /// Logs go to standard error, so they stay apart from what the example prints of the screen.
    /// </summary>
    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine("[log] " + message);

        public static void LogException(Exception e) => Console.Error.WriteLine("[error] " + e);
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// The scene is built at the end of the frame; an unregistered name is an error that names it.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            Engine.RequestScene(sceneName);
            return new AsyncOperation();
        }
    }
}
