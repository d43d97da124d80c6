// Stand-in for Unity's player loop: the scene's objects, the MonoBehaviour lifecycle (Awake,
// OnEnable, Start, Update, LateUpdate, FixedUpdate, OnDisable, OnDestroy, OnApplicationQuit),
// coroutines, Time, Application and Debug. Own code, written from the project's callers; the
// player (player/) and the tests drive it a frame at a time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Drives a simulated frame loop: GameObjects register themselves in objects_, Refresh turns
    /// each behaviour's active and enabled state into Awake, OnEnable and OnDisable calls, and
    /// Frame advances Time before calling Start, FixedUpdate, Update, the coroutines, LateUpdate
    /// and then the end-of-frame coroutines. The sets awoken_, enabled_ and started_ record which
    /// calls each behaviour has had, so none repeats. A scene is built with Loading set, finished
    /// with AwakenScene, then stepped by repeated Frame calls; Reset clears everything.
    /// </summary>
    public static class PlayerLoop
    {
        private static readonly List<GameObject> objects_ = new List<GameObject>();
        private static readonly List<Coroutine> coroutines_ = new List<Coroutine>();
        private static readonly HashSet<Behaviour> awoken_ = new HashSet<Behaviour>();
        private static readonly HashSet<Behaviour> enabled_ = new HashSet<Behaviour>();
        private static readonly HashSet<Behaviour> started_ = new HashSet<Behaviour>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods_ = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>While a scene is built, Awake and OnEnable wait for the scene to be complete.</summary>
        public static bool Loading { get; set; }

        /// <summary>Set by Application.Quit: the player ends its loop.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>Every live GameObject of the running scene, in creation order (prefabs excluded).</summary>
        public static IEnumerable<GameObject> SceneObjects
        {
            get { return objects_.Where(o => !o.IsAsset).ToList(); }
        }

        internal static IEnumerable<GameObject> AllObjects
        {
            get { return objects_; }
        }

        internal static void Register(GameObject gameObject)
        {
            objects_.Add(gameObject);
        }

        internal static void Unregister(GameObject gameObject)
        {
            objects_.Remove(gameObject);
        }

        /// <summary>Destroys every object and resets the clock: a new, empty world.</summary>
        public static void Reset()
        {
            foreach (var gameObject in objects_.ToList())
            {
                if (gameObject.transform.parent == null)
                {
                    Object.Destroy(gameObject);
                }
            }
            objects_.Clear();
            StopCoroutines(c => true);
            awoken_.Clear();
            enabled_.Clear();
            started_.Clear();
            Loading = false;
            QuitRequested = false;
            Time.Reset();
        }

        /// <summary>Marks a GameObject and its children as a prefab: no lifecycle, not found by Find.</summary>
        public static GameObject MakeAsset(GameObject gameObject)
        {
            gameObject.asset_ = true;
            return gameObject;
        }

        /// <summary>Ends a scene load: Awake and OnEnable for every object, in creation order.</summary>
        public static void AwakenScene()
        {
            Loading = false;
            foreach (var gameObject in SceneObjects)
            {
                if (gameObject.transform.parent == null)
                {
                    Awaken(gameObject);
                }
            }
        }

        internal static void Awaken(GameObject gameObject)
        {
            Refresh(gameObject);
        }

        /// <summary>
        /// Brings each behaviour under the object in line with its state: Awake the first time its
        /// object is active, OnEnable and OnDisable as it becomes active and enabled or stops.
        /// </summary>
        internal static void Refresh(GameObject gameObject)
        {
            if (Loading || gameObject.destroyed_ || gameObject.IsAsset)
            {
                return;
            }
            var active = gameObject.activeInHierarchy;
            foreach (var behaviour in gameObject.components_.OfType<Behaviour>().ToList())
            {
                if (active && awoken_.Add(behaviour))
                {
                    Call(behaviour, "Awake");
                }
                if (active && behaviour.enabled && !behaviour.destroyed_)
                {
                    if (enabled_.Add(behaviour))
                    {
                        Call(behaviour, "OnEnable");
                    }
                }
                else
                {
                    Deactivate(behaviour, false);
                }
            }
            foreach (Transform child in gameObject.transform)
            {
                Refresh(child.gameObject);
            }
        }

        internal static void Deactivate(Behaviour behaviour, bool destroying)
        {
            if (enabled_.Remove(behaviour))
            {
                Call(behaviour, "OnDisable");
            }
            if (destroying || !behaviour.gameObject.activeInHierarchy)
            {
                coroutines_.RemoveAll(c => c.Owner == behaviour);
            }
            if (destroying && awoken_.Remove(behaviour))
            {
                started_.Remove(behaviour);
                Call(behaviour, "OnDestroy");
            }
        }

        /// <summary>One frame of deltaTime seconds: Start, FixedUpdate, Update, coroutines, LateUpdate.</summary>
        public static void Frame(float deltaTime)
        {
            Time.Advance(deltaTime);
            var running = enabled_.Where(b => !b.destroyed_).OrderBy(b => b.GetInstanceID()).ToList();
            foreach (var behaviour in running)
            {
                if (enabled_.Contains(behaviour) && started_.Add(behaviour))
                {
                    Call(behaviour, "Start");
                }
            }
            // FixedUpdate runs exactly once per Frame here, with the frame's own deltaTime. Unity
            // instead runs it on a fixed timestep, so a frame may see none, one or several
            // FixedUpdate calls.
            CallAll(running, "FixedUpdate");
            CallAll(running, "Update");
            foreach (var coroutine in coroutines_.ToList())
            {
                if (coroutine.Ready(false))
                {
                    coroutine.Step();
                }
            }
            CallAll(running, "LateUpdate");
            foreach (var coroutine in coroutines_.ToList())
            {
                if (coroutine.Ready(true))
                {
                    coroutine.Step();
                }
            }
            coroutines_.RemoveAll(c => c.Done);
            Input.EndFrame();
        }

        /// <summary>Calls OnApplicationQuit on every running behaviour.</summary>
        public static void Quit()
        {
            CallAll(enabled_.OrderBy(b => b.GetInstanceID()).ToList(), "OnApplicationQuit");
        }

        private static void CallAll(List<Behaviour> behaviours, string method)
        {
            foreach (var behaviour in behaviours)
            {
                if (enabled_.Contains(behaviour) && started_.Contains(behaviour))
                {
                    Call(behaviour, method);
                }
            }
        }

        /// <summary>Calls a lifecycle method if the type has one; an exception is printed, as Unity logs it.</summary>
        public static void Call(object target, string method, params object[] arguments)
        {
            var key = Tuple.Create(target.GetType(), method);
            if (!methods_.TryGetValue(key, out var info))
            {
                for (var type = target.GetType(); info == null && type != null; type = type.BaseType)
                {
                    info = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == arguments.Length);
                }
                methods_[key] = info;
            }
            if (info == null)
            {
                return;
            }
            try
            {
                var result = info.Invoke(target, arguments);
                if (result is IEnumerator routine && target is MonoBehaviour behaviour)
                {
                    behaviour.StartCoroutine(routine);
                }
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogException(exception.InnerException);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null)
            {
                throw new NullReferenceException("routine is null");
            }
            var coroutine = new Coroutine(owner, routine);
            coroutines_.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        internal static void StopCoroutines(Predicate<Coroutine> match)
        {
            foreach (var coroutine in coroutines_.Where(c => match(c)).ToList())
            {
                coroutine.Done = true;
            }
            coroutines_.RemoveAll(match);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds_;

        public WaitForSeconds(float seconds)
        {
            seconds_ = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly Stack<IEnumerator> stack_ = new Stack<IEnumerator>();
        private int frame_;
        private float resumeTime_;
        private bool endOfFrame_;
        private Coroutine waitFor_;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Owner = owner;
            Routine = routine;
            stack_.Push(routine);
        }

        internal MonoBehaviour Owner { get; }

        internal IEnumerator Routine { get; }

        internal bool Done { get; set; }

        internal bool Ready(bool endOfFrame)
        {
            if (Done || endOfFrame != endOfFrame_ || (waitFor_ != null && !waitFor_.Done))
            {
                return false;
            }
            return endOfFrame || (Time.frameCount > frame_ && Time.time >= resumeTime_);
        }

        internal void Step()
        {
            frame_ = Time.frameCount;
            resumeTime_ = 0f;
            endOfFrame_ = false;
            waitFor_ = null;
            while (!Done && stack_.Count > 0)
            {
                var top = stack_.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                    Done = true;
                    return;
                }
                if (!moved)
                {
                    stack_.Pop();
                    continue;
                }
                switch (top.Current)
                {
                    case IEnumerator nested:
                        stack_.Push(nested);
                        continue;
                    case WaitForSeconds wait:
                        resumeTime_ = Time.time + wait.seconds_;
                        return;
                    case WaitForEndOfFrame _:
                        endOfFrame_ = true;
                        return;
                    case Coroutine other:
                        waitFor_ = other;
                        return;
                    default:
                        return;
                }
            }
            Done = true;
        }
    }

    public static class Time
    {
        private static readonly Stopwatch stopwatch_ = Stopwatch.StartNew();

        public static float time { get; private set; }

        public static float deltaTime { get; private set; }

        public static float smoothDeltaTime { get; private set; }

        public static int frameCount { get; private set; }

        /// <summary>
        /// Counts from the first use of this Time class, not from the start of the program as in
        /// Unity.
        /// </summary>
        public static float realtimeSinceStartup
        {
            get { return (float)stopwatch_.Elapsed.TotalSeconds; }
        }

        internal static void Advance(float delta)
        {
            deltaTime = delta;
            smoothDeltaTime = frameCount == 0 ? delta : smoothDeltaTime * 0.8f + delta * 0.2f;
            time += delta;
            ++frameCount;
        }

        internal static void Reset()
        {
            time = 0f;
            deltaTime = 0f;
            smoothDeltaTime = 0f;
            frameCount = 0;
        }
    }

    public static class Application
    {
        private static string persistentDataPath_;

        /// <summary>A real, writable folder; the player and tests may point it elsewhere.</summary>
        public static string persistentDataPath
        {
            get
            {
                if (persistentDataPath_ == null)
                {
                    persistentDataPath_ = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TorlaNor");
                }
                Directory.CreateDirectory(persistentDataPath_);
                return persistentDataPath_;
            }
            set { persistentDataPath_ = value; }
        }

        /// <summary>
        /// Settable with a fixed default here; in Unity it is read-only and comes from the player
        /// settings.
        /// </summary>
        public static string version { get; set; } = "1.0";

        public static string OpenedUrl { get; private set; }

        public static void OpenURL(string url)
        {
            // Only records the URL for tests to read; Unity opens it in the system's browser.
            OpenedUrl = url;
        }

        public static void Quit()
        {
            // Only raises the flag that ends the player's loop; in Unity this quits the running
            // player.
            PlayerLoop.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void LogError(object message)
        {
            // Goes to standard error with an "Error: " prefix, where Unity writes to its console
            // and log.
            Console.Error.WriteLine("Error: " + message);
        }

        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception);
        }
    }
}
