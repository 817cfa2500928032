// The host side of the engine stand-in: what the Unity player does and Unity has no script API
// for. It registers scenes and assets, boots the game, runs frames (messages, coroutines, Invoke,
// contacts, destroys, scene loads) and feeds it presses, touches, keys and app pause and quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal struct Invocation { public MonoBehaviour owner; public string method; public float at; }

        class Finger { public int id; public Vector2 position; public bool isNew, release, ended; }

        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static readonly List<Invocation> Invokes = new List<Invocation>();
        internal static readonly List<Object> DestroyQueue = new List<Object>();
        internal static readonly List<(string name, LoadSceneMode mode)> PendingLoads = new List<(string, LoadSceneMode)>();
        internal static readonly List<string> SceneNames = new List<string>();
        internal static Scene ActiveScene;

        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();
        static readonly List<Finger> _fingers = new List<Finger>();
        static readonly HashSet<KeyCode> _pendingDown = new HashSet<KeyCode>(), _pendingUp = new HashSet<KeyCode>();
        static HashSet<(int, int)> _contacts = new HashSet<(int, int)>();
        static bool _building;
        static GameObject _prefabHolder;

        /// <summary>Adds a scene in build order; build creates its objects as the scene file would.</summary>
        public static void RegisterScene(string name, Action build)
        {
            SceneNames.Add(name);
            _scenes[name] = build;
        }

        public static void RegisterAsset(string path, Object asset)
        {
            asset.name = path.Substring(path.LastIndexOf('/') + 1);
            Resources._assets[path] = asset;
        }

        /// <summary>An inactive holder that keeps prefabs from running; their clones do.</summary>
        public static Transform PrefabHolder
        {
            get
            {
                if (!_prefabHolder)
                {
                    _prefabHolder = new GameObject("Prefabs");
                    _prefabHolder.SetActive(false);
                    _prefabHolder._dontDestroy = true;
                }
                return _prefabHolder.transform;
            }
        }

        /// <summary>Runs the game's RuntimeInitializeOnLoadMethod methods around the load of scene 0.</summary>
        public static void Boot(Assembly game)
        {
            RunInitializers(game, RuntimeInitializeLoadType.BeforeSceneLoad);
            LoadNow(SceneNames[0], LoadSceneMode.Single);
            RunInitializers(game, RuntimeInitializeLoadType.AfterSceneLoad);
        }

        static void RunInitializers(Assembly game, RuntimeInitializeLoadType when)
        {
            foreach (var type in game.GetTypes())
                foreach (var m in type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
                    if (m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>()?.loadType == when) m.Invoke(null, null);
        }

        /// <summary>Forgets every object, scene, asset and input, for a fresh start.</summary>
        public static void Reset()
        {
            foreach (var go in Objects.ToList()) DestroyNow(go);
            Objects.Clear(); Coroutines.Clear(); Invokes.Clear(); DestroyQueue.Clear(); PendingLoads.Clear();
            SceneNames.Clear(); _scenes.Clear(); _fingers.Clear(); _contacts.Clear();
            _pendingDown.Clear(); _pendingUp.Clear(); Input._down.Clear(); Input._up.Clear();
            Input._touches = new Touch[0];
            Resources._assets.Clear();
            SceneManager.ClearSceneLoaded();
            PlayerPrefs.Reload();
            UICamera.hoveredObject = null;
            ActiveScene = default;
            Time.timeScale = 1f; Time.time = 0f; Time.frameCount = 0;
        }

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame();
        }

        public static void Frame()
        {
            Time.frameCount++;
            // In this host every frame lasts exactly 1/60 s of unscaled time, whereas the Unity
            // player's frame time varies with the device.
            Time.unscaledDeltaTime = 1f / 60f;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            UpdateInput();
            Contacts();
            foreach (var mb in Behaviours())
            {
                if (mb._destroyed || !mb._awoken || mb._started || !mb.enabled || !mb.gameObject.activeInHierarchy) continue;
                mb._started = true;
                if (Call(mb, "Start") is IEnumerator routine) mb.StartCoroutine(routine);
            }
            // This host sends no FixedUpdate; Unity calls it on a fixed timestep and runs physics
            // there.
            Send("Update");
            RunCoroutines(false);
            foreach (var inv in Invokes.ToList())
            {
                if (inv.owner._destroyed) Invokes.Remove(inv);
                else if (Time.time >= inv.at) { Invokes.Remove(inv); Call(inv.owner, inv.method); }
            }
            Send("LateUpdate");
            // Here OnGUI runs once per frame; Unity calls it at least twice, once for each GUI
            // event, such as layout and repaint.
            Send("OnGUI");
            RunCoroutines(true);
            foreach (var source in All<AudioSource>()) source.Advance(Time.unscaledDeltaTime);
            while (DestroyQueue.Count > 0)
            {
                var queue = DestroyQueue.ToList();
                DestroyQueue.Clear();
                foreach (var o in queue) DestroyNow(o);
            }
            var loads = PendingLoads.ToList();
            PendingLoads.Clear();
            foreach (var (name, mode) in loads) LoadNow(name, mode);
        }

        static void LoadNow(string name, LoadSceneMode mode)
        {
            if (!_scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            var scene = new Scene { name = name, buildIndex = SceneNames.IndexOf(name) };
            if (mode == LoadSceneMode.Single)
            {
                foreach (var root in Objects.Where(o => o.transform.parent == null && !o._dontDestroy).ToList()) DestroyNow(root);
                ActiveScene = scene;
            }
            _building = true;
            try { build(); }
            finally { _building = false; }
            foreach (var mb in Behaviours()) Awake(mb);
            SceneManager.RaiseSceneLoaded(scene, mode);
        }

        internal static IEnumerable<T> All<T>()
        {
            return Objects.ToList().SelectMany(o => o._components).Where(c => !c._destroyed).OfType<T>();
        }

        static List<MonoBehaviour> Behaviours() { return All<MonoBehaviour>().ToList(); }

        static void Send(string message, params object[] args)
        {
            foreach (var mb in Behaviours())
                if (!mb._destroyed && mb._started && mb.enabled && mb.gameObject.activeInHierarchy) Call(mb, message, args);
        }

        static void SendToObject(GameObject go, string message, object arg)
        {
            foreach (var mb in go.GetComponents<MonoBehaviour>())
                if (mb._awoken) Call(mb, message, arg);
        }

        internal static void Awake(MonoBehaviour mb)
        {
            if (_building || mb._awoken || mb._destroyed || !mb.gameObject.activeInHierarchy) return;
            mb._awoken = true;
            // Only Awake is sent here; Unity also sends OnEnable right after Awake to an enabled
            // behaviour.
            Call(mb, "Awake");
        }

        internal static void AwakeTree(GameObject go)
        {
            if (_building) return;
            foreach (var mb in go.GetComponentsInChildren<MonoBehaviour>()) Awake(mb);
        }

        /// <summary>Calls a method by name at any access level, as Unity sends its messages; an
        /// exception is logged and the frame goes on.</summary>
        internal static object Call(MonoBehaviour mb, string method, params object[] args)
        {
            var type = mb.GetType();
            if (!_methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; t != null && m == null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method);
                _methods[(type, method)] = m;
            }
            if (m == null) return null;
            try
            {
                return m.Invoke(mb, m.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(e.InnerException);
                return null;
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (var co in Coroutines.ToList())
            {
                if (co.done) continue;
                if (co.owner._destroyed || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if ((co.wait == Coroutine.Wait.EndOfFrame) != endOfFrame) continue;
                if (!endOfFrame && co.yieldFrame >= Time.frameCount) continue;
                if (co.wait == Coroutine.Wait.Seconds && Time.time < co.resumeAt) continue;
                try { co.Step(); }
                catch (Exception e) { co.done = true; Debug.LogError(e); }
            }
            Coroutines.RemoveAll(co => co.done);
        }

        internal static void DestroyNow(Object o)
        {
            // Destroyed objects get no OnDisable or OnDestroy here, unlike Unity, which sends
            // OnDestroy to the behaviours of a destroyed object.
            if (!o) return;
            if (o is GameObject go)
            {
                foreach (Transform child in go.transform) DestroyNow(child.gameObject);
                foreach (var c in go._components) c._destroyed = true;
                go._destroyed = true;
                Objects.Remove(go);
                go.transform._parent?._children.Remove(go.transform);
            }
            else
            {
                o._destroyed = true;
                if (o is Component c) c.gameObject._components.Remove(c);
            }
        }

        /// <summary>Boxes that start to overlap, one with a Rigidbody, get OnTriggerEnter (either a
        /// trigger) or OnCollisionEnter, both of them.</summary>
        static void Contacts()
        {
            // Only enabled BoxColliders are checked, and only Enter messages are sent; Unity also
            // handles other collider shapes and sends Stay and Exit messages.
            var colliders = All<BoxCollider>().Where(c => c.enabled && c.gameObject.activeInHierarchy).ToList();
            var bounds = colliders.Select(c => c.WorldBounds()).ToList();
            var now = new HashSet<(int, int)>();
            var entered = new List<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    BoxCollider a = colliders[i], b = colliders[j];
                    if (!Overlap(bounds[i], bounds[j]) || (!a.GetComponent<Rigidbody>() && !b.GetComponent<Rigidbody>())) continue;
                    var key = (Math.Min(a._id, b._id), Math.Max(a._id, b._id));
                    now.Add(key);
                    if (!_contacts.Contains(key)) entered.Add((a, b));
                }
            _contacts = now;
            foreach (var (a, b) in entered)
            {
                if (a.isTrigger || b.isTrigger)
                {
                    SendToObject(a.gameObject, "OnTriggerEnter", b);
                    SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    SendToObject(a.gameObject, "OnCollisionEnter", new Collision(b));
                    SendToObject(b.gameObject, "OnCollisionEnter", new Collision(a));
                }
            }
        }

        static bool Overlap(Bounds a, Bounds b)
        {
            return a.min.x < b.max.x && b.min.x < a.max.x && a.min.y < b.max.y && b.min.y < a.max.y && a.min.z < b.max.z && b.min.z < a.max.z;
        }

        static void UpdateInput()
        {
            _fingers.RemoveAll(f => f.ended);
            var touches = new List<Touch>();
            foreach (var f in _fingers)
            {
                // A finger goes from Began to Stationary to Ended; this host never reports Moved,
                // which Unity gives while a finger slides.
                var phase = f.isNew ? TouchPhase.Began : f.release ? TouchPhase.Ended : TouchPhase.Stationary;
                if (f.isNew) f.isNew = false;
                else if (f.release) f.ended = true;
                touches.Add(new Touch { fingerId = f.id, position = f.position, phase = phase });
            }
            Input._touches = touches.ToArray();
            Input._down = new HashSet<KeyCode>(_pendingDown);
            Input._up = new HashSet<KeyCode>(_pendingUp);
            _pendingDown.Clear();
            _pendingUp.Clear();
        }

        /// <summary>A finger down at a screen point (origin bottom-left); it presses no button.</summary>
        public static void Touch(int finger, float x, float y)
        {
            _fingers.RemoveAll(f => f.id == finger);
            _fingers.Add(new Finger { id = finger, position = new Vector2(x, y), isNew = true });
            UICamera.hoveredObject = null;
        }

        public static void Release(int finger)
        {
            foreach (var f in _fingers.Where(f => f.id == finger)) f.release = true;
        }

        public static void Key(KeyCode key) { _pendingDown.Add(key); }

        public static void KeyUp(KeyCode key) { _pendingUp.Add(key); }

        /// <summary>The first active object of that name.</summary>
        public static GameObject Find(string name)
        {
            return Objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        }

        /// <summary>Presses an active object as NGUI's camera or the EventSystem would: OnClick and
        /// OnPointerDown, only if its collider is enabled. False when nothing took the press.</summary>
        public static bool Click(string name)
        {
            var go = Find(name);
            var collider = go ? go.GetComponent<Collider>() : null;
            if (!go || (collider != null && !collider.enabled)) return false;
            UICamera.hoveredObject = go;
            foreach (var mb in go.GetComponents<MonoBehaviour>())
            {
                Call(mb, "OnClick");
                if (mb is IPointerDownHandler handler) handler.OnPointerDown(new PointerEventData());
            }
            return true;
        }

        public static void ApplicationPause(bool paused)
        {
            foreach (var mb in Behaviours())
                if (mb._awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationPause", paused);
        }

        public static void Quit()
        {
            foreach (var mb in Behaviours())
                if (mb._awoken && mb.gameObject.activeInHierarchy) Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        /// <summary>The screen as text: scene, active labels and buttons, audio, paused or not.</summary>
        public static string Show()
        {
            var sb = new StringBuilder("scene: " + ActiveScene.name + "\n");
            foreach (var go in Objects.Where(o => o.activeInHierarchy))
            {
                var label = go.GetComponent<UILabel>();
                var text = go.GetComponent<UI.Text>();
                if (label != null || text != null) sb.Append("label " + go.name + ": " + (label != null ? label.text : text.text) + "\n");
                var button = go.GetComponent<UIButton>();
                if (button != null) sb.Append("button " + go.name + (button.enabled && button.isEnabled ? "" : " (disabled)") + "\n");
            }
            // The field as the screen draws it: rendered pieces that are not part of another, nearest first.
            foreach (var go in Objects.Where(o => o.activeInHierarchy && o.GetComponent<Renderer>() != null
                && (o.transform.parent == null || o.transform.parent.GetComponent<Renderer>() == null))
                .OrderBy(o => Math.Abs(o.transform.position.z)))
                sb.Append(string.Format(CultureInfo.InvariantCulture, "field {0}: x {1:0.0}, z {2:0.0}\n", go.name, go.transform.position.x, go.transform.position.z));
            foreach (var source in All<AudioSource>().Where(s => s.isPlaying))
                sb.Append("audio: " + source.clip.name + "\n");
            sb.Append("time: " + (Time.timeScale == 0 ? "paused" : "running"));
            return sb.ToString();
        }
    }
}
