// Stand-in for Unity's player loop. Not part of Unity's API: the example and the tests run frames with it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<(Behaviour b, string method, float time)> invokes = new List<(Behaviour, string, float)>();
        internal static readonly List<(MonoBehaviour b, IEnumerator routine)> routines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(GameObject g, float time)> doomed = new List<(GameObject, float)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static bool building;
        static float fixedClock;

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame()
        {
            Input.BeginFrame();
            Time.deltaTime = Time.frameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.unscaledTime += Time.frameTime;
            foreach (var b in Live()) Begin(b);
            for (fixedClock += Time.deltaTime; fixedClock >= Time.fixedDeltaTime - 1e-5f; fixedClock -= Time.fixedDeltaTime)
            {
                Tick("FixedUpdate");
                Physics2D.Simulate();
            }
            // Only FixedUpdate and Update are sent here; Unity also sends LateUpdate after Update,
            // which no behaviour gets in this loop.
            Tick("Update");
            foreach (var i in invokes.Where(i => i.time <= Time.time).ToList())
            {
                invokes.Remove(i);
                if (!i.b.gameObject.destroyed) Call(i.b, i.method);
            }
            foreach (var r in routines.ToList())
                if (r.b.gameObject.destroyed || !r.routine.MoveNext()) routines.Remove(r);
            Flush();
        }

        // End of frame: objects whose time has come are destroyed and a requested scene is loaded.
        public static void Flush()
        {
            foreach (var d in doomed.Where(d => d.time <= Time.time).ToList())
            {
                doomed.Remove(d);
                if (!d.g.destroyed) Kill(d.g);
            }
            SceneManager.Apply();
        }

        // Takes an object and its children out of the scene, as a prefab asset that Instantiate copies.
        public static void Prefab(GameObject g)
        {
            foreach (var t in g.GetComponentsInChildren<Transform>())
            {
                t.gameObject.inScene = false;
                objects.Remove(t.gameObject);
            }
            foreach (var b in g.GetComponentsInChildren<Behaviour>()) behaviours.Remove(b);
        }

        internal static void Build(Action builder)
        {
            foreach (var g in objects.ToList())
                if (!g.destroyed) Kill(g);
            invokes.Clear();
            routines.Clear();
            doomed.Clear();
            Physics2D.Clear();
            building = true;
            try { builder(); }
            finally { building = false; }
            foreach (var b in behaviours.ToList()) Refresh(b);
        }

        internal static void Doom(GameObject g, float t) => doomed.Add((g, Time.time + t));

        static void Kill(GameObject g)
        {
            foreach (var t in g.transform.children.ToList()) Kill(t.gameObject);
            foreach (var b in g.GetComponents<Behaviour>())
            {
                if (b.live)
                {
                    b.live = false;
                    // Destroying sends only OnDisable, where Unity also sends OnDestroy to
                    // destroyed MonoBehaviours that had been active.
                    Call(b, "OnDisable");
                }
                behaviours.Remove(b);
            }
            g.destroyed = true;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
        }

        // Awake on first activation, then OnEnable or OnDisable as the behaviour goes live or not.
        internal static void Refresh(Behaviour b)
        {
            var g = b.gameObject;
            if (building || !g.inScene || g.destroyed) return;
            bool on = g.activeInHierarchy;
            if (on && !b.awoken)
            {
                b.awoken = true;
                Call(b, "Awake");
            }
            bool live = on && b.enabled;
            if (live == b.live) return;
            b.live = live;
            Call(b, live ? "OnEnable" : "OnDisable");
        }

        internal static List<Behaviour> Live() => behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy).ToList();

        static void Begin(Behaviour b)
        {
            if (b.started) return;
            b.started = true;
            Call(b, "Start");
        }

        static void Tick(string message)
        {
            foreach (var b in Live())
                if (b.enabled && b.gameObject.activeInHierarchy)
                {
                    Begin(b);
                    Call(b, message);
                }
        }

        internal static void SendMessage(GameObject g, string message, object arg)
        {
            if (!g.destroyed)
                foreach (var b in g.GetComponents<MonoBehaviour>()) Call(b, message, arg);
        }

        // Calls a message by name whatever its access; one that throws is printed and the frame goes on.
        internal static void Call(object target, string method, params object[] args)
        {
            var type = target.GetType();
            if (!methods.TryGetValue((type, method), out var m))
            {
                for (var t = type; m == null && t != null; t = t.BaseType)
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == method);
                methods[(type, method)] = m;
            }
            if (m == null) return;
            try { m.Invoke(target, m.GetParameters().Length == 0 ? null : args); }
            catch (TargetInvocationException e)
            {
                Debug.LogError($"{e.InnerException.GetType().Name}: {e.InnerException.Message} ({type.Name}.{method})");
            }
        }
    }
}
