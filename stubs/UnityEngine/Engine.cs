// The host part of the engine stand-in (not Unity's API): it steps frames as the Unity player loop
// would, runs seconds of frames, gives input, and resets everything between runs. Beside it stand
// the small static services the game's scripts call: Time, Input, Screen, Application, Debug,
// PlayerPrefs, Resources and SceneManager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroys = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Action<float, float>> tickers = new List<Action<float, float>>();
        internal static readonly List<Action> resets = new List<Action>();
        internal static double time, unscaledTime;
        internal static int frame;
        internal static object pendingScene;

        /// <summary>Every line that Debug.Log printed, Application.OpenURL and Quit among them.</summary>
        public static readonly List<string> log = new List<string>();

        /// <summary>Clears every object, the time, the saved prefs, the log and the input.</summary>
        public static void Reset()
        {
            objects.Clear();
            pendingDestroys.Clear();
            invokes.Clear();
            log.Clear();
            Physics2D.contacts.Clear();
            time = unscaledTime = 0;
            frame = 0;
            Time.timeScale = 1f;
            Time.deltaTime = Time.unscaledDeltaTime = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
            pendingScene = null;
            SceneManager.active = new Scene("", 0);
            foreach (Action reset in resets) reset();
        }

        /// <summary>One frame of dt seconds, in Unity's order.</summary>
        public static void Step(float dt = 0.02f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            time += Time.deltaTime;
            unscaledTime += dt;
            frame++;

            foreach (MonoBehaviour mb in Live().ToList())
            {
                if (!mb.started && Runs(mb)) { mb.started = true; mb.CallMessage("Start"); }
            }
            // FixedUpdate runs once per frame with that frame's deltaTime, unlike Unity, which
            // runs it zero or more times per frame on the fixed step of Time.fixedDeltaTime.
            foreach (MonoBehaviour mb in Live().ToList()) if (Runs(mb)) mb.CallMessage("FixedUpdate");
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in Live().ToList()) if (Runs(mb) && mb.started) mb.CallMessage("Update");
            foreach (Action<float, float> ticker in tickers.ToList()) ticker(Time.deltaTime, dt);

            foreach (Invocation inv in invokes.Where(i => i.at <= time + 1e-6).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Contains(inv)) continue;
                if (inv.repeat > 0) inv.at += inv.repeat; else invokes.Remove(inv);
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                inv.owner.CallMessage(inv.method);
            }

            foreach (MonoBehaviour mb in Live().ToList())
            {
                foreach (Coroutine co in mb.coroutines.ToList())
                {
                    if (co.done || co.resumeFrame > frame || co.resumeAt > time + 1e-6) continue;
                    if (co.waitingFor != null && !co.waitingFor.done) continue;
                    Advance(co);
                }
            }
            foreach (MonoBehaviour mb in Live().ToList()) if (Runs(mb) && mb.started) mb.CallMessage("LateUpdate");

            DestroyPending();
            if (pendingScene != null) LoadPendingScene();
            Input.EndFrame();
        }

        /// <summary>Frames of dt seconds until the given seconds have passed.</summary>
        public static void Run(float seconds, float dt = 0.02f)
        {
            int frames = (int)Math.Round(seconds / dt);
            for (int i = 0; i < frames; i++) Step(dt);
        }

        static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

        static IEnumerable<MonoBehaviour> Live()
        {
            return objects.SelectMany(go => go.components).OfType<MonoBehaviour>().Where(mb => !mb.destroyed);
        }

        /// <summary>Runs a coroutine to its next yield and notes when it may go on.</summary>
        internal static void Advance(Coroutine co)
        {
            bool more;
            try
            {
                more = co.routine != null && co.routine.MoveNext();
            }
            catch
            {
                co.owner.StopCoroutine(co);
                // An exception from a coroutine stops it and then leaves Step, so the rest of the
                // frame does not run, unlike Unity, which logs the exception and goes on with the
                // frame.
                throw;
            }
            if (!more || co.done) { co.owner.StopCoroutine(co); return; }
            object yielded = co.routine.Current;
            co.waitingFor = yielded as Coroutine;
            co.resumeAt = yielded is WaitForSeconds w ? time + w.seconds : double.NegativeInfinity;
            co.resumeFrame = frame + 1;
        }

        static void DestroyPending()
        {
            foreach (Object obj in pendingDestroys.ToList())
            {
                if (obj is GameObject go) DestroyTree(go, true);
                else if (obj is Component c && !c.destroyed) DestroyComponent(c);
            }
            pendingDestroys.Clear();
        }

        static void DestroyTree(GameObject go, bool detach)
        {
            if (go.destroyed) return;
            foreach (Transform child in go.transform.children.ToList()) DestroyTree(child.gameObject, false);
            foreach (Component c in go.components.ToList()) DestroyComponent(c);
            go.destroyed = true;
            if (detach) go.transform.SetParentRaw(null);
            objects.Remove(go);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                mb.StopAllCoroutines();
                invokes.RemoveAll(i => i.owner == (object)mb);
                if (mb.enabled && mb.gameObject.activeInHierarchy) mb.CallMessage("OnDisable");
                if (mb.awoken) mb.CallMessage("OnDestroy");
            }
            c.destroyed = true;
            if (!(c is Transform)) c.gameObject.components.Remove(c);
        }

        static void LoadPendingScene()
        {
            object scene = pendingScene;
            pendingScene = null;
            foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.dontDestroyOnLoad).ToList()) DestroyTree(go, true);
            // A scene loaded by name gets build index -1, and one loaded by index gets an empty
            // name, where Unity fills in both from the build settings.
            SceneManager.active = scene is int index ? new Scene("", index) : new Scene((string)scene, -1);
            Debug.Log("Scene loaded: " + (scene is int ? "build index " + scene : scene));
        }
    }

    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime { get; internal set; }

        public static float unscaledDeltaTime { get; internal set; }

        public static float time { get { return (float)Engine.time; } }

        public static float realtimeSinceStartup { get { return (float)Engine.unscaledTime; } }
    }

    public enum KeyCode { None, A, D, S, X, Z, Escape, LeftArrow, RightArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        static readonly HashSet<int> buttonsDown = new HashSet<int>(), buttonsUp = new HashSet<int>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition;

        public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }

        public static bool GetMouseButtonDown(int button) { return buttonsDown.Contains(button); }

        public static bool GetMouseButtonUp(int button) { return buttonsUp.Contains(button); }

        public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }

        // Host part: what a player does with keys, the mouse and a joystick.
        public static void PressKey(KeyCode key) { keysDown.Add(key); }

        public static void SetMouse(float x, float y) { mousePosition = new Vector3(x, y, 0); }

        public static void PressMouse(int button = 0) { buttonsDown.Add(button); }

        public static void ReleaseMouse(int button = 0) { buttonsUp.Add(button); }

        public static void SetAxis(string axisName, float value) { axes[axisName] = value; }

        internal static void EndFrame()
        {
            keysDown.Clear();
            buttonsDown.Clear();
            buttonsUp.Clear();
        }

        internal static void Reset()
        {
            EndFrame();
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen size is fixed at 1280 by 720 in this stub, unlike Unity, which reports the
        /// actual window or display size.
        /// </summary>
        public static int width { get { return 1280; } }

        public static int height { get { return 720; } }
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public static class Application
    {
        /// <summary>
        /// The platform is always LinuxPlayer in this stub, whatever the host runs on.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }

        /// <summary>
        /// This stub only logs the URL, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { Debug.Log("Application.OpenURL: " + url); }

        /// <summary>
        /// This stub only logs the call and the run goes on, unlike Unity, which quits the player.
        /// </summary>
        public static void Quit() { Debug.Log("Application.Quit"); }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            string line = message == null ? "Null" : message.ToString();
            Engine.log.Add(line);
            Console.WriteLine(line);
        }
    }

    /// <summary>
    /// The prefs are kept only in memory and are cleared by Engine.Reset, unlike Unity, which
    /// writes them to disk so that they last between runs.
    /// </summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        static readonly Dictionary<string, string> strings = new Dictionary<string, string>();

        public static void SetInt(string key, int value) { ints[key] = value; }

        public static int GetInt(string key) { return ints.TryGetValue(key, out int v) ? v : 0; }

        public static void SetString(string key, string value) { strings[key] = value; }

        public static string GetString(string key) { return strings.TryGetValue(key, out string v) ? v : ""; }

        public static void DeleteAll() { ints.Clear(); strings.Clear(); }
    }

    public static class Resources
    {
        /// <summary>A Sprite named after the file where Resources/path.png is shipped, else null.</summary>
        public static Object Load(string path, Type systemTypeInstance)
        {
            // Only Sprite loads can succeed here, and only when the png exists; every other type
            // gives null, unlike Unity, which loads any asset type stored under Resources.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (systemTypeInstance != typeof(Sprite) || !File.Exists(file)) return null;
            return new Sprite { name = Path.GetFileName(path) };
        }

        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public Scene(string name, int buildIndex) { this.name = name; this.buildIndex = buildIndex; }

        public string name { get; }

        public int buildIndex { get; }
    }

    public class AsyncOperation : YieldInstruction { }

    public static class SceneManager
    {
        internal static Scene active = new Scene("", 0);

        public static Scene GetActiveScene() { return active; }

        /// <summary>Unloads the scene's objects and makes the scene active at the end of this frame.</summary>
        public static void LoadScene(string sceneName) { Engine.pendingScene = sceneName; }

        public static void LoadScene(int sceneBuildIndex) { Engine.pendingScene = sceneBuildIndex; }

        /// <summary>
        /// The operation returned here has no isDone or progress. The load still happens at the end
        /// of this frame, so a coroutine that yields this operation resumes on the next frame.
        /// </summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            LoadScene(sceneName);
            return new AsyncOperation();
        }
    }
}

namespace UnityEngine.EventSystems { }

namespace UnityEngine.Advertisements { }

namespace UnityEngine.Purchasing { }
