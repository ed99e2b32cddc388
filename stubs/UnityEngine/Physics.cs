// Stand-in for the Unity engine (not Unity's code): plain 2D physics. Bodies move by their velocity and fall
// with gravity; circles and axis-aligned boxes overlap; walls (colliders with no body) stop a body's step.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Each step, gravity adds to each body's velocity and the body moves; the whole move is undone
    /// if it would enter a wall. Overlapping pairs are then reported as messages. Unlike Unity,
    /// bodies never push each other apart. A trigger gets OnTriggerStay2D from its first touch but
    /// never OnTriggerEnter2D, and collisions never get OnCollisionExit2D.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;
    }

    public abstract class Collider2D : Component
    {
        public bool isTrigger;

        internal abstract Vector2 HalfSize { get; }
        internal abstract float Radius { get; }

        // The body on this object or on the nearest parent.
        internal Rigidbody2D Body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                    if (t.GetComponent<Rigidbody2D>() is Rigidbody2D body)
                        return body;
                return null;
            }
        }
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;

        internal override Vector2 HalfSize => new Vector2(0, 0);
        internal override float Radius => radius;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);

        internal override Vector2 HalfSize => size * 0.5f;
        internal override float Radius => 0;
    }

    public class Collision2D
    {
        readonly Collider2D _collider;

        internal Collision2D(Collider2D collider) => _collider = collider;

        public GameObject gameObject => _collider.gameObject;
        public Transform transform => _collider.transform;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f;
        static readonly HashSet<(int, int)> _ignoredLayers = new HashSet<(int, int)>();
        static HashSet<(Collider2D, Collider2D)> _contacts = new HashSet<(Collider2D, Collider2D)>();

        public static void IgnoreLayerCollision(int layer1, int layer2) => _ignoredLayers.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));

        internal static void Reset()
        {
            _ignoredLayers.Clear();
            _contacts.Clear();
        }

        internal static void Simulate(float step)
        {
            List<GameObject> active = Engine._objects.Where(go => go.activeInHierarchy).ToList();
            List<Collider2D> colliders = active.SelectMany(go => go._components.OfType<Collider2D>()).ToList();
            List<Collider2D> walls = colliders.Where(c => !c.isTrigger && c.Body == null).ToList();
            var touching = new HashSet<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in active.SelectMany(go => go._components.OfType<Rigidbody2D>()))
            {
                body.velocity.y += Gravity * body.gravityScale * step;
                Vector3 from = body.transform.position;
                body.transform.position = from + (Vector3)(body.velocity * step);
                Vector2 back = from - body.transform.position;
                bool blocked = false;
                foreach (Collider2D c in colliders.Where(c => !c.isTrigger && c.Body == body))
                    foreach (Collider2D wall in walls.Where(w => Collides(c, w) && Overlap(c, w, default) && !Overlap(c, w, back)))
                    {
                        touching.Add(Pair(c, wall));
                        blocked = true;
                    }
                if (blocked)
                    body.transform.position = from;
            }
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.Body, bodyB = b.Body;
                    if ((bodyA != null || bodyB != null) && bodyA != bodyB && Collides(a, b) && Overlap(a, b, default))
                        touching.Add(Pair(a, b));
                }
            foreach ((Collider2D a, Collider2D b) in touching)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                string message = trigger ? "OnTriggerStay2D" : _contacts.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                Notify(a, b, message, trigger);
                Notify(b, a, message, trigger);
            }
            foreach ((Collider2D a, Collider2D b) in _contacts.Where(p => !touching.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger)))
            {
                Notify(a, b, "OnTriggerExit2D", true);
                Notify(b, a, "OnTriggerExit2D", true);
            }
            _contacts = touching;
        }

        static (Collider2D, Collider2D) Pair(Collider2D a, Collider2D b) => a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);

        static bool Collides(Collider2D a, Collider2D b) =>
            !_ignoredLayers.Contains((Math.Min(a.gameObject.layer, b.gameObject.layer), Math.Max(a.gameObject.layer, b.gameObject.layer)));

        // Each shape is a box grown by a radius: a circle has no box, a box no radius.
        static bool Overlap(Collider2D a, Collider2D b, Vector2 shiftOfA)
        {
            Vector2 d = (Vector2)(a.transform.position - b.transform.position);
            float gapX = Math.Abs(d.x + shiftOfA.x) - a.HalfSize.x - b.HalfSize.x;
            float gapY = Math.Abs(d.y + shiftOfA.y) - a.HalfSize.y - b.HalfSize.y;
            float radius = a.Radius + b.Radius;
            if (radius == 0)
                return gapX < 0 && gapY < 0;
            float x = Math.Max(gapX, 0), y = Math.Max(gapY, 0);
            return x * x + y * y < radius * radius;
        }

        static void Notify(Collider2D self, Collider2D other, string message, bool trigger)
        {
            object argument = trigger ? other : new Collision2D(other);
            foreach (Component c in self.gameObject._components.ToList())
                Engine.Send(c, message, argument);
        }
    }
}
