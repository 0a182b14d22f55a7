// Stand-in for the Unity engine (UnityEngine), which can't run here: a plain world of GameObjects and
// components with no frames and no renderer, keeping Unity's lifecycle (Awake, Start, OnApplicationQuit,
// SendMessage, coroutines) so that the game's scripts run as in Unity. Only the members that are called.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        //被销毁的物体和 null 相等，和 Unity 一样
        public static bool operator ==(Object a, Object b)
        {
            if (a is null || a.destroyed)
            {
                return b is null || b.destroyed;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        //复制物体和它的子物体、组件，复制品的引用指向复制品自己的部分
        public static GameObject Instantiate(GameObject original, Transform parent = null)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = original.Copy(copies);
            // Transforms are left out here, so a copy starts at the default position and
            // sizeDelta, whereas Unity's Instantiate copies the original's transform values.
            foreach (KeyValuePair<Object, Object> pair in copies.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (Type type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    // Every declared field is copied, private and unserialized ones included,
                    // while Unity's Instantiate carries over only serialized fields.
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        object value = field.GetValue(pair.Key);
                        field.SetValue(pair.Value, value is Object part && copies.ContainsKey(part) ? copies[part] : value);
                    }
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            foreach (Object part in copies.Values)
            {
                (part as GameObject)?.Enter();
            }
            return copy;
        }

        //销毁物体，连同子物体
        public static void Destroy(Object obj)
        {
            // Destruction happens at once and only GameObjects are accepted (a component throws on
            // the cast), whereas Unity also destroys single components and waits until the end of
            // the frame.
            GameObject gameObject = (GameObject)obj;
            gameObject.transform.SetParent(null);
            gameObject.Leave();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((GameObject)target).kept = true;
        }

        //场景中所有显示着的物体上的 T 组件，按创建顺序
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return GameObject.world.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public class GameObject : Object
    {
        //场景中的物体，按创建顺序
        internal static readonly List<GameObject> world = new List<GameObject>();
        //搭建场景时新加的脚本，搭完再一起 Awake
        internal static List<MonoBehaviour> building;
        //为 true 时新建的物体不进场景（预制体、还没复制完的物体）
        internal static bool outside;
        internal readonly List<Component> components = new List<Component>();
        internal bool inWorld;
        internal bool kept;
        public Transform transform;
        public bool activeSelf { get; private set; } = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<RectTransform>();
            if (!outside)
            {
                Enter();
            }
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            // Only the flag changes: unlike Unity, no OnEnable or OnDisable is called.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            return (T)Add(new T());
        }

        internal Component Add(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (inWorld)
            {
                Awaken(component as MonoBehaviour);
            }
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        //按名字找显示着的物体
        public static GameObject Find(string name)
        {
            // A name with slashes is matched as a whole name here, while Unity's Find treats it as
            // a path through the hierarchy.
            return world.FirstOrDefault(go => go.name == name && go.activeInHierarchy);
        }

        //调用物体上每个脚本中这个名字的方法
        public void SendMessage(string methodName)
        {
            // A method that no script has is skipped silently, while Unity's SendMessage, with its
            // default options, logs an error when there is no receiver.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                script.Call(methodName);
            }
        }

        //复制自己、子物体和组件（引用由 Instantiate 改指）
        internal GameObject Copy(Dictionary<Object, Object> copies)
        {
            outside = true;
            GameObject copy = new GameObject(name);
            outside = false;
            copy.activeSelf = activeSelf;
            copies[this] = copy;
            copies[transform] = copy.transform;
            foreach (Component component in components.Where(c => !(c is Transform)))
            {
                copies[component] = copy.Add((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Copy(copies).transform.SetParent(copy.transform);
            }
            return copy;
        }

        //进入场景：登记并唤醒脚本
        internal void Enter()
        {
            inWorld = true;
            world.Add(this);
            // Scripts wake even on an inactive object, whereas Unity defers Awake until the object
            // is first activated.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
            {
                Awaken(script);
            }
        }

        //离开场景：连同子物体一起销毁
        internal void Leave()
        {
            destroyed = true;
            world.Remove(this);
            foreach (Component component in components)
            {
                component.destroyed = true;
            }
            foreach (Transform child in transform.children)
            {
                child.gameObject.Leave();
            }
        }

        static void Awaken(MonoBehaviour script)
        {
            if (script == null)
            {
                return;
            }
            if (building != null)
            {
                building.Add(script);
            }
            else
            {
                script.Call("Awake");
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class MonoBehaviour : Component
    {
        //没有帧：协程一次走完，WaitForSeconds 不等待
        public void StartCoroutine(IEnumerator routine)
        {
            while (routine.MoveNext())
            {
                if (routine.Current is IEnumerator inner)
                {
                    StartCoroutine(inner);
                }
            }
        }

        //调用这个名字的无参方法（公有或私有），没有就不调用
        internal void Call(string methodName)
        {
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }

        public int childCount
        {
            get { return children.Count; }
        }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public int GetSiblingIndex()
        {
            return parent == null ? 0 : parent.children.IndexOf(this);
        }

        public void SetParent(Transform parent)
        {
            this.parent?.children.Remove(this);
            this.parent = parent;
            parent?.children.Add(this);
        }
    }

    //这里每个物体都用 RectTransform
    public class RectTransform : Transform
    {
        public enum Axis
        {
            Horizontal,
            Vertical
        }

        public Vector2 sizeDelta;

        /// <summary>
        /// The size goes straight into sizeDelta, which matches Unity only when both anchors of
        /// that axis coincide.
        /// </summary>
        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal)
            {
                sizeDelta.x = size;
            }
            else
            {
                sizeDelta.y = size;
            }
        }
    }

    public class Camera : Component
    {
        public static Camera main
        {
            // Any camera on an active object qualifies, with no check of the MainCamera tag that
            // Unity requires.
            get { return Object.FindObjectsOfType<Camera>().FirstOrDefault(); }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;

        /// <summary>
        /// There is no alpha channel here, unlike Unity's Color, whose red and blue are fully
        /// opaque.
        /// </summary>
        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
        }

        public static Color red
        {
            get { return new Color(1, 0, 0); }
        }

        public static Color blue
        {
            get { return new Color(0, 0, 1); }
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        //从 min 到 max（不含 max）
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    //存在程序旁边的文件里，下次运行还记得
    public static class PlayerPrefs
    {
        static readonly string path = Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json");
        static readonly Dictionary<string, string> prefs = File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static bool HasKey(string key)
        {
            return prefs.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return prefs.TryGetValue(key, out string value) ? int.Parse(value) : 0;
        }

        public static string GetString(string key)
        {
            return prefs.TryGetValue(key, out string value) ? value : "";
        }

        public static void SetInt(string key, int value)
        {
            SetString(key, value.ToString());
        }

        public static void SetString(string key, string value)
        {
            prefs[key] = value;
            // Every change is written to disk at once, whereas Unity writes PlayerPrefs on Save or
            // on quitting.
            Save();
        }

        public static void DeleteKey(string key)
        {
            prefs.Remove(key);
            Save();
        }

        public static void Save()
        {
            File.WriteAllText(path, JsonSerializer.Serialize(prefs));
        }
    }

    //读程序旁边 Resources 文件夹里的预制体（JSON：物体的名字、组件和字段所指的物体、子物体）
    public static class Resources
    {
        public static Object Load(string path)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file))
            {
                return null;
            }
            Dictionary<string, GameObject> named = new Dictionary<string, GameObject>();
            List<(Component, JsonElement)> fields = new List<(Component, JsonElement)>();
            GameObject.outside = true;
            GameObject prefab = Build(JsonDocument.Parse(File.ReadAllText(file)).RootElement, null, named, fields);
            GameObject.outside = false;
            foreach ((Component component, JsonElement values) in fields)
            {
                foreach (JsonProperty value in values.EnumerateObject())
                {
                    FieldInfo field = component.GetType().GetField(value.Name);
                    GameObject target = named[value.Value.GetString()];
                    field.SetValue(component, field.FieldType == typeof(GameObject) ? target : target.components.FirstOrDefault(field.FieldType.IsInstanceOfType));
                }
            }
            return prefab;
        }

        static GameObject Build(JsonElement json, Transform parent, Dictionary<string, GameObject> named, List<(Component, JsonElement)> fields)
        {
            GameObject gameObject = new GameObject(json.GetProperty("name").GetString());
            gameObject.transform.SetParent(parent);
            named[gameObject.name] = gameObject;
            foreach (JsonProperty component in json.GetProperty("components").EnumerateObject())
            {
                Type type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(component.Name)).First(t => t != null);
                fields.Add((gameObject.Add((Component)Activator.CreateInstance(type)), component.Value));
            }
            if (json.TryGetProperty("children", out JsonElement children))
            {
                foreach (JsonElement child in children.EnumerateArray())
                {
                    Build(child, gameObject.transform, named, fields);
                }
            }
            return gameObject;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("[Error] " + message);
        }
    }

    public enum SystemLanguage
    {
        Chinese,
        English,
        ChineseSimplified,
        ChineseTraditional,
        Unknown
    }

    public static class Application
    {
        //宿主在退出时停下
        public static event Action quitting;

        //系统语言，取自当前区域设置
        public static SystemLanguage systemLanguage
        {
            get
            {
                string culture = CultureInfo.CurrentCulture.Name;
                if (culture.StartsWith("zh"))
                {
                    return culture.Contains("Hant") || culture.EndsWith("TW") || culture.EndsWith("HK") ? SystemLanguage.ChineseTraditional : SystemLanguage.ChineseSimplified;
                }
                return culture.StartsWith("en") ? SystemLanguage.English : SystemLanguage.Unknown;
            }
        }

        //通知各脚本 OnApplicationQuit，再让宿主停下；不结束进程
        public static void Quit()
        {
            foreach (MonoBehaviour script in GameObject.world.SelectMany(go => go.components.OfType<MonoBehaviour>()).ToArray())
            {
                script.Call("OnApplicationQuit");
            }
            quitting?.Invoke();
        }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // The machine name is returned, not a device identifier like Unity's.
            get { return Environment.MachineName; }
        }
    }

    public class AudioClip : Object
    {
    }

    public class Sprite : Object
    {
    }

    //没有扬声器：打印播放的声音
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float volume = 1;
        public bool isPlaying { get; private set; }

        public void Play()
        {
            // With no frames, isPlaying stays true until Stop, while in Unity it turns false when
            // the clip ends.
            isPlaying = true;
            Debug.Log("♪ 播放 " + clip.name);
        }

        public void Stop()
        {
            isPlaying = false;
            Debug.Log("♪ 停止 " + clip.name);
        }

        public void PlayOneShot(AudioClip clip)
        {
            if (volume > 0)
            {
                Debug.Log("♪ " + clip.name);
            }
        }
    }

    public class HideInInspector : Attribute
    {
    }

    //脚本的 Awake、Start 按 order 从小到大
    public class DefaultExecutionOrder : Attribute
    {
        public int order;

        public DefaultExecutionOrder(int order)
        {
            this.order = order;
        }
    }

    public class WaitForSeconds
    {
        public WaitForSeconds(float seconds)
        {
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        public Color color;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Image : Component
    {
        public Sprite sprite;
    }

    //输入的文字显示在 textComponent 里
    public class InputField : Component
    {
        public Text textComponent;

        public string text
        {
            get { return textComponent.text; }
            set { textComponent.text = value; }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        //宿主为每个场景序号登记的搭建方法（没有场景文件）
        public static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();

        //销毁上个场景（DontDestroyOnLoad 的除外），搭建新场景，再 Awake、Start 它的脚本
        public static void LoadScene(int sceneBuildIndex)
        {
            // The switch happens at once within this call, whereas Unity completes LoadScene in
            // the next frame.
            foreach (GameObject gameObject in GameObject.world.Where(go => go.transform.parent == null && !go.kept).ToArray())
            {
                Object.Destroy(gameObject);
            }
            GameObject.building = new List<MonoBehaviour>();
            builders[sceneBuildIndex]();
            List<MonoBehaviour> scripts = GameObject.building.OrderBy(s => s.GetType().GetCustomAttribute<DefaultExecutionOrder>()?.order ?? 0).ToList();
            GameObject.building = null;
            scripts.ForEach(s => s.Call("Awake"));
            scripts.ForEach(s => s.Call("Start"));
        }
    }
}
