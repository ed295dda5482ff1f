// A stand-in for the Unity engine, which no registry serves: only what the game's scripts call,
// with Unity's meaning. It draws nothing and plays no sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator!=(Object a, Object b) => !(a==b);
        public override bool Equals(object o) => o is Object b && this==b;
        public override int GetHashCode() => base.GetHashCode();

        public static GameObject Instantiate(GameObject original) => Instantiate(original, original.transform.position, original.transform.rotation);

        // Copies the whole hierarchy; public fields that refer into it are pointed at the copies.
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation) {
            // Only public fields are pointed at the copies, whereas Unity's Instantiate also
            // redirects private serialized fields.
            Dictionary<object, object> map=new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject g=Copy(original, map);
            foreach (object c in map.Values)
                foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance|BindingFlags.Public))
                    if (f.GetValue(c) is object v && map.TryGetValue(v, out object copy))
                        f.SetValue(c, copy);
            g.name+="(Clone)";
            g.transform.localPosition=position;
            g.transform.localRotation=rotation;
            Engine.Wake(g);
            return g;
        }

        static GameObject Copy(GameObject o, Dictionary<object, object> map) {
            GameObject g=new GameObject(o.name) { tag=o.tag, active=o.active };
            map[o]=g;
            g.components.Clear();
            foreach (Component c in o.components)
                g.components.Add((Component)(map[c]=c.Clone(g)));
            foreach (Transform t in o.transform)
                Copy(t.gameObject, map).transform.parent=g.transform;
            return g;
        }

        // Takes effect at the end of the frame, with the object's children and components.
        public static void Destroy(GameObject obj) => Engine.doomed.Add(obj);
    }

    public class GameObject : Object
    {
        public string name;
        public string tag="Untagged";
        internal bool active=true;
        internal List<Component> components=new List<Component>();

        public GameObject(string name) {
            this.name=name;
            AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        internal bool activeInHierarchy => active && (transform.p==null || transform.p.gameObject.activeInHierarchy);

        public void SetActive(bool value) {
            active=value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new() {
            T c=new T();
            c.gameObject=this;
            components.Add(c);
            return c;
        }

        public T GetComponent<T>() {
            foreach (Component c in components)
                if (c is T t)
                    return t;
            return default;
        }

        /// <summary>
        /// A tag that is not defined gives an empty array here, whereas Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(g => g.tag==tag && g.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component Clone(GameObject g) {
            Component c=(Component)MemberwiseClone();
            c.gameObject=g;
            if (c is MonoBehaviour b)
                b.awoken=b.started=false;
            if (c is Transform t) {
                t.p=null;
                t.children=new List<Transform>();
            }
            return c;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform p;
        internal List<Transform> children=new List<Transform>();
        internal Quaternion localRotation;
        public Vector3 localPosition;
        public Vector3 localScale=Vector3.one;

        public Transform parent {
            get => p;
            set {
                p?.children.Remove(this);
                p=value;
                p?.children.Add(this);
            }
        }

        // World position, through the parents' position, rotation and scale.
        public Vector3 position => Point(new Vector3(0, 0));

        public Quaternion rotation {
            get => p==null ? localRotation : p.rotation*localRotation;
            set => localRotation=p==null ? value : Quaternion.Inverse(p.rotation)*value;
        }

        // Moves along the object's own rotation.
        public void Translate(float x, float y, float z) {
            // Adds the turned step to localPosition using the local rotation, whereas Unity's
            // default Space.Self moves along the world rotation; the two agree only when the
            // object has no turned parent.
            localPosition+=localRotation*new Vector3(x, y, z);
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();

        Vector3 Point(Vector3 v) {
            v=localRotation*Mul(localScale, v)+localPosition;
            return p==null ? v : p.Point(v);
        }

        static Vector3 Mul(Vector3 a, Vector3 b) => new Vector3(a.x*b.x, a.y*b.y, a.z*b.z);
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x=x; this.y=y; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y) : this(x, y, 0) { }

        public Vector3(float x, float y, float z) { this.x=x; this.y=y; this.z=z; }

        public static Vector3 one => new Vector3(1, 1, 1);
        public float magnitude => (float)Math.Sqrt(x*x+y*y+z*z);
        public Vector3 normalized => magnitude>1E-05f ? this/magnitude : new Vector3(0, 0);

        public static Vector3 operator+(Vector3 a, Vector3 b) => new Vector3(a.x+b.x, a.y+b.y, a.z+b.z);
        public static Vector3 operator-(Vector3 a, Vector3 b) => new Vector3(a.x-b.x, a.y-b.y, a.z-b.z);
        public static Vector3 operator*(Vector3 a, float d) => new Vector3(a.x*d, a.y*d, a.z*d);
        public static Vector3 operator/(Vector3 a, float d) => new Vector3(a.x/d, a.y/d, a.z/d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    }

    // Turns about z, in degrees, are all a 2D game makes.
    public struct Quaternion
    {
        float angle;

        /// <summary>
        /// x and y are dropped, whereas Unity builds a full 3D turn from all three angles.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle=z };
        public static Quaternion Inverse(Quaternion q) => new Quaternion { angle=-q.angle };
        public static Quaternion operator*(Quaternion a, Quaternion b) => new Quaternion { angle=a.angle+b.angle };

        public static Vector3 operator*(Quaternion q, Vector3 v) {
            double c=Math.Cos(q.angle/Mathf.Rad2Deg), s=Math.Sin(q.angle/Mathf.Rad2Deg);
            return new Vector3((float)(v.x*c-v.y*s), (float)(v.x*s+v.y*c), v.z);
        }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r=r; this.g=g; this.b=b; this.a=a; }

        public static Color red => new Color(1, 0, 0, 1);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Color color=Color.white;
        public Sprite sprite;
    }

    public class AudioSource : Component
    {
        public void Play() { }
    }

    public class SphereCollider : Component
    {
        public float radius=0.5f;
    }

    public class Collision
    {
        public GameObject gameObject { get; internal set; }
    }

    public static class Mathf
    {
        public const float PI=3.1415927f;
        public const float Rad2Deg=57.29578f;

        public static float Abs(float f) => Math.Abs(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class Random
    {
        static System.Random generator=new System.Random();

        /// <summary>
        /// Seeds System.Random, so a seed gives other values than the same seed in Unity, though
        /// runs with one seed repeat.
        /// </summary>
        public static void InitState(int seed) => generator=new System.Random(seed);

        // 0 to 1, both included.
        public static float value => generator.Next(16777217)/16777216f;
        public static float Range(float min, float max) => min+(max-min)*value;
        public static int Range(int min, int max) => generator.Next(min, max);
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) => button==0 && Engine.clicking;
    }

    // Not Unity's API: plays the engine's part for the host, with frames, contacts, clicks and a
    // fresh scene.
    public static class Engine
    {
        internal static List<GameObject> objects=new List<GameObject>();
        internal static List<GameObject> doomed=new List<GameObject>();
        internal static bool clicking;
        static bool playing;

        // Empties the scene, as a scene load does.
        public static void NewScene() {
            // Unlike a Unity scene load, the dropped objects are not marked destroyed, so old
            // references still compare unequal to null.
            objects.Clear();
            playing=false;
        }

        public static void Frame(float step=0.02f) {
            Time.deltaTime=step;
            Time.time+=step;
            // Objects built before play wake at the first frame; later ones at Instantiate or SetActive.
            if (!playing) {
                playing=true;
                foreach (GameObject g in objects.ToArray())
                    if (g.transform.p==null)
                        Wake(g);
            }
            List<MonoBehaviour> live=Active<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
                if (!b.started && b.gameObject.activeInHierarchy) {
                    b.started=true;
                    Send(b, "Start");
                }
            foreach (MonoBehaviour b in live)
                if (b.gameObject.activeInHierarchy)
                    Send(b, "Update");
            // OnCollisionEnter goes to each object of every overlapping pair on every frame they
            // overlap, with no Rigidbody needed and radii not scaled by the transform. Unity sends
            // it only when contact begins, needs a Rigidbody, and scales the radius.
            List<SphereCollider> c=Active<SphereCollider>();
            for (int i=0;i<c.Count;i++)
                for (int j=0;j<c.Count;j++)
                    if (i!=j && (c[i].transform.position-c[j].transform.position).magnitude<=c[i].radius+c[j].radius)
                        Tell(c[i].gameObject, "OnCollisionEnter", new Collision { gameObject=c[j].gameObject });
            foreach (GameObject g in doomed) {
                g.transform.p?.children.Remove(g.transform);
                Kill(g);
            }
            doomed.Clear();
        }

        // GetMouseButtonDown(0) is true while OnMouseOver is sent to the object.
        public static void Click(GameObject g) {
            clicking=true;
            Tell(g, "OnMouseOver");
            clicking=false;
        }

        internal static void Wake(GameObject g) {
            if (!g.activeInHierarchy)
                return;
            foreach (Component c in g.components)
                if (c is MonoBehaviour b && !b.awoken) {
                    b.awoken=true;
                    Send(b, "Awake");
                }
            foreach (Transform t in g.transform)
                Wake(t.gameObject);
        }

        static void Kill(GameObject g) {
            g.destroyed=true;
            objects.Remove(g);
            foreach (Component c in g.components)
                c.destroyed=true;
            foreach (Transform t in g.transform.children)
                Kill(t.gameObject);
        }

        static List<T> Active<T>() {
            List<T> found=new List<T>();
            foreach (GameObject g in objects)
                if (g.activeInHierarchy)
                    foreach (Component c in g.components)
                        if (c is T t)
                            found.Add(t);
            return found;
        }

        static void Tell(GameObject g, string message, params object[] args) {
            foreach (Component c in g.components)
                if (c is MonoBehaviour)
                    Send(c, message, args);
        }

        // Unity's messages reach private methods by name.
        static void Send(Component c, string message, params object[] args) {
            c.GetType().GetMethod(message, BindingFlags.Instance|BindingFlags.Public|BindingFlags.NonPublic)?.Invoke(c, args);
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }
}
