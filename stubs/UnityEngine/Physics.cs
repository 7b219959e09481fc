/*
 * Stand-in for the Unity engine, not the engine: plain box physics. Dynamic bodies fall by gravity,
 * move by velocity and are pushed out of solid colliders (their velocity into them stopped);
 * static and kinematic bodies move only when their transform is set. Every collider is an
 * axis-aligned box. Trigger overlaps and solid contacts send the enter and exit messages to the
 * scripts on both objects. A pair counts when at least one side has a rigidbody and the sides
 * differ in it; two triggers do not meet, and two solids only where one body is dynamic.
 */
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyType2D bodyType = RigidbodyType2D.Dynamic;
        public float gravityScale = 1;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        public Rigidbody2D attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody2D body = t.GetComponent<Rigidbody2D>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        public Bounds bounds
        {
            get
            {
                Vector3 position = transform.position, scale = transform.lossyScale;
                return new Bounds
                {
                    center = new Vector3(position.x + offset.x * scale.x, position.y + offset.y * scale.y, 0),
                    size = new Vector3(Mathf.Abs(size.x * scale.x), Mathf.Abs(size.y * scale.y), 0)
                };
            }
        }
    }

    public class BoxCollider2D : Collider2D { }

    public class CapsuleCollider2D : Collider2D { }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public struct RaycastHit2D
    {
        public Collider2D collider;

        public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
    }

    public static class Physics2D
    {
        const float Gravity = -9.81f, Skin = 1e-4f, Touch = 0.01f;
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        // The box swept from origin along direction by distance; the first collider of the mask that it overlaps.
        public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
        {
            Vector2 travel = direction * distance;
            Bounds swept = new Bounds { center = origin + travel * 0.5f, size = new Vector2(size.x + Mathf.Abs(travel.x), size.y + Mathf.Abs(travel.y)) };
            return new RaycastHit2D { collider = Colliders().FirstOrDefault(c => InMask(c, layerMask) && Gap(c.bounds, swept) < -Skin) };
        }

        public static Collider2D OverlapPoint(Vector2 point, int layerMask)
        {
            Bounds dot = new Bounds { center = point };
            return Colliders().FirstOrDefault(c => InMask(c, layerMask) && Gap(c.bounds, dot) < 0);
        }

        internal static void Clear() => contacts.Clear();

        internal static void Step(float deltaTime)
        {
            List<Collider2D> colliders = Colliders();
            foreach (Rigidbody2D body in Engine.Active().SelectMany(g => g.components.OfType<Rigidbody2D>()).ToList())
            {
                if (body.bodyType != RigidbodyType2D.Dynamic)
                    continue;
                body.velocity.y += Gravity * body.gravityScale * deltaTime;
                body.transform.position = body.transform.position + new Vector3(body.velocity.x * deltaTime, 0, 0);
                PushOut(body, colliders, true);
                body.transform.position = body.transform.position + new Vector3(0, body.velocity.y * deltaTime, 0);
                PushOut(body, colliders, false);
            }

            HashSet<(Collider2D, Collider2D)> now = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Rigidbody2D bodyA = a.attachedRigidbody, bodyB = b.attachedRigidbody;
                    if (bodyA == bodyB || (a.isTrigger && b.isTrigger))
                        continue;
                    bool solid = !a.isTrigger && !b.isTrigger;
                    if (solid && bodyA?.bodyType != RigidbodyType2D.Dynamic && bodyB?.bodyType != RigidbodyType2D.Dynamic)
                        continue;
                    if (Gap(a.bounds, b.bounds) < (solid ? Touch : -Skin))
                        now.Add((a, b));
                }
            }
            foreach ((Collider2D a, Collider2D b) in now.Where(pair => !contacts.Contains(pair)).ToList())
                Send(a, b, "Enter");
            foreach ((Collider2D a, Collider2D b) in contacts.Where(pair => !now.Contains(pair)).ToList())
                Send(a, b, "Exit");
            contacts = now;
        }

        static List<Collider2D> Colliders() => Engine.Active().SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToList();

        static bool InMask(Collider2D collider, int layerMask) => (layerMask & (1 << collider.gameObject.layer)) != 0;

        // How far apart two boxes are: below zero they overlap, by the smaller of the two depths.
        static float Gap(Bounds a, Bounds b) => -Mathf.Min(Depth(a, b, true), Depth(a, b, false));

        static float Depth(Bounds a, Bounds b, bool xAxis)
        {
            return xAxis ? (a.size.x + b.size.x) / 2 - Mathf.Abs(a.center.x - b.center.x) : (a.size.y + b.size.y) / 2 - Mathf.Abs(a.center.y - b.center.y);
        }

        // After a move along one axis: along x only where the boxes overlap less in x than in y.
        static void PushOut(Rigidbody2D body, List<Collider2D> colliders, bool xAxis)
        {
            foreach (Collider2D own in colliders.Where(c => !c.isTrigger && c.attachedRigidbody == body))
            {
                foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.attachedRigidbody != body))
                {
                    Bounds a = own.bounds, b = other.bounds;
                    float depthX = Depth(a, b, true), depthY = Depth(a, b, false);
                    if (depthX <= Skin || depthY <= Skin || (xAxis && depthX >= depthY))
                        continue;
                    float side = (xAxis ? a.center.x - b.center.x : a.center.y - b.center.y) >= 0 ? 1 : -1;
                    Vector3 push = xAxis ? new Vector3(depthX * side, 0, 0) : new Vector3(0, depthY * side, 0);
                    body.transform.position = body.transform.position + push;
                    if (xAxis && body.velocity.x * side < 0)
                        body.velocity.x = 0;
                    if (!xAxis && body.velocity.y * side < 0)
                        body.velocity.y = 0;
                }
            }
        }

        static void Send(Collider2D a, Collider2D b, string phase)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Engine.SendMessage(a.gameObject, "OnTrigger" + phase + "2D", b);
                Engine.SendMessage(b.gameObject, "OnTrigger" + phase + "2D", a);
            }
            else
            {
                Engine.SendMessage(a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = b.gameObject });
                Engine.SendMessage(b.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = a.gameObject });
            }
        }
    }
}
