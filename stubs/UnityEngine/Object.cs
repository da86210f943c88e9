// Stand-in for the Unity engine: objects, game objects, components and scripts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        internal bool destroyed;

        public static implicit operator bool(Object o) => !ReferenceEquals(o, null) && !o.destroyed;
        public static bool operator ==(Object a, Object b) => (!a && !b) || ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object o) => o is Object other ? this == other : o == null && !this;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);

        // Copies the whole hierarchy; references inside it are pointed at the copies.
        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            var copies = new List<Component>();
            void Copy(GameObject go)
            {
                var copy = new GameObject(go.name) { tag = go.tag, layer = go.layer, active = go.active };
                map[go] = copy;
                copy.components.Clear();
                foreach (Component c in go.components)
                {
                    Component cc = c.Clone();
                    map[c] = cc;
                    copies.Add(cc);
                    copy.components.Add(cc);
                }
                copy.transform = (Transform)map[go.transform];
                foreach (Transform child in go.transform.children) Copy(child.gameObject);
            }
            Copy(source);
            foreach (Component c in copies)
                foreach (FieldInfo f in Fields(c.GetType()))
                    f.SetValue(c, Remap(f.GetValue(c), map));
            var root = (GameObject)map[source];
            root.name = source.name + "(Clone)";
            root.transform._parent = null;
            if (parent) root.transform.SetParent(parent, false);
            if (!PlayerLoop.building && root.activeInHierarchy) PlayerLoop.Activate(root);
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out Object copy) ? copy : o;
            // Every listener is copied, including ones added at run time with AddListener, whereas
            // Unity's Instantiate carries over only persistent listeners.
            if (value is Events.UnityEvent e) return e.Copy();
            if (value is Array a && typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
            {
                var b = (Array)a.Clone();
                for (int i = 0; i < b.Length; i++) b.SetValue(Remap(b.GetValue(i), map), i);
                return b;
            }
            if (value is IList l && value.GetType().IsGenericType && typeof(Object).IsAssignableFrom(value.GetType().GetGenericArguments()[0]))
            {
                var m = (IList)Activator.CreateInstance(value.GetType());
                foreach (object x in l) m.Add(Remap(x, map));
                return m;
            }
            return value;
        }

        static readonly Dictionary<Type, FieldInfo[]> fields = new();
        static FieldInfo[] Fields(Type t)
        {
            if (fields.TryGetValue(t, out FieldInfo[] fs)) return fs;
            var list = new List<FieldInfo>();
            for (Type b = t; b != typeof(Object); b = b.BaseType)
                list.AddRange(b.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
            return fields[t] = list.ToArray();
        }

        public static void Destroy(Object o) => PlayerLoop.destroys.Add(o);

        public static void DontDestroyOnLoad(Object o) => ((o as GameObject) ?? ((Component)o).gameObject).keep = true;

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool active = true, asset, keep;
        public Transform transform;
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
            transform.gameObject = this;
            this.components.Add(transform);
            PlayerLoop.objects.Add(this);
            foreach (Type t in components) if (t != typeof(RectTransform)) AddComponent(t);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform._parent == null || transform._parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            bool was = activeInHierarchy;
            active = value;
            if (asset || PlayerLoop.building || destroyed) return;
            if (!was && activeInHierarchy) PlayerLoop.Activate(this);
            else if (was && !value) PlayerLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type t)
        {
            var c = (Component)Activator.CreateInstance(t, true);
            c.gameObject = this;
            components.Add(c);
            if (!asset && !PlayerLoop.building && activeInHierarchy && c is MonoBehaviour b) PlayerLoop.Wake(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponentInChildren<T>() => GetComponentsInChildren<T>().FirstOrDefault();
        public T[] GetComponentsInChildren<T>() => Tree(this).SelectMany(g => g.components).OfType<T>().ToArray();

        static IEnumerable<GameObject> Tree(GameObject g) =>
            g.active ? new[] { g }.Concat(g.transform.children.SelectMany(c => Tree(c.gameObject))) : Enumerable.Empty<GameObject>();

        /// <summary>
        /// The name is compared whole, so a name containing a slash never finds a child by path as
        /// it does in Unity.
        /// </summary>
        public static GameObject Find(string name) => PlayerLoop.SceneObjects().FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        public void SendMessage(string method, object value)
        {
            foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) PlayerLoop.Send(b, method, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
        /// <summary>
        /// MemberwiseClone copies every field, private and unserialized ones too, so a copy keeps
        /// values that Unity's Instantiate would reset, since Unity copies only serialized fields.
        /// </summary>
        internal virtual Component Clone() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field in this stub, so setting it sends no OnEnable or OnDisable, unlike Unity,
        /// where enabled is a property that does.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledSent, started;
        internal List<Routine> routines = new();

        internal override Component Clone()
        {
            var b = (MonoBehaviour)base.Clone();
            b.awoken = b.enabledSent = b.started = false;
            b.routines = new();
            return b;
        }

        /// <summary>
        /// Returns nothing, unlike Unity, which returns a Coroutine handle that can be passed to
        /// StopCoroutine.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Routine { routine = routine };
            routines.Add(r);
            PlayerLoop.Step(this, r);
        }

        public void StopAllCoroutines() => routines.Clear();

        /// <summary>
        /// Writes to standard output, whereas Unity's print goes through Debug.Log.
        /// </summary>
        public static void print(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    [AttributeUsage(AttributeTargets.Field)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
}
