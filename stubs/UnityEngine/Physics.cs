// Stand-in for Unity's physics: bodies move each fixed step; every collider is a circle of radius.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float mass = 1;
        Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        public void MovePosition(Vector2 p) => target = p;

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) =>
            velocity += force / mass * (mode == ForceMode2D.Impulse ? 1 : Time.fixedDeltaTime);

        internal void Step()
        {
            // Unlike Unity's Rigidbody2D, there is no gravity, drag or collision response here, so
            // a body moves only by its velocity or MovePosition and passes through whatever it
            // touches.
            position = target ?? position + velocity * Time.fixedDeltaTime;
            target = null;
        }

        public override string ToString() => $"Rigidbody2D velocity {velocity}";
    }

    public class Shape : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.5f;
        public override string ToString() => base.ToString() + (isTrigger ? " trigger" : "");
    }

    public class Collider2D : Shape { }
    public class CircleCollider2D : Collider2D { }
    public class PolygonCollider2D : Collider2D { }
    public class Collider : Shape { }

    public class Collision2D
    {
        public Collider2D collider, otherCollider;
        public GameObject gameObject => collider.gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Shape, Shape)> touching = new HashSet<(Shape, Shape)>();

        internal static void Clear() => touching.Clear();

        internal static void Simulate()
        {
            foreach (var body in Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Rigidbody2D>()).ToList())
                body.Step();
            var shapes = Engine.Live().OfType<Shape>().ToList();
            var now = new HashSet<(Shape, Shape)>();
            for (int i = 0; i < shapes.Count; i++)
                for (int j = i + 1; j < shapes.Count; j++)
                {
                    Shape a = shapes[i], b = shapes[j];
                    if (a.gameObject != b.gameObject && a is Collider2D == b is Collider2D && (a is Collider || Body(a) || Body(b))
                        && Gap(a.transform.position, b.transform.position) <= a.radius + b.radius)
                        now.Add((a, b));
                }
            foreach (var p in now) Send(p, touching.Contains(p) ? "Stay" : "Enter");
            foreach (var p in touching.Where(p => !now.Contains(p))) Send(p, "Exit");
            touching = now;
        }

        static bool Body(Shape s) => s.GetComponent<Rigidbody2D>() != null;
        static float Gap(Vector2 a, Vector2 b) => (a - b).magnitude;

        // Trigger messages when either is a trigger, else collision messages; 3D colliders get triggers only.
        static void Send((Shape a, Shape b) p, string phase)
        {
            bool trigger = p.a.isTrigger || p.b.isTrigger, flat = p.a is Collider2D;
            if (!trigger && !flat) return;
            string message = "On" + (trigger ? "Trigger" : "Collision") + phase + (flat ? "2D" : "");
            Engine.SendMessage(p.a.gameObject, message, trigger ? p.b : new Collision2D { collider = (Collider2D)p.b, otherCollider = (Collider2D)p.a });
            Engine.SendMessage(p.b.gameObject, message, trigger ? p.a : new Collision2D { collider = (Collider2D)p.a, otherCollider = (Collider2D)p.b });
        }

        /// <summary>
        /// Unity also has overloads without a layer mask; this stub requires one.
        /// </summary>
        public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask) =>
            Engine.Live().OfType<Collider2D>().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0
                && Gap(c.transform.position, point) <= radius + c.radius).ToArray();
    }
}
