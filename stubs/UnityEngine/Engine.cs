/*
 * Stand-in for the Unity engine (not the engine itself): the scene, the player loop that the start
 * program drives one frame at a time, Instantiate's cloning, MonoBehaviour's coroutines and
 * Invoke, and the small static services (Time, Application, Screen, Input, Debug, PlayerPrefs).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>The scene and the player loop: each Frame call advances one frame of 1/60 s.</summary>
    public static class Engine
    {
        public const float FrameTime = 1f / 60;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyed = new List<Object>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static double unscaledTime;
        internal static int frameCount;
        internal static bool quit;
        static double scaledTime, fixedTime;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Empties the scene and puts time, input, screen and the services back as at launch.</summary>
        public static void Reset()
        {
            objects.Clear();
            destroyed.Clear();
            coroutines.Clear();
            invokes.Clear();
            GUI.drawn.Clear();
            unscaledTime = scaledTime = fixedTime = 0;
            frameCount = 0;
            quit = false;
            Time.time = Time.deltaTime = 0;
            Time.timeScale = 1;
            Screen.width = 1024;
            Screen.height = 768;
            Input.mousePosition = Vector3.zero;
            Input.touches = new Touch[0];
            Application.platform = RuntimePlatform.LinuxPlayer;
            AudioListener.volume = 1;
            AppLovin.Reset();
            Swarm.Reset();
        }

        /// <summary>One frame: Start, FixedUpdate and physics per 0.02 s of scaled time, Update, coroutines, Invoke, OnGUI, then the destroys.</summary>
        public static bool Frame()
        {
            if (quit) return false;
            frameCount++;
            unscaledTime += FrameTime;
            Time.deltaTime = FrameTime * Time.timeScale;
            scaledTime += Time.deltaTime;
            Time.time = (float)scaledTime;
            // Start is sent to every unstarted behaviour whether it is enabled or not, unlike
            // Unity, which calls Start on a disabled script only once it is enabled.
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Send(b, "Start");
            }
            while (fixedTime + Time.fixedDeltaTime <= scaledTime + 1e-6)
            {
                fixedTime += Time.fixedDeltaTime;
                Call("FixedUpdate");
                Physics.Step(Time.fixedDeltaTime);
            }
            Call("Update");
            foreach (Coroutine c in coroutines.ToArray())
                if (!c.done && c.frame != frameCount && Time.time >= c.resumeAt) c.Step();
            coroutines.RemoveAll(c => c.done);
            foreach (var i in invokes.Where(i => Time.time >= i.at).ToArray())
            {
                invokes.Remove(i);
                Method(i.owner.GetType(), i.method).Invoke(i.owner, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            GUI.drawn.Clear();
            // OnGUI runs once per frame here, while Unity calls it once for each GUI event,
            // several times a frame.
            Call("OnGUI");
            foreach (Object o in destroyed.ToArray()) Remove(o);
            destroyed.Clear();
            return !quit;
        }

        static List<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours())
                if (b.started && b.enabled) Send(b, message);
        }

        internal static void Send(Component target, string message) =>
            Method(target.GetType(), message)?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);

        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return methods[(type, name)] = found;
        }

        internal static void Add(GameObject o)
        {
            o.inScene = true;
            objects.Add(o);
        }

        static void Remove(Object o)
        {
            if (o is Component c)
            {
                // A destroyed component only leaves its object's list, and its coroutines and
                // pending Invokes stay in the engine's lists, unlike Unity, which stops the
                // coroutines of a destroyed MonoBehaviour.
                c.gameObject.components.Remove(c);
                return;
            }
            var gameObject = (GameObject)o;
            foreach (Transform child in gameObject.transform.children.ToArray()) Remove(child.gameObject);
            gameObject.transform.SetParent(null);
            objects.Remove(gameObject);
            coroutines.RemoveAll(r => r.owner.gameObject == gameObject);
            invokes.RemoveAll(i => i.owner.gameObject == gameObject);
        }

        /// <summary>
        /// Copies an object with its children and components, public fields included; a reference to
        /// something inside the original points at its copy, one outside stays.
        /// </summary>
        internal static GameObject Clone(Object original, Vector3? position, Quaternion rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree((GameObject)original, null, copies);
            copy.name = original.name + "(Clone)";
            foreach (var pair in copies)
                if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, copies);
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation;
            }
            var tree = copies.Values.OfType<GameObject>().ToList();
            tree.ForEach(Add);
            foreach (GameObject o in tree)
                foreach (Component c in o.components.ToArray()) Send(c, "Awake");
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> copies)
        {
            var copy = new GameObject(original.name, false) { tag = original.tag, layer = original.layer };
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            copy.transform.SetParent(parent);
            copy.transform.localPosition = original.transform.localPosition;
            copy.transform.localRotation = original.transform.localRotation;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
                copies[c] = copy.AddComponent(c.GetType());
            foreach (Transform child in original.transform.children) CopyTree(child.gameObject, copy.transform, copies);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> copies)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo field in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(from);
                    if (value is Object o && copies.TryGetValue(o, out Object inside)) value = inside;
                    else if (value is Material material) value = new Material(material);
                    // Values are assigned as they are, so a list or array field ends up shared by
                    // original and copy. Private fields are not copied at all, whereas Unity's
                    // Instantiate copies serialized private fields and gives the copy its own
                    // lists.
                    field.SetValue(to, value);
                }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        /// <summary>Runs the routine up to its first yield at once, then once a frame as its yields allow.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            Engine.coroutines.Add(coroutine);
            coroutine.Step();
            return coroutine;
        }

        public Coroutine StartCoroutine(string methodName) =>
            StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName).Invoke(this, null));

        public void StopAllCoroutines()
        {
            foreach (Coroutine c in Engine.coroutines.Where(c => c.owner == this)) c.done = true;
        }

        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public bool IsInvoking(string methodName) => Engine.invokes.Exists(i => i.owner == this && i.method == methodName);
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal bool done;
        internal int frame;
        internal float resumeAt;

        internal void Step()
        {
            frame = Engine.frameCount;
            if (done || !routine.MoveNext())
            {
                done = true;
                return;
            }
            // Only WaitForSeconds delays a coroutine here. Any other yielded value, a Coroutine
            // included, resumes on the next frame, where Unity waits for a yielded coroutine to
            // finish.
            resumeAt = routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }
    }

    /// <summary>Waits in scaled time, so it waits for as long as the time scale is 0.</summary>
    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class HideInInspectorAttribute : Attribute { }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum ScreenOrientation { Portrait, LandscapeLeft }

    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Application
    {
        public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
        public static string persistentDataPath =
            Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), "unity-player");

        /// <summary>Ends the player loop: Engine.Frame runs no more frames.</summary>
        public static void Quit() { Engine.quit = true; }
    }

    public static class Screen
    {
        /// <summary>
        /// These are fixed, settable fields that Reset sets to 1024x768, where Unity's Screen
        /// reports the real display's size.
        /// </summary>
        public static int width = 1024;
        public static int height = 768;
        public static ScreenOrientation orientation;
        public static int sleepTimeout;
    }

    public struct Touch
    {
        public Vector2 position;
    }

    /// <summary>The pointer in screen pixels from the bottom left, and the touches held; the host sets both.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        public static Touch[] touches = new Touch[0];

        public static int touchCount => touches.Length;

        public static Touch GetTouch(int index) => touches[index];
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in PlayerPrefs.json in Application.persistentDataPath, written at every set.</summary>
    public static class PlayerPrefs
    {
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, double> Read() => File.Exists(FilePath)
            ? JsonSerializer.Deserialize<Dictionary<string, double>>(File.ReadAllText(FilePath))
            : new Dictionary<string, double>();

        static void Write(string key, double value)
        {
            Dictionary<string, double> prefs = Read();
            prefs[key] = value;
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(FilePath, JsonSerializer.Serialize(prefs));
        }

        public static int GetInt(string key) => Read().TryGetValue(key, out double value) ? (int)value : 0;
        public static float GetFloat(string key) => Read().TryGetValue(key, out double value) ? (float)value : 0;
        public static void SetInt(string key, int value) => Write(key, value);
        public static void SetFloat(string key, float value) => Write(key, value);
    }
}
