// Stand-in for Unity's object model: objects, game objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var map = new Dictionary<object, object>();
            var root = original as GameObject ?? (original as Component).gameObject;
            var copy = Clone(root, null, map);
            foreach (var pair in map) CopyFields(pair.Key, pair.Value, map);
            copy.name = root.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var b in copy.GetComponentsInChildren<Behaviour>()) Engine.Refresh(b);
            return (T)map[original];
        }

        static GameObject Clone(GameObject o, Transform parent, Dictionary<object, object> map)
        {
            var c = new GameObject(o.name);
            map[o] = c;
            map[o.transform] = c.transform;
            c.transform.SetParent(parent, false);
            foreach (var k in o.components.Skip(1))
                map[k] = c.Add((Component)Activator.CreateInstance(k.GetType(), true));
            foreach (var t in o.transform.children) Clone(t.gameObject, c.transform, map);
            return c;
        }

        // Copies what Unity would serialize; references into the original point at the copy's own parts.
        static void CopyFields(object from, object to, Dictionary<object, object> map)
        {
            for (var t = from.GetType(); t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    var v = f.GetValue(from);
                    if (v is Object && map.TryGetValue(v, out var mine)) v = mine;
                    else if (v is Object[] a)
                    {
                        var b = (Object[])a.Clone();
                        for (int i = 0; i < b.Length; i++)
                            if (b[i] != null && map.TryGetValue(b[i], out var m)) b[i] = (Object)m;
                        v = b;
                    }
                    f.SetValue(to, v);
                }
        }

        /// <summary>
        /// Unlike Unity, where destroying a component removes only that component, this stub
        /// destroys the component's whole game object.
        /// </summary>
        public static void Destroy(Object obj, float t = 0)
        {
            var g = obj as GameObject ?? (obj as Component)?.gameObject;
            if (g != null) Engine.Doom(g, t);
        }

        public override string ToString() => name;
    }

    public class ScriptableObject : Object { }

    public class GameObject : Object
    {
        [NonSerialized] internal List<Component> components = new List<Component>();
        [NonSerialized] internal bool inScene = true, destroyed;
        public string tag = "Untagged";
        public int layer;
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf => active;
        public bool activeInHierarchy => active && inScene && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            if (c is Behaviour b) Engine.behaviours.Add(b);
            return c;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = (T)Add(new T());
            if (c is Behaviour b) Engine.Refresh(b);
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>() =>
            GetComponents<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>())).ToArray();

        public void SetActive(bool value)
        {
            active = value;
            foreach (var b in GetComponentsInChildren<Behaviour>()) Engine.Refresh(b);
        }

        public bool CompareTag(string t) => tag == t;

        /// <summary>
        /// Unity's Find also accepts a path with '/' between names; this stub compares the whole
        /// name only.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
        public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public class Component : Object
    {
        [field: NonSerialized] public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public bool CompareTag(string t) => gameObject.CompareTag(t);
        public override string ToString() => GetType().Name;
    }

    public class Behaviour : Component
    {
        bool on = true;
        [NonSerialized] internal bool awoken, live, started;

        public bool enabled
        {
            get => on;
            set { on = value; Engine.Refresh(this); }
        }

        public override string ToString() => GetType().Name + (on ? "" : " (off)");
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public void StartCoroutine(IEnumerator routine)
        {
            // Unity's StartCoroutine returns a Coroutine and also takes a method name; this stub
            // takes only an IEnumerator and returns nothing.
            if (routine.MoveNext()) Engine.routines.Add((this, routine));
        }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        [NonSerialized] Transform parentTransform;
        [NonSerialized] internal List<Transform> children = new List<Transform>();

        public Transform parent => parentTransform;

        /// <summary>
        /// Unity's SetParent also keeps the world scale when worldPositionStays is true; this stub
        /// keeps only position and rotation and leaves localScale unchanged.
        /// </summary>
        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            var pos = position;
            var rot = rotation;
            parentTransform?.children.Remove(this);
            parentTransform = p;
            p?.children.Add(this);
            if (!worldPositionStays) return;
            position = pos;
            rotation = rot;
        }

        Vector3 TransformPoint(Vector3 p)
        {
            var q = localPosition + localRotation * Vector3.Scale(localScale, p);
            return parent == null ? q : parent.TransformPoint(q);
        }

        Vector3 InverseTransformPoint(Vector3 p)
        {
            var q = Quaternion.Inverse(localRotation) * ((parent == null ? p : parent.InverseTransformPoint(p)) - localPosition);
            var s = localScale;
            return new Vector3(s.x == 0 ? 0 : q.x / s.x, s.y == 0 ? 0 : q.y / s.y, s.z == 0 ? 0 : q.z / s.z);
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : parent.InverseTransformPoint(value);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 up => rotation * Vector3.up;
    }
}
