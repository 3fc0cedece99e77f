// Stand-in for Unity's 2D physics: box colliders with world bounds from their transforms, overlap
// messages (OnTriggerEnter2D/Exit2D, OnCollisionEnter2D/Exit2D) between every pair of enabled
// colliders on active objects, and rigidbodies moved by their velocity under gravity. There is no
// bounce and no push-back.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        /// <summary>
        /// Boxes stay axis-aligned here and ignore rotation, unlike Unity, where a BoxCollider2D
        /// turns with its transform.
        /// </summary>
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 s1 = transform.lossyScale, s2 = other.transform.lossyScale;
            Vector3 c1 = transform.position + Vector3.Scale(s1, offset), c2 = other.transform.position + Vector3.Scale(s2, other.offset);
            return Math.Abs(c1.x - c2.x) < (Math.Abs(size.x * s1.x) + Math.Abs(other.size.x * s2.x)) / 2
                && Math.Abs(c1.y - c2.y) < (Math.Abs(size.y * s1.y) + Math.Abs(other.size.y * s2.y)) / 2;
        }
    }

    public class Collision2D
    {
        internal Collision2D(Collider2D other) { collider = other; }

        public Collider2D collider { get; }

        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
    }

    internal static class Physics2D
    {
        internal static readonly HashSet<(BoxCollider2D, BoxCollider2D)> contacts = new HashSet<(BoxCollider2D, BoxCollider2D)>();

        static bool Live(BoxCollider2D c) { return !c.destroyed && c.enabled && c.gameObject.activeInHierarchy; }

        internal static void Step(float dt)
        {
            foreach (Rigidbody2D body in Engine.objects.Where(go => go.activeInHierarchy).SelectMany(go => go.components).OfType<Rigidbody2D>().ToList())
            {
                body.velocity = body.velocity + new Vector2(0, -9.81f) * (body.gravityScale * dt);
                body.transform.position = body.transform.position + (Vector3)body.velocity * dt;
            }

            foreach (var pair in contacts.ToList())
            {
                if (!Live(pair.Item1) || !Live(pair.Item2) || !pair.Item1.Overlaps(pair.Item2))
                {
                    contacts.Remove(pair);
                    Send(pair.Item1, pair.Item2, "Exit2D");
                }
            }

            List<BoxCollider2D> live = Engine.objects.SelectMany(go => go.components).OfType<BoxCollider2D>().Where(Live).ToList();
            for (int i = 0; i < live.Count; i++)
            {
                for (int j = i + 1; j < live.Count; j++)
                {
                    BoxCollider2D a = live[i], b = live[j];
                    // Any two live colliders on different objects get Enter and Exit messages
                    // here, even with no Rigidbody2D on either; Unity needs a Rigidbody2D on at
                    // least one of them, and also sends Stay messages, which this stub never does.
                    if (a.gameObject == b.gameObject || contacts.Contains((a, b)) || contacts.Contains((b, a))) continue;
                    if (!Live(a) || !Live(b) || !a.Overlaps(b)) continue;
                    contacts.Add((a, b));
                    Send(a, b, "Enter2D");
                }
            }
        }

        static void Send(BoxCollider2D a, BoxCollider2D b, string phase)
        {
            bool trigger = a.isTrigger || b.isTrigger;
            if (!a.gameObject.destroyed) a.gameObject.SendMessage(trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)b : new Collision2D(b));
            if (!b.gameObject.destroyed) b.gameObject.SendMessage(trigger ? "OnTrigger" + phase : "OnCollision" + phase, trigger ? (object)a : new Collision2D(a));
        }
    }
}
