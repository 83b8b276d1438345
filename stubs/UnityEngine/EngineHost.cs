/*
 * Plain stand-in for the engine's player loop, clock, screen and scene loading. EngineHost is the
 * host side that the example and the tests drive: a frame of dt seconds runs Start, FixedUpdate
 * steps of 0.02 s of scaled time, Update, Invoke calls, coroutines and LateUpdate, then the
 * destroys that are due and a scene load. Quit runs OnApplicationQuit; Reset clears everything.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal struct Pending
        {
            public MonoBehaviour owner;
            public Object target;
            public string method;
            public float due;
        }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> Behaviours = new List<MonoBehaviour>();
        internal static readonly List<Pending> Invokes = new List<Pending>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        static readonly List<Pending> destroys = new List<Pending>();
        static float fixedTime;
        static int frame;

        // Exceptions thrown by the game's scripts: logged and kept, as the engine goes on.
        public static readonly List<Exception> Errors = new List<Exception>();

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Debug.LogError(e);
        }

        public static void Frame(float dt = 1f / 60f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += dt;
            frame++;
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (!b.started && b.isActiveAndEnabled)
                {
                    b.started = true;
                    b.Call("Start");
                }
            }
            fixedTime += Time.deltaTime;
            // FixedUpdate steps here have no cap: a long dt runs as many 0.02 s steps as fit (dt
            // 0.5 at timeScale 1 gives 25), while Unity limits the catch-up by
            // Time.maximumDeltaTime.
            while (fixedTime >= Time.fixedDeltaTime)
            {
                fixedTime -= Time.fixedDeltaTime;
                Each("FixedUpdate");
            }
            Each("Update");
            foreach (Pending p in Invokes.ToArray())
            {
                if (p.due <= Time.time && Invokes.Remove(p) && p.owner.Alive) p.owner.Call(p.method);
            }
            foreach (Coroutine c in Coroutines.ToArray())
            {
                if (c.resumeFrame <= frame && c.resumeAt <= Time.time && Coroutines.Contains(c)) Step(c);
            }
            Each("LateUpdate");
            foreach (Pending p in destroys.ToArray())
            {
                if (p.due <= Time.time && destroys.Remove(p)) DestroyNow(p.target);
            }
            SceneManager.LoadPending();
        }

        public static void Run(float seconds, float dt = 1f / 60f)
        {
            for (float t = 0; t < seconds - dt / 2; t += dt) Frame(dt);
        }

        static void Each(string message)
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.started && b.isActiveAndEnabled) b.Call(message);
            }
        }

        // A step that throws is reported, as a message's exception is, and ends that coroutine only.
        internal static void Step(Coroutine c)
        {
            bool more = false;
            try
            {
                more = c.owner.Alive && c.routine.MoveNext();
            }
            catch (Exception e)
            {
                Report(e);
            }
            if (!more)
            {
                Coroutines.Remove(c);
                return;
            }
            c.resumeFrame = frame + 1;
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, such as a
            // nested IEnumerator, a Coroutine or WaitForEndOfFrame, resumes it on the next frame,
            // while Unity waits for the nested routine to finish or for the matching point in the
            // frame.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            Coroutines.RemoveAll(c => c.owner == owner);
        }

        internal static void ScheduleDestroy(Object target, float due)
        {
            destroys.Add(new Pending { target = target, due = due });
        }

        internal static void DestroyNow(Object target)
        {
            if (target.destroyed) return;
            if (target is GameObject go)
            {
                if (go.activeInHierarchy) go.Activate(true, false);
                go.transform.parentTransform?.children.Remove(go.transform);
                go.transform.parentTransform = null;
                Remove(go);
            }
            else if (target is Component c)
            {
                if (c is MonoBehaviour mb) { mb.Sleep(); Behaviours.Remove(mb); }
                c.gameObject?.components.Remove(c);
                c.destroyed = true;
            }
            else
            {
                target.destroyed = true;
            }
        }

        static void Remove(GameObject go)
        {
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            foreach (Component c in go.components)
            {
                c.destroyed = true;
                if (c is MonoBehaviour mb) { Behaviours.Remove(mb); StopCoroutines(mb); }
            }
            go.destroyed = true;
            Objects.Remove(go);
        }

        // Destroys every root object; those kept with DontDestroyOnLoad stay unless `all`.
        internal static void Clear(bool all)
        {
            foreach (GameObject go in Objects.ToArray())
            {
                if (go.Alive && go.transform.parentTransform == null && (all || !go.keepOnLoad) && !Resources.IsAsset(go)) DestroyNow(go);
            }
        }

        public static void Quit()
        {
            foreach (MonoBehaviour b in Behaviours.ToArray())
            {
                if (b.Alive) b.Call("OnApplicationQuit");
            }
        }

        public static void Reset()
        {
            Clear(true);
            Invokes.Clear();
            Coroutines.Clear();
            destroys.Clear();
            Errors.Clear();
            SceneManager.LoadPending(true);
            Time.time = Time.deltaTime = Time.unscaledDeltaTime = Time.realtimeSinceStartup = fixedTime = 0;
            Time.timeScale = 1;
            Screen.width = 1080;
            Screen.height = 1920;
            Application.isMobilePlatform = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// These are plain writable fields set by Frame and Reset. In Unity, time, deltaTime,
        /// unscaledDeltaTime and realtimeSinceStartup are read-only.
        /// </summary>
        public static float time, deltaTime, unscaledDeltaTime, realtimeSinceStartup;
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1f;
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is a fixed 1080 by 1920 that only code changes, while Unity reports the
        /// real display or window size.
        /// </summary>
        public static int width = 1080;
        public static int height = 1920;
    }

    public static class Application
    {
        public static bool isMobilePlatform;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static string pending;

        // Host side: what the engine would load from the named scene file.
        public static void Register(string sceneName, Action build) { builders[sceneName] = build; }

        public static void LoadScene(string sceneName)
        {
            if (!builders.ContainsKey(sceneName)) throw new ArgumentException("Scene '" + sceneName + "' is not registered.");
            pending = sceneName;
        }

        internal static void LoadPending(bool drop = false)
        {
            string name = pending;
            pending = null;
            if (drop || name == null) return;
            EngineHost.Clear(false);
            builders[name]();
        }
    }
}
