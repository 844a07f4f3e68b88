// A plain stand-in for the Unity engine, not the engine: the object model and the script lifecycle.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;
        internal bool destroyed;

        // As in the engine, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) {
            if (ReferenceEquals(a, b)) return true;
            return (a is null || a.destroyed) && (b is null || b.destroyed);
        }
        public static bool operator !=(Object a, Object b) {
            return !(a == b);
        }

        public static Object Instantiate(Object original) {
            GameObject source = original is Component c ? c.gameObject : (GameObject)original;
            var map = new Dictionary<Object, Object>();
            GameObject clone = Clone(source, null, map);
            clone.name += "(Clone)";
            foreach (Object copy in map.Values) {
                if (copy is Component k) Relink(k, map);
            }
            Host.Wake(clone);
            return map[original];
        }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            Object copy = Instantiate(original);
            Transform t = copy is Component c ? c.transform : ((GameObject)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
        static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map) {
            var clone = new GameObject(source.name);
            clone.active = source.active;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.transform.SetParent(parent);
            clone.transform.position = source.transform.position;
            clone.transform.rotation = source.transform.rotation;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1)) {
                Component copy = c.Copy();
                copy.gameObject = clone;
                if (copy is MonoBehaviour m) m.awoken = m.started = false;
                clone.components.Add(copy);
                Host.components.Add(copy);
                map[c] = copy;
            }
            foreach (Transform child in source.transform.children) {
                Clone(child.gameObject, clone.transform, map);
            }
            return clone;
        }
        // References into the copied hierarchy are pointed at the copies; each renderer gets its own material.
        static void Relink(Component copy, Dictionary<Object, Object> map) {
            for (System.Type t = copy.GetType(); t != typeof(Component); t = t.BaseType) {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                    object value = f.GetValue(copy);
                    if (value is Object o && map.TryGetValue(o, out Object inside)) f.SetValue(copy, inside);
                    else if (value is Material m) f.SetValue(copy, new Material { color = m.color });
                }
            }
        }

        /// <summary>
        /// Destruction happens at once here; Unity delays it until after the current update loop.
        /// </summary>
        public static void Destroy(Object obj) {
            if (obj is null || obj.destroyed) return;
            if (obj is GameObject g) {
                foreach (Transform child in g.transform.children.ToList()) Destroy(child.gameObject);
                foreach (Component c in g.components.ToList()) Destroy(c);
                g.transform.SetParent(null);
                Host.objects.Remove(g);
            } else if (obj is Component c) {
                c.gameObject.components.Remove(c);
                Host.components.Remove(c);
            }
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Object {
            return FindObjectsOfType<T>().FirstOrDefault();
        }
        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() is empty here,
        /// unlike Unity, which returns the active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object {
            return Host.components.OfType<T>().Where(c => (c as Component).gameObject.activeInHierarchy).ToArray();
        }
    }

    public class GameObject : Object {
        internal List<Component> components = new List<Component>();
        internal bool active = true;
        public Transform transform { get; }

        public GameObject(string name) {
            this.name = name;
            transform = new Transform();
            transform.gameObject = this;
            components.Add(transform);
            Host.objects.Add(this);
        }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return active; } }
        public bool activeInHierarchy {
            get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public T AddComponent<T>() where T : Component, new() {
            var c = new T();
            c.gameObject = this;
            components.Add(c);
            Host.components.Add(c);
            Host.Wake(this);
            return c;
        }
        public T GetComponent<T>() {
            return components.OfType<T>().FirstOrDefault();
        }
        /// <summary>
        /// Activating only wakes the object here; Unity also sends OnEnable or OnDisable, which
        /// this stub does not.
        /// </summary>
        public void SetActive(bool value) {
            active = value;
            if (value) Host.Wake(this);
        }
    }

    public class Component : Object {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() {
            return gameObject.GetComponent<T>();
        }
        internal Component Copy() {
            return (Component)MemberwiseClone();
        }
    }

    public class Transform : Component {
        internal Transform parent;
        internal List<Transform> children = new List<Transform>();
        Vector3 localPosition;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);

        // A child's position follows its parent's.
        public Vector3 position {
            // Only the parent's position is added; Unity also applies the parent's rotation and
            // scale to a child.
            get { return parent == null ? localPosition : parent.position + localPosition; }
            set { localPosition = parent == null ? value : value - parent.position; }
        }
        public void SetParent(Transform p) {
            Vector3 world = position;
            if (parent != null) parent.children.Remove(this);
            parent = p;
            if (p != null) p.children.Add(this);
            position = world;
        }
    }

    public class Behaviour : Component {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour {
        internal bool awoken;
        internal bool started;

        // The engine's messages are found by name, public or not.
        internal void Send(string message, params object[] args) {
            MethodInfo method = GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method != null) method.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
        }
    }

    public class HideInInspector : System.Attribute {
    }
}
