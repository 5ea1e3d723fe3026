// Stand-in for the Unity engine's objects and components (UnityEngine, UnityEngine.UI): the members
// that the scripts and the host call. Not the engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
#pragma warning disable CS0660, CS0661 // reference equality stays for dictionaries
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed Object equals null and is false.
        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) => Engine.Instantiate(original, position, rotation);
        /// <summary>
        /// Only a GameObject can be destroyed, and with no delay; Unity's Destroy also takes
        /// components and a delay in seconds.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.toDestroy.Add(obj);

        internal Object Clone() => (Object)MemberwiseClone();
        public override string ToString() => name;
    }
#pragma warning restore CS0660, CS0661

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        public Transform transform;
        public bool activeSelf = true;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => activeSelf = value;
        // As null's would, a destroyed object's components throw.
        public T GetComponent<T>() where T : Component => destroyed ? throw new NullReferenceException(name + " has been destroyed") : components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        Component AddComponent(Type type)
        {
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!components.Any(r.type.IsInstanceOfType))
                    AddComponent(r.type);
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
        public override string ToString() => gameObject.name;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);
        public void StartCoroutine(string methodName) => Engine.StartRoutine(this, methodName, Engine.Call(this, methodName) as IEnumerator);
        public void StartCoroutine(IEnumerator routine) => Engine.StartRoutine(this, null, routine);
        public void StopCoroutine(string methodName) => Engine.StopRoutines(this, methodName);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.Repeat(this, methodName, time, repeatRate);
    }

    public class Transform : Component
    {
        Vector3 pos;
        /// <summary>
        /// This is a plain world rotation: changing it leaves children where they are, whereas in
        /// Unity they turn with their parent.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;
        /// <summary>
        /// It is not combined with the parent's scale as Unity's would be; the engine's overlap
        /// test reads it as world size.
        /// </summary>
        public Vector3 localScale = new Vector3(1, 1, 1);
        internal Transform parentT;
        internal List<Transform> children = new List<Transform>();

        // Children move with their parent.
        public Vector3 position
        {
            get => pos;
            set { foreach (var c in children) c.position += value - pos; pos = value; }
        }

        public Transform parent
        {
            get => parentT;
            set { parentT?.children.Remove(this); parentT = value; value?.children.Add(this); }
        }

        public Quaternion localRotation
        {
            get => parent ? Quaternion.Inverse(parent.rotation) * rotation : rotation;
            set => rotation = parent ? parent.rotation * value : value;
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
    }

    // An axis-aligned box: position ± localScale / 2.
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool useGravity = true;
        public bool freezeRotation;
        public float mass = 1;

        public void AddForce(Vector3 force) => velocity += force / mass * Engine.step;
    }

    public class Texture : Object { }

    public struct Material
    {
        public Color color;
        public Texture mainTexture;
    }

    // The material is a value, so each renderer and each copy has its own.
    public class Renderer : Component
    {
        public Material material = new Material { color = Color.white };
    }

    // A pinhole camera with a 60° field of view on an 800×600 screen; z is the depth along forward.
    public class Camera : Component
    {
        const float focal = 300 / 0.57735027f;

        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.tag == "MainCamera");

        public Ray ScreenPointToRay(Vector3 p) => new Ray(transform.position, transform.rotation * new Vector3((p.x - 400) / focal, (p.y - 300) / focal, 1));

        public Vector3 WorldToScreenPoint(Vector3 w)
        {
            var l = Quaternion.Inverse(transform.rotation) * (w - transform.position);
            return new Vector3(400 + l.x / l.z * focal, 300 + l.y / l.z * focal, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s) => transform.position + transform.rotation * new Vector3((s.x - 400) / focal * s.z, (s.y - 300) / focal * s.z, s.z);
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        /// <summary>
        /// Writes a log line instead of playing sound.
        /// </summary>
        public void Play() => Debug.Log("Sound played: " + clip);
    }

    // The controller asset that animates the menu panels is not code: a trigger is written as a line.
    public class Animator : Component
    {
        public void SetTrigger(string name) => Debug.Log("Animator trigger: " + name);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type type;
        public RequireComponent(Type type) { this.type = type; }
    }

    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName) { }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        /// <summary>
        /// This is a plain field: setting it neither clamps to the slider's range nor raises
        /// onValueChanged, as Unity's Slider does.
        /// </summary>
        public float value;
    }
}
