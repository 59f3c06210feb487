// Stand-in for the Unity engine (UnityEngine, Unity 4 API). A plain host: no rendering and no physics
// simulation. It keeps the objects, runs one frame each time the host calls Engine.Step, loads the
// scenes that the host registers, and keeps what was played, drawn or asked for so a run can read it.
// Only the members that the game's scripts, the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
    public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
    public enum KeyCode { None, Escape }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }

    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        // Unity's test: false when the reference is null or the object is destroyed.
        public static implicit operator bool(Object obj) { return !ReferenceEquals(obj, null) && !obj.destroyed; }

        /// <summary>
        /// Destroying a component removes its whole GameObject here, in all three destroy forms.
        /// Unity removes only that component.
        /// </summary>
        public static void Destroy(Object obj) { Engine.endOfFrame.Add(Root(obj)); }
        public static void Destroy(Object obj, float t) { Engine.timed.Add((Root(obj), Engine.time + t)); }
        public static void DestroyImmediate(Object obj) { Engine.Remove(Root(obj)); }
        public static void DontDestroyOnLoad(Object target) { Root(target).keep = true; }
        static GameObject Root(Object obj) { return obj as GameObject ?? ((Component)obj).gameObject; }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = Engine.Copy((GameObject)original, null);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Engine.AwakeNew();
            return copy;
        }

        public static T FindObjectOfType<T>() where T : Component { return FindObjectsOfType<T>().FirstOrDefault(); }
        public static T[] FindObjectsOfType<T>() where T : Component
        {
            return Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<T>()).ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal bool active = true, keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

        public void SetActive(bool value)
        {
            bool wasActive = active;
            active = value;
            // Activation runs only Awake for behaviours not yet awoken. OnEnable and OnDisable are
            // never called here, while Unity calls them.
            if (value && !wasActive) Engine.AwakeNew();
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            foreach (RequireComponent required in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (GetComponent(required.m_Type0) == null) AddComponent(required.m_Type0);
            // Awake does not run here when a component is added. It waits for the next activation,
            // load, Instantiate or step, while Unity runs it at once on an active object.
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
        Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

        /// <summary>
        /// A name containing slashes is matched as a whole here. Unity reads it as a path through
        /// the hierarchy.
        /// </summary>
        public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(go => go.name == name && go.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(go => go.tag == tag && go.activeInHierarchy).ToArray(); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        // As Unity does: to every MonoBehaviour of an active object, private methods too, with or
        // without the parameter; inactive objects get nothing.
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options are ignored. With RequireReceiver and no receiver this stays silent,
            // while Unity logs an error.
            if (!activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
                Engine.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
        public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Animation animation { get { return GetComponent<Animation>(); } }
        public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
        public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine { owner = this, routine = routine };
            if (coroutine.Advance()) Engine.coroutines.Add(coroutine);
            return coroutine;
        }
    }

    public class YieldInstruction { }
    public class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double resumeAt;

        // Runs to the next yield; false when the routine has ended.
        internal bool Advance()
        {
            if (!routine.MoveNext()) return false;
            frame = Engine.frame;
            var wait = routine.Current as WaitForSeconds;
            // Only WaitForSeconds delays. Any other yielded value, a nested Coroutine included,
            // resumes on the next frame, while Unity waits for that coroutine to finish.
            resumeAt = Engine.time + (wait == null ? 0 : wait.seconds);
            return true;
        }
    }

    public class Transform : Component
    {
        Vector3 positionInWorld;
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// Each object keeps its own rotation. Turning a parent neither turns nor moves its
        /// children here, unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        // World position; children keep their offset as their parent moves.
        public Vector3 position
        {
            get { return positionInWorld; }
            set
            {
                Vector3 delta = value - positionInWorld;
                positionInWorld = value;
                foreach (Transform child in children) child.position += delta;
            }
        }
        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
            }
        }
        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public void LookAt(Vector3 worldPosition) { rotation = Quaternion.LookRotation(worldPosition - position); }
        public void Translate(Vector3 translation) { position += rotation * translation; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 up { get { return new Vector3(0, 1, 0); } }
        public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
        public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }
        public Vector3 normalized { get { float m = magnitude; return m > 1e-5f ? this / m : zero; } }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
        public static Vector3 operator *(float d, Vector3 a) { return a * d; }
        public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

        public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).magnitude; }
        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            if (distance <= maxDistanceDelta || distance == 0) return target;
            return current + toTarget / distance * maxDistanceDelta;
        }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1})", x, y, z); }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

        // The rotation whose forward axis is 'forward' and whose up is as near world up as it can be.
        public static Quaternion LookRotation(Vector3 forward)
        {
            Vector3 f = forward.normalized;
            if (f.magnitude == 0) return identity;
            Vector3 r = Vector3.Cross(Vector3.up, f);
            r = r.magnitude < 1e-5f ? new Vector3(1, 0, 0) : r.normalized;
            Vector3 u = Vector3.Cross(f, r);
            float trace = r.x + u.y + f.z, s;
            if (trace > 0)
            {
                s = (float)Math.Sqrt(trace + 1) * 2;
                return new Quaternion((u.z - f.y) / s, (f.x - r.z) / s, (r.y - u.x) / s, s / 4);
            }
            if (r.x > u.y && r.x > f.z)
            {
                s = (float)Math.Sqrt(1 + r.x - u.y - f.z) * 2;
                return new Quaternion(s / 4, (u.x + r.y) / s, (f.x + r.z) / s, (u.z - f.y) / s);
            }
            if (u.y > f.z)
            {
                s = (float)Math.Sqrt(1 + u.y - r.x - f.z) * 2;
                return new Quaternion((u.x + r.y) / s, s / 4, (f.y + u.z) / s, (f.x - r.z) / s);
            }
            s = (float)Math.Sqrt(1 + f.z - r.x - u.y) * 2;
            return new Quaternion((f.x + r.z) / s, (f.y + u.z) / s, s / 4, (r.y - u.x) / s);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            var axis = new Vector3(q.x, q.y, q.z);
            Vector3 t = 2 * Vector3.Cross(axis, v);
            return v + q.w * t + Vector3.Cross(axis, t);
        }
        public override string ToString() { return string.Format("({0:F1}, {1:F1}, {2:F1}, {3:F1})", x, y, z, w); }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color yellow { get { return new Color(1, 0.92f, 0.016f, 1); } }
    }

    public static class Gizmos
    {
        public static Color color;
        public static readonly List<(Color color, Vector3 center, float radius)> spheres = new List<(Color, Vector3, float)>();
        public static void DrawSphere(Vector3 center, float radius) { spheres.Add((color, center, radius)); }
    }

    public static class Random
    {
        static System.Random generator = new System.Random();
        public static int seed { set { generator = new System.Random(value); } }
        public static float Range(float min, float max) { return min + (float)(generator.Next(int.MaxValue) / (double)(int.MaxValue - 1)) * (max - min); }
        // The upper bound is exclusive.
        public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
    }

    public static class Time
    {
        public static float deltaTime;
        public static float timeScale = 1;
        public static float realtimeSinceStartup;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Input
    {
        /// <summary>
        /// Only one key can be held at a time here. Unity reports every key that is down.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Engine.heldKey == key; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory for one run. Unity keeps them between runs.
        /// </summary>
        static readonly Dictionary<string, int> values = new Dictionary<string, int>();
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { int value; return values.TryGetValue(key, out value) ? value : defaultValue; }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteAll() { values.Clear(); }
    }

    public class AsyncOperation
    {
        public float progress;
        internal int level;
    }

    public static class Application
    {
        public static int loadedLevel;
        public static string loadedLevelName;
        public static void LoadLevel(int index) { Engine.Load(index); }
        public static void LoadLevel(string name) { Engine.Load(Engine.scenes.FindIndex(scene => scene.name == name)); }
        public static AsyncOperation LoadLevelAsync(int index) { return Engine.loading = new AsyncOperation { level = index }; }
        /// <summary>
        /// The URL is only printed, not opened as Unity does.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("OpenURL " + url); }
        public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Component
    {
        public float volume = 1;
        public AudioClip clip;
        public bool loop;
        public readonly List<AudioClip> played = new List<AudioClip>();
        /// <summary>
        /// No sound plays; the clip is only recorded.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    public class AnimationClip : Object
    {
        public float length;
        public WrapMode wrapMode;
    }

    public class Animation : Component
    {
        Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        readonly Queue<string> queued = new Queue<string>();
        AnimationClip current;
        float time;

        // Host side: the clips that a model would bring.
        public void AddClip(string name, float length, WrapMode wrapMode = WrapMode.Loop)
        {
            clips[name] = new AnimationClip { name = name, length = length, wrapMode = wrapMode };
        }
        public string playing { get { return current == null ? null : current.name; } }

        public AnimationClip GetClip(string name) { return clips[name]; }
        /// <summary>
        /// Gives the clip here, while Unity's indexer gives an AnimationState.
        /// </summary>
        public AnimationClip this[string name] { get { return clips[name]; } }
        public bool IsPlaying(string name) { return current != null && current.name == name; }
        public bool Play(string name)
        {
            queued.Clear();
            // An unknown clip name throws KeyNotFoundException here. Unity's Play returns false
            // instead.
            current = clips[name];
            time = 0;
            return true;
        }
        /// <summary>
        /// No blending: the clip switches at once, while Unity fades between clips.
        /// </summary>
        public void CrossFade(string name) { Play(name); }
        public void PlayQueued(string name)
        {
            if (current == null) Play(name);
            else queued.Enqueue(name);
        }
        public void CrossFadeQueued(string name) { PlayQueued(name); }

        // A Once clip stops at its length and hands on to the queue; other clips loop.
        internal void Advance(float deltaTime)
        {
            if (current == null) return;
            time += deltaTime;
            if (current.wrapMode != WrapMode.Once || time < current.length) return;
            current = null;
            if (queued.Count > 0)
            {
                current = clips[queued.Dequeue()];
                time = 0;
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 force;
        /// <summary>
        /// The force is only summed. Nothing moves, while in Unity physics pushes the body.
        /// </summary>
        public void AddRelativeForce(float x, float y, float z) { force += transform.rotation * new Vector3(x, y, z); }
    }

    public class Collision
    {
        public Transform transform;
        public Collision(Transform other) { transform = other; }
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public class Collider : Component { }
    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        // The nearest active sphere collider along the ray.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            float nearest = float.MaxValue;
            foreach (SphereCollider sphere in Object.FindObjectsOfType<SphereCollider>())
            {
                Vector3 toCenter = sphere.transform.position - origin;
                float along = Vector3.Dot(toCenter, d);
                float miss = Vector3.Dot(toCenter, toCenter) - along * along;
                float r2 = sphere.radius * sphere.radius;
                if (miss > r2) continue;
                float half = (float)Math.Sqrt(r2 - miss);
                // A ray that starts inside a sphere hits it at its exit point here. Unity does not
                // report colliders that contain the ray's origin.
                float t = along - half >= 0 ? along - half : along + half;
                if (t < 0 || t >= nearest) continue;
                nearest = t;
                hitInfo.collider = sphere;
            }
            return hitInfo.collider != null;
        }
    }

    /// <summary>
    /// Host side of the stand-in: scenes in build order, frames, held keys and the objects alive.
    /// </summary>
    public static class Engine
    {
        public static float step = 1 / 30f;
        public static bool quit;
        public static readonly List<string> errors = new List<string>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(string name, Action build)> scenes = new List<(string, Action)>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(GameObject target, double at)> timed = new List<(GameObject, double)>();
        internal static readonly List<GameObject> endOfFrame = new List<GameObject>();
        internal static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static double time;
        internal static int frame;
        internal static KeyCode heldKey;
        internal static AsyncOperation loading;
        static bool building;

        public static void AddScene(string name, Action build) { scenes.Add((name, build)); }
        public static void HoldKey(KeyCode key) { heldKey = key; }
        public static IEnumerable<GameObject> Objects { get { return objects.Where(go => go.activeInHierarchy); } }

        // Takes a prefab out of the scene: it is only copied by Instantiate.
        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform child in go.transform.children) Prefab(child.gameObject);
            return go;
        }

        public static void Reset()
        {
            objects.Clear(); scenes.Clear(); coroutines.Clear(); timed.Clear(); endOfFrame.Clear(); errors.Clear();
            Gizmos.spheres.Clear();
            PlayerPrefs.DeleteAll();
            Time.timeScale = 1; Time.deltaTime = 0; Time.realtimeSinceStartup = 0;
            time = 0; frame = 0; heldKey = KeyCode.None; loading = null; quit = false;
        }

        // One frame: Awake and Start for behaviours newly active, Update, coroutines, animations,
        // timed destroys, then the destroys of this frame and a finished load.
        public static void Step()
        {
            frame++;
            Time.deltaTime = step * Time.timeScale;
            time += Time.deltaTime;
            Time.realtimeSinceStartup += step;
            StartNew();
            foreach (MonoBehaviour behaviour in Behaviours())
                if (behaviour.started && behaviour.gameObject.activeInHierarchy) Call(behaviour, "Update", null);
            foreach (Coroutine coroutine in coroutines.ToArray())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else if (frame > coroutine.frame && time >= coroutine.resumeAt && !Run(coroutine.owner, coroutine.Advance)) coroutines.Remove(coroutine);
            }
            foreach (Animation animation in Object.FindObjectsOfType<Animation>()) animation.Advance(Time.deltaTime);
            foreach (var destroy in timed.Where(entry => entry.at <= time).ToArray())
            {
                timed.Remove(destroy);
                Remove(destroy.target);
            }
            foreach (GameObject go in endOfFrame.ToArray()) Remove(go);
            endOfFrame.Clear();
            heldKey = KeyCode.None;
            if (loading != null)
            {
                if (loading.progress >= 0.9f) Load(loading.level);
                else loading.progress = Math.Min(0.9f, loading.progress + 0.1f);
            }
        }

        internal static void Load(int index)
        {
            loading = null;
            foreach (GameObject go in objects.Where(go => go.transform.parent == null && !go.keep).ToArray()) Remove(go);
            Application.loadedLevel = index;
            Application.loadedLevelName = scenes[index].name;
            building = true;
            scenes[index].build();
            building = false;
            AwakeNew();
        }

        static List<MonoBehaviour> Behaviours()
        {
            return objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
        }

        internal static void AwakeNew()
        {
            if (building) return;
            foreach (MonoBehaviour behaviour in Behaviours().Where(b => !b.awoken))
            {
                if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake", null);
            }
        }

        static void StartNew()
        {
            List<MonoBehaviour> fresh;
            while ((fresh = Behaviours().Where(b => !b.started).ToList()).Count > 0)
            {
                AwakeNew();
                foreach (MonoBehaviour behaviour in fresh)
                {
                    if (behaviour.destroyed || !behaviour.gameObject.activeInHierarchy) continue;
                    behaviour.started = true;
                    Call(behaviour, "Start", null);
                }
            }
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value)
        {
            var key = (behaviour.GetType(), methodName);
            MethodInfo method;
            if (!methods.TryGetValue(key, out method))
                methods[key] = method = key.Item1.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            Run(behaviour, () => { method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value }); return true; });
        }

        // As Unity does, an exception in a script is printed and the frame goes on.
        static bool Run(MonoBehaviour behaviour, Func<bool> body)
        {
            try { return body(); }
            catch (Exception e)
            {
                Exception inner = e is TargetInvocationException ? e.InnerException : e;
                errors.Add(behaviour.name + ": " + inner);
                Console.Error.WriteLine(behaviour.name + ": " + inner);
                return false;
            }
        }

        internal static void Remove(GameObject go)
        {
            if (go.destroyed) return;
            go.destroyed = true;
            objects.Remove(go);
            foreach (Component component in go.components) component.destroyed = true;
            foreach (Transform child in go.transform.children.ToArray()) Remove(child.gameObject);
            go.transform.parent = null;
        }

        // Instantiate's copy: the object with its children and its components' field values.
        internal static GameObject Copy(GameObject original, Transform parent)
        {
            var copy = new GameObject(original.name) { tag = original.tag, active = original.active };
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            foreach (Component component in original.components.Where(c => !(c is Transform)))
            {
                Component target = copy.AddComponent(component.GetType());
                // Copied references still point at the originals, including ones to the original's
                // own children. Unity points references inside the copied hierarchy at the new
                // copies.
                for (Type type = component.GetType(); type != typeof(MonoBehaviour) && type != typeof(Component); type = type.BaseType)
                    foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!field.IsInitOnly) field.SetValue(target, field.GetValue(component));
            }
            foreach (Transform child in original.transform.children) Copy(child.gameObject, copy.transform);
            return copy;
        }
    }
}
