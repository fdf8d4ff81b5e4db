// Stand-in for Unity (UnityEngine): 2D physics. Gravity is -9.81 times a body's gravityScale; a
// body's circle meets circles and boxes (scaled and turned with their transforms); a solid contact
// stops the body at the surface (a bouncy material sends it back); small sub-steps keep a fast body from passing through thin
// colliders; the scripts of both objects get the collision and trigger messages.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Simulates a simplified 2D world once per frame. Each moving body's circle is stepped in
    /// sub-steps under gravity and pushed out of overlapping circles and boxes. The body's velocity
    /// is reflected by the bouncier material. Collision-enter and trigger messages go to the
    /// scripts of both objects.
    /// </summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;
        /// <summary>
        /// angularVelocity is never applied here, unlike Unity, which turns the body by it.
        /// </summary>
        public float angularVelocity;
        public bool simulated = true;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public PhysicsMaterial2D sharedMaterial;
    }

    public class CircleCollider2D : Collider2D
    {
        public float radius = 0.5f;
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1f, 1f);
    }

    public class Collision2D
    {
        private readonly Collider2D other;

        internal Collision2D(Collider2D other) { this.other = other; }

        public Transform transform => other.transform;
    }

    public class PhysicsMaterial2D : Object
    {
        public float bounciness;
    }

    internal static class Simulation
    {
        private const float Gravity = -9.81f, MaxStep = 0.05f, Touch = 0.01f;

        private struct Shape
        {
            public Collider2D collider;
            public Vector3 center;
            public float radius, angle, reach;
            public Vector2 half;
        }

        // Every collider and body made, in that order; the destroyed ones are dropped each frame.
        internal static readonly List<Collider2D> colliders = new List<Collider2D>();
        internal static readonly List<Rigidbody2D> bodies = new List<Rigidbody2D>();
        private static readonly List<Shape> shapes = new List<Shape>();
        private static readonly HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
        private static readonly HashSet<(Collider2D, Collider2D)> overlapping = new HashSet<(Collider2D, Collider2D)>();

        private static bool Alive(Collider2D c) => !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;

        private static float Scale(Transform t) => Math.Max(Math.Abs(t.lossyScale.x), Math.Abs(t.lossyScale.y));

        internal static void Simulate(float dt)
        {
            colliders.RemoveAll(c => c.destroyed);
            bodies.RemoveAll(b => b.destroyed);
            touching.RemoveWhere(p => !Alive(p.Item1) || !Alive(p.Item2));
            overlapping.RemoveWhere(p => !Alive(p.Item1) || !Alive(p.Item2));
            shapes.Clear();
            foreach (Collider2D c in colliders)
            {
                if (c.destroyed || !c.gameObject.activeInHierarchy)
                {
                    continue;
                }
                Shape s = new Shape { collider = c, center = c.transform.position, angle = c.transform.WorldAngle };
                if (c is CircleCollider2D circle)
                {
                    s.radius = circle.radius * Scale(c.transform);
                }
                else if (c is BoxCollider2D box)
                {
                    Vector3 lossy = c.transform.lossyScale;
                    s.half = new Vector2(Math.Abs(box.size.x * lossy.x) / 2f, Math.Abs(box.size.y * lossy.y) / 2f);
                }
                s.reach = Math.Max(s.radius, (float)Math.Sqrt(s.half.x * s.half.x + s.half.y * s.half.y));
                if (c.enabled && (s.radius > 0f || (s.half.x > 0f && s.half.y > 0f)))
                {
                    shapes.Add(s);
                }
            }
            for (int b = 0; b < bodies.Count; b++)
            {
                Rigidbody2D body = bodies[b];
                if (body.destroyed || !body.gameObject.activeInHierarchy || !body.simulated)
                {
                    continue;
                }
                float gravity = Gravity * body.gravityScale;
                double speed = Math.Sqrt(body.velocity.x * body.velocity.x + body.velocity.y * body.velocity.y) + Math.Abs(gravity * dt);
                int steps = Math.Max(1, (int)Math.Ceiling(speed * dt / MaxStep));
                float h = dt / steps;
                for (int i = 0; i < steps && !body.destroyed; i++)
                {
                    body.velocity = new Vector2(body.velocity.x, body.velocity.y + gravity * h);
                    body.transform.position = body.transform.position + new Vector3(body.velocity.x * h, body.velocity.y * h, 0f);
                    // Only the body's CircleCollider2D is tested against others. A box on a moving
                    // body never hits anything, unlike Unity, where every attached collider
                    // collides.
                    Contacts(body, body.GetComponent<CircleCollider2D>());
                }
            }
        }

        private static void Contacts(Rigidbody2D body, CircleCollider2D ball)
        {
            if (ball == null)
            {
                return;
            }
            Vector3 center = ball.transform.position;
            float radius = ball.radius * Scale(ball.transform);
            foreach (Shape s in shapes)
            {
                var pair = (ball as Collider2D, s.collider);
                float reach = radius + s.reach + Touch;
                bool near = Math.Abs(center.x - s.center.x) <= reach && Math.Abs(center.y - s.center.y) <= reach;
                if ((!near && !overlapping.Contains(pair) && !touching.Contains(pair)) || !Alive(ball) || !Alive(s.collider) || s.collider.GetComponentInParent<Rigidbody2D>() == body)
                {
                    continue;
                }
                Vector2 normal = Vector2.zero;
                float depth = !near ? -reach : s.radius > 0f ? CircleDepth(center, radius, s, out normal) : BoxDepth(center, radius, s, out normal);
                if (ball.isTrigger || s.collider.isTrigger)
                {
                    touching.Remove(pair);
                    if (depth > 0f && overlapping.Add(pair))
                    {
                        Engine.Send(ball.gameObject, "OnTriggerEnter2D", s.collider);
                        Engine.Send(s.collider.gameObject, "OnTriggerEnter2D", ball);
                    }
                    else if (depth <= 0f && overlapping.Remove(pair))
                    {
                        Engine.Send(ball.gameObject, "OnTriggerExit2D", s.collider);
                        Engine.Send(s.collider.gameObject, "OnTriggerExit2D", ball);
                    }
                    continue;
                }
                overlapping.Remove(pair);
                if (depth > 0f)
                {
                    center = center + new Vector3(normal.x * depth, normal.y * depth, 0f);
                    ball.transform.position = center;
                    float into = body.velocity.x * normal.x + body.velocity.y * normal.y;
                    if (into < 0f)
                    {
                        // The bouncier of the two materials, as Unity combines them.
                        float bounce = 1f + Math.Max(Bounciness(ball), Bounciness(s.collider));
                        body.velocity = new Vector2(body.velocity.x - bounce * into * normal.x, body.velocity.y - bounce * into * normal.y);
                    }
                    if (touching.Add(pair))
                    {
                        Engine.Send(ball.gameObject, "OnCollisionEnter2D", new Collision2D(s.collider));
                        Engine.Send(s.collider.gameObject, "OnCollisionEnter2D", new Collision2D(ball));
                    }
                }
                else if (depth < -Touch)
                {
                    // No OnCollisionStay2D or OnCollisionExit2D is sent here, and no
                    // OnTriggerStay2D. Unity sends all three.
                    touching.Remove(pair);
                }
            }
        }

        private static float Bounciness(Collider2D c) => c.sharedMaterial is null ? 0f : c.sharedMaterial.bounciness;

        private static float CircleDepth(Vector3 center, float radius, Shape s, out Vector2 normal)
        {
            float dx = center.x - s.center.x, dy = center.y - s.center.y;
            float distance = (float)Math.Sqrt(dx * dx + dy * dy);
            normal = distance > 1e-6f ? new Vector2(dx / distance, dy / distance) : new Vector2(0f, 1f);
            return radius + s.radius - distance;
        }

        private static float BoxDepth(Vector3 center, float radius, Shape s, out Vector2 normal)
        {
            Vector3 local = (center - s.center).Turned(-s.angle);
            float depth;
            Vector3 n;
            if (Math.Abs(local.x) <= s.half.x && Math.Abs(local.y) <= s.half.y)
            {
                float dx = s.half.x - Math.Abs(local.x), dy = s.half.y - Math.Abs(local.y);
                n = dx < dy ? new Vector3(local.x < 0f ? -1f : 1f, 0f, 0f) : new Vector3(0f, local.y < 0f ? -1f : 1f, 0f);
                depth = radius + Math.Min(dx, dy);
            }
            else
            {
                float qx = Math.Clamp(local.x, -s.half.x, s.half.x), qy = Math.Clamp(local.y, -s.half.y, s.half.y);
                float ex = local.x - qx, ey = local.y - qy;
                float distance = (float)Math.Sqrt(ex * ex + ey * ey);
                n = new Vector3(ex / distance, ey / distance, 0f);
                depth = radius - distance;
            }
            n = n.Turned(s.angle);
            normal = new Vector2(n.x, n.y);
            return depth;
        }
    }
}
