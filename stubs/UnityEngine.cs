// Stand-in for the Unity engine, which is not rebuilt: only the members the game's scripts call,
// plus the host loop (Host) that runs the frames. What a device would show or play is written as
// one line to the console.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Sprite { public string name; }
    public class AudioClip { public string name; }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 one => new Vector3(1, 1, 1);
        public override string ToString() => "(" + x + ", " + y + ", " + z + ")";
    }

    public struct Quaternion { public static Quaternion identity => new Quaternion(); }

    public struct Color { public float r, g, b, a; }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        /// <summary>
        /// The float overload never returns max here, while Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)rng.NextDouble() * (max - min);
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum RuntimePlatform { Android, IPhonePlayer, LinuxPlayer }

    public static class Application
    {
        /// <summary>
        /// Settable here, with Android by default; in Unity, platform and persistentDataPath are
        /// read-only and come from the running device.
        /// </summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static string persistentDataPath = "save";
        public static void OpenURL(string url) => Console.WriteLine("[url] " + url);
    }

    public static class Time
    {
        public static float time, deltaTime;
    }

    /// <summary>Keeps its keys in a plain file, PlayerPrefs.txt, under Application.persistentDataPath.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, string> keys;
        static string loadedFrom;
        static string FilePath => Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt");

        static Dictionary<string, string> Keys
        {
            get
            {
                if (loadedFrom != FilePath)
                {
                    loadedFrom = FilePath;
                    keys = new Dictionary<string, string>();
                    if (File.Exists(FilePath))
                        foreach (string line in File.ReadAllLines(FilePath))
                            keys[line.Substring(0, line.IndexOf('='))] = line.Substring(line.IndexOf('=') + 1);
                }
                return keys;
            }
        }

        /// <summary>
        /// A stored value that is not an int throws here (text such as 0.4 from SetFloat fails
        /// int.Parse), where Unity's GetInt gives the default for a key of another type.
        /// </summary>
        public static int GetInt(string key, int defaultValue) =>
            Keys.TryGetValue(key, out string v) ? int.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static float GetFloat(string key, float defaultValue) =>
            Keys.TryGetValue(key, out string v) ? float.Parse(v, CultureInfo.InvariantCulture) : defaultValue;
        public static void SetInt(string key, int value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);
        public static void SetFloat(string key, float value) => Keys[key] = value.ToString(CultureInfo.InvariantCulture);

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, Keys.Select(k => k.Key + "=" + k.Value));
        }
    }

    public class GameObject
    {
        public string name;
        public bool activeSelf = true;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Host.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name) => Host.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        internal Component Clone() => (Component)MemberwiseClone();
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public Transform parent { get; private set; }
        readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform newParent)
        {
            parent?.children.Remove(this);
            parent = newParent;
            newParent?.children.Add(this);
        }
    }

    public class Animation : Component
    {
        /// <summary>Every clip of the game slides its panel into place, so the stand-in puts it there.</summary>
        public void Play(string clip)
        {
            Console.WriteLine("[animation] " + gameObject.name + ": " + clip);
            transform.position = Vector3.zero;
        }
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        public void Play() => Console.WriteLine("[music] " + clip?.name + (loop ? " looping" : "") + " at volume " + volume);
        public void PlayOneShot(AudioClip sound, float soundVolume) => Console.WriteLine("[sound] " + sound?.name + " at volume " + soundVolume);
    }

    public class Coroutine
    {
        internal IEnumerator routine;
        internal float wakeAt;
        internal MonoBehaviour owner;
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { routine = routine, owner = this };
            Host.Step(coroutine);
            return coroutine;
        }

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unlike Unity, which calls Awake on an active copy during Instantiate, copies here
            // get Awake and Start only on the next Host frame.
            GameObject copy = Copy(original);
            copy.transform.position = position;
            return copy;
        }

        /// <summary>Copies the object with its children and components, field values included.</summary>
        static GameObject Copy(GameObject original)
        {
            var copy = new GameObject(original.name + "(Clone)") { activeSelf = original.activeSelf };
            copy.transform.localScale = original.transform.localScale;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                Component component = c.Clone();
                component.gameObject = copy;
                if (component is MonoBehaviour behaviour) behaviour.awoken = behaviour.started = false;
                copy.components.Add(component);
            }
            for (int i = 0; i < original.transform.childCount; i++)
                Copy(original.transform.GetChild(i).gameObject).transform.SetParent(copy.transform);
            return copy;
        }

        public static void Destroy(GameObject obj)
        {
            // Unlike Unity, which destroys the object after the current frame's updates, the
            // object leaves Host.objects at once.
            obj.transform.SetParent(null);
            Host.objects.Remove(obj);
        }
    }

    /// <summary>
    /// The player loop: each frame wakes and starts the behaviours that are new (Awake on every one,
    /// then Start), calls Update, then resumes the coroutines whose wait is over, in game time.
    /// </summary>
    public static class Host
    {
        public const float FrameTime = 0.05f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();

        /// <summary>Unloads the scene and sets the clock back to zero.</summary>
        public static void Clear()
        {
            objects.Clear();
            coroutines.Clear();
            Time.time = 0;
        }

        public static IEnumerable<MonoBehaviour> Behaviours =>
            objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();

        /// <summary>Runs frames for the given span of game time.</summary>
        public static void Run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time < end - FrameTime / 2)
            {
                Time.deltaTime = FrameTime;
                Time.time += FrameTime;
                foreach (var b in Behaviours.Where(b => !b.awoken)) { b.awoken = true; Call(b, "Awake"); }
                foreach (var b in Behaviours.Where(b => !b.started)) { b.started = true; Call(b, "Start"); }
                foreach (var b in Behaviours) Call(b, "Update");
                foreach (var c in coroutines.Where(c => c.wakeAt <= Time.time).ToList())
                {
                    coroutines.Remove(c);
                    if (objects.Contains(c.owner.gameObject)) Step(c);
                }
            }
        }

        internal static void Step(Coroutine coroutine)
        {
            if (!coroutine.routine.MoveNext()) return;
            coroutine.wakeAt = Time.time + ((coroutine.routine.Current as WaitForSeconds)?.seconds ?? 0);
            coroutines.Add(coroutine);
        }

        static void Call(MonoBehaviour behaviour, string message)
        {
            MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
            if (method != null) ((Action)Delegate.CreateDelegate(typeof(Action), behaviour, method))();
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color = new Color { r = 1, g = 1, b = 1, a = 1 };
        public Sprite sprite;
    }

    public class Text : Component { public string text = ""; }

    public class Slider : Component { public float value; }
}

namespace UnityEngine.SceneManagement { }
