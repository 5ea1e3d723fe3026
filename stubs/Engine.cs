// Stand-in for the Unity engine's player loop (UnityEngine): the host registers scenes built in
// code, loads one, sets the input and runs frames. Each frame: Start, Update, coroutines, invokes,
// one physics step, trigger and mouse messages, then destroys and a requested scene load.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame advances game time by exactly this step times Time.timeScale, whereas Unity's
        /// frame time follows the real time a frame takes.
        /// </summary>
        public const float step = 0.02f;
        public static bool quit;
        internal static double time;
        internal static int frame, loaded;
        internal static object pending;
        internal static List<GameObject> objects = new List<GameObject>();
        internal static HashSet<GameObject> toDestroy = new HashSet<GameObject>();
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static List<MonoBehaviour> toAwake;
        static List<Routine> routines = new List<Routine>();
        static List<Routine> repeats = new List<Routine>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static GameObject hovered;

        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator it;
            public object wait;
            public int frame;
            public double next, rate;
            public bool done;
        }

        public static IEnumerable<GameObject> Objects => objects;
        public static string SceneName => scenes[loaded].name;

        // The scenes in build order.
        public static void Register(params (string name, Action build)[] list) => scenes = list.ToList();

        // A prefab is kept outside the scene: not found, not updated, not hit.
        public static GameObject Prefab(GameObject g)
        {
            objects.Remove(g);
            foreach (var c in g.transform.children)
                Prefab(c.gameObject);
            return g;
        }

        public static void Reset()
        {
            PlayerPrefs.values.Clear();
            Time.timeScale = 1;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
            QualitySettings.level = 0;
            Input.held = new bool[3];
            Mouse(400, 300);
            quit = false;
            pending = null;
        }

        public static void Mouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);
        public static void Press(int button) => Input.held[button] = Input.down[button] = true;
        public static void Release(int button) { Input.held[button] = false; Input.up[button] = true; }
        public static void Key(KeyCode key) => Input.key = key;

        public static void Load(object scene)
        {
            int i = scene is int n ? n : scenes.FindIndex(s => s.name == (string)scene);
            if (i < 0 || i >= scenes.Count)
            {
                Debug.Log("Unknown scene: " + scene);
                return;
            }
            objects.ToList().ForEach(Kill);
            routines.Clear();
            repeats.Clear();
            touching.Clear();
            hovered = null;
            loaded = i;
            toAwake = new List<MonoBehaviour>();
            scenes[i].build();
            var awake = toAwake;
            toAwake = null;
            // Awake goes to every script still in the scene, including those on inactive objects,
            // whereas Unity delays Awake until the object is active.
            foreach (var b in awake.Where(b => objects.Contains(b.gameObject)))
                Message(b, "Awake");
            Debug.Log("Scene loaded: " + scenes[i].name);
        }

        public static void Frame()
        {
            frame++;
            float dt = step * Time.timeScale;
            time += dt;
            foreach (var b in Behaviours().Where(b => !b.started))
            {
                b.started = true;
                Message(b, "Start");
            }
            foreach (var b in Behaviours().Where(b => b.started))
                Message(b, "Update");
            foreach (var r in routines.ToList().Where(r => r.frame < frame))
                Step(r);
            routines.RemoveAll(r => r.done);
            foreach (var r in repeats.ToList().Where(r => r.owner && time >= r.next - 1e-6))
            {
                r.next += r.rate;
                Call(r.owner, r.name);
            }
            repeats.RemoveAll(r => !r.owner);

            // One physics step runs per frame, after Update, and moves bodies with no collision
            // response; Unity runs its fixed steps before Update, as many as elapsed time calls
            // for, and resolves contacts.
            foreach (var rb in Active<Rigidbody>().ToList())
            {
                if (rb.useGravity)
                    rb.velocity += new Vector3(0, -9.81f, 0) * dt;
                rb.transform.position += rb.velocity * dt;
            }
            Triggers();
            var cam = Camera.main;
            GameObject over = cam && Physics.Raycast(cam.ScreenPointToRay(Input.mousePosition), out var hit) ? hit.collider.gameObject : null;
            if (over != hovered)
            {
                if (hovered) Send(hovered, "OnMouseExit");
                if (over) Send(over, "OnMouseEnter");
                hovered = over;
            }

            foreach (var g in toDestroy)
            {
                g.transform.parent = null;
                Kill(g);
            }
            toDestroy.Clear();
            Input.down = new bool[3];
            Input.up = new bool[3];
            Input.key = null;
            if (pending != null)
            {
                var p = pending;
                pending = null;
                Load(p);
            }
        }

        // OnTriggerEnter/Exit to both objects when a collider starts or stops overlapping a trigger.
        static void Triggers()
        {
            var cols = Active<Collider>().ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < cols.Count; i++)
                for (int j = i + 1; j < cols.Count; j++)
                {
                    Collider a = cols[i], b = cols[j];
                    // A pair counts even when neither object has a Rigidbody, which Unity requires
                    // before sending trigger messages, and the boxes ignore rotation, unlike
                    // Unity's box colliders.
                    if ((a.isTrigger || b.isTrigger) && a.transform.parent != b.transform && b.transform.parent != a.transform && Overlap(a.transform, b.transform))
                        now.Add((a, b));
                }
            var was = touching;
            touching = now;
            foreach (var (a, b) in now.Where(p => !was.Contains(p)))
            {
                Send(a.gameObject, "OnTriggerEnter", b);
                Send(b.gameObject, "OnTriggerEnter", a);
            }
            foreach (var (a, b) in was.Where(p => !now.Contains(p) && p.Item1 && p.Item2))
            {
                Send(a.gameObject, "OnTriggerExit", b);
                Send(b.gameObject, "OnTriggerExit", a);
            }
        }

        static bool Overlap(Transform a, Transform b)
        {
            for (int i = 0; i < 3; i++)
                if (Math.Abs(a.position[i] - b.position[i]) * 2 >= a.localScale[i] + b.localScale[i])
                    return false;
            return true;
        }

        internal static IEnumerable<T> Active<T>() => objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>());
        static List<MonoBehaviour> Behaviours() => Active<MonoBehaviour>().ToList();

        static void Kill(GameObject g)
        {
            g.destroyed = true;
            g.components.ForEach(c => c.destroyed = true);
            objects.Remove(g);
            foreach (var c in g.transform.children)
                Kill(c.gameObject);
        }

        internal static void Added(Component c)
        {
            if (c is MonoBehaviour b)
            {
                if (toAwake != null)
                    toAwake.Add(b);
                else
                    Message(b, "Awake");
            }
        }

        // Copies a hierarchy with its components; references inside it point at the copies.
        internal static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            void Copy(GameObject g)
            {
                var c = (GameObject)g.Clone();
                map[g] = c;
                // MemberwiseClone copies private fields too and leaves arrays and lists shared
                // with the original, and the remap below rewrites only fields that hold an Object
                // directly; Unity's Instantiate copies serialized fields, gives the copy its own
                // arrays and remaps references inside them.
                c.components = g.components.Select(k => { var kc = (Component)k.Clone(); kc.gameObject = c; map[k] = kc; return kc; }).ToList();
                c.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.started = false);
                foreach (var child in g.transform.children)
                    Copy(child.gameObject);
            }
            Copy(original);
            foreach (var o in map.Values)
                for (var t = o.GetType(); t != typeof(Object); t = t.BaseType)
                    foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(o) is Object v && map.TryGetValue(v, out var copy))
                            f.SetValue(o, copy);
            var root = (GameObject)map[original];
            root.name = original.name + "(Clone)";
            root.transform.parentT = null;
            var copies = map.Values.OfType<GameObject>().ToList();
            copies.ForEach(g => g.transform.children = new List<Transform>());
            copies.ForEach(g => g.transform.parent?.children.Add(g.transform));
            root.transform.position = position;
            root.transform.rotation = rotation;
            objects.AddRange(copies);
            foreach (var b in copies.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList())
                Message(b, "Awake");
            return root;
        }

        // The engine's SendMessage: the method by name on the object's scripts, private ones too.
        public static void Send(GameObject g, string method, params object[] args)
        {
            foreach (var b in g.components.OfType<MonoBehaviour>().ToList())
                Message(b, method, args);
        }

        static void Message(MonoBehaviour b, string method, params object[] args)
        {
            if (Call(b, method, args) is IEnumerator it)
                StartRoutine(b, null, it);
        }

        // A script's exception is logged and the frame goes on.
        internal static object Call(MonoBehaviour b, string method, params object[] args)
        {
            for (var t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length);
                if (m == null)
                    continue;
                try { return m.Invoke(b, args); }
                catch (TargetInvocationException e) { Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message); }
                return null;
            }
            return null;
        }

        internal static void StartRoutine(MonoBehaviour owner, string name, IEnumerator it)
        {
            if (it == null)
                return;
            var r = new Routine { owner = owner, name = name, it = it };
            routines.Add(r);
            Step(r);
        }

        internal static void StopRoutines(MonoBehaviour owner, string name) => routines.ForEach(r => r.done |= r.owner == owner && r.name == name);

        internal static void Repeat(MonoBehaviour owner, string name, float time, float rate) =>
            repeats.Add(new Routine { owner = owner, name = name, next = Engine.time + time, rate = rate });

        // null: next frame; WaitForSeconds: after that much scaled time; WWW: downloaded already.
        static void Step(Routine r)
        {
            r.done |= !r.owner;
            if (r.done || r.wait is WaitForSeconds w && time < w.until - 1e-6)
                return;
            r.frame = frame;
            try
            {
                if (r.it.MoveNext())
                    r.wait = r.it.Current;
                else
                    r.done = true;
            }
            catch (Exception e)
            {
                Debug.Log(e.GetType().Name + ": " + e.Message);
                r.done = true;
            }
        }

        public static string State() => "scene " + SceneName + ", time scale " + Time.timeScale + ", quality " + QualitySettings.level
            + ", cursor " + Cursor.lockState + (Cursor.visible ? " visible" : " hidden") + ", prefs "
            + string.Join(", ", PlayerPrefs.values.Select(p => p.Key + "=" + p.Value));
    }
}
