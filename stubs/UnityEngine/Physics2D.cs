// Stand-in for the Unity engine: plain 2D physics with boxes, gravity and contact messages. It is
// not Unity's physics; it only does the work that the game's scripts rely on.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1;

        /// <summary>Unity's default force mode: the force acts for one physics step on a mass of 1.</summary>
        public void AddForce(Vector2 force) => velocity += force * Time.fixedDeltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;

        /// <summary>
        /// The size is used as set, unlike Unity, where a collider's bounds also grow with the
        /// transform's scale and shift with the collider's offset.
        /// </summary>
        public Bounds bounds => new Bounds { center = transform.position, size = ((BoxCollider2D)this).size };
    }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct ContactPoint2D
    {
        public Vector2 point;
    }

    public class Collision2D
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public ContactPoint2D[] contacts;
    }

    public struct LayerMask
    {
        public int value;

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public static class Physics2D
    {
        private const float gravity = 9.81f;
        // Colliders this close count as touching, so a body resting on another stays in contact.
        private const float contactOffset = 0.01f;
        private static HashSet<(Collider2D, Collider2D, bool)> touching = new HashSet<(Collider2D, Collider2D, bool)>();

        /// <summary>The first collider on those layers, triggers included, within radius of the point.</summary>
        public static Collider2D OverlapCircle(Vector2 point, float radius, int layerMask) =>
            Object.FindObjectsOfType<Collider2D>().FirstOrDefault(collider =>
                (layerMask & (1 << collider.gameObject.layer)) != 0 && Vector3.Distance(point, Closest(collider.bounds, point)) <= radius);

        /// <summary>Moves the bodies, pushes solid colliders apart, then tells who started and stopped touching.</summary>
        internal static void Step(float deltaTime)
        {
            Rigidbody2D[] bodies = Object.FindObjectsOfType<Rigidbody2D>();
            foreach (Rigidbody2D body in bodies)
            {
                body.velocity += new Vector2(0, -gravity * body.gravityScale * deltaTime);
                body.transform.position += (Vector3)(body.velocity * deltaTime);
            }

            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            foreach (Rigidbody2D body in bodies)
                foreach (Collider2D own in body.GetComponents<Collider2D>().Where(c => !c.isTrigger))
                    foreach (Collider2D other in colliders.Where(c => !c.isTrigger && c.gameObject != body.gameObject))
                        PushOut(body, own.bounds, other.bounds);

            HashSet<(Collider2D, Collider2D, bool)> now = new HashSet<(Collider2D, Collider2D, bool)>();
            for (int i = 0; i < colliders.Length; i++)
                for (int j = i + 1; j < colliders.Length; j++)
                {
                    Collider2D a = colliders[i], b = colliders[j];
                    Vector2 overlap = Overlap(a.bounds, b.bounds, contactOffset);
                    if (overlap.x > 0 && overlap.y > 0 && a.gameObject != b.gameObject && (a.GetComponent<Rigidbody2D>() || b.GetComponent<Rigidbody2D>()))
                        now.Add((a, b, a.isTrigger || b.isTrigger));
                }
            // Only Enter and Exit messages are sent; Unity also sends OnCollisionStay2D and
            // OnTriggerStay2D on each step that a contact lasts.
            foreach ((Collider2D, Collider2D, bool) pair in now.Except(touching))
                Tell(pair, "Enter");
            foreach ((Collider2D, Collider2D, bool) pair in touching.Except(now))
                Tell(pair, "Exit");
            touching = now;
        }

        private static Vector2 Overlap(Bounds a, Bounds b, float margin) => new Vector2(
            (a.size.x + b.size.x) / 2 + margin - Mathf.Abs(a.center.x - b.center.x),
            (a.size.y + b.size.y) / 2 + margin - Mathf.Abs(a.center.y - b.center.y));

        /// <summary>Moves the body out along the shallower axis and stops its velocity into the other.</summary>
        private static void PushOut(Rigidbody2D body, Bounds own, Bounds other)
        {
            // This only moves the body and zeroes its speed toward the other box, with no friction
            // or bounciness, which Unity's solver applies from the colliders' materials.
            Vector2 depth = Overlap(own, other, 0);
            if (depth.x <= 0 || depth.y <= 0)
                return;
            if (depth.x < depth.y)
            {
                float side = own.center.x < other.center.x ? -1 : 1;
                body.transform.position += new Vector3(side * depth.x, 0);
                if (body.velocity.x * side < 0)
                    body.velocity.x = 0;
            }
            else
            {
                float side = own.center.y < other.center.y ? -1 : 1;
                body.transform.position += new Vector3(0, side * depth.y);
                if (body.velocity.y * side < 0)
                    body.velocity.y = 0;
            }
        }

        private static Vector3 Closest(Bounds box, Vector3 point) => new Vector3(
            System.Math.Clamp(point.x, box.min.x, box.max.x), System.Math.Clamp(point.y, box.min.y, box.max.y));

        private static void Tell((Collider2D a, Collider2D b, bool trigger) pair, string phase)
        {
            if (pair.trigger)
            {
                PlayerLoop.Message(pair.a.gameObject, "OnTrigger" + phase + "2D", pair.b);
                PlayerLoop.Message(pair.b.gameObject, "OnTrigger" + phase + "2D", pair.a);
                return;
            }
            // The contact lies in the middle of the area where the two boxes touch.
            Bounds a = pair.a.bounds, b = pair.b.bounds;
            Vector2 point = new Vector2(
                (System.Math.Max(a.min.x, b.min.x) + System.Math.Min(a.max.x, b.max.x)) / 2,
                (System.Math.Max(a.min.y, b.min.y) + System.Math.Min(a.max.y, b.max.y)) / 2);
            ContactPoint2D[] contacts = { new ContactPoint2D { point = point } };
            PlayerLoop.Message(pair.a.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = pair.b.gameObject, contacts = contacts });
            PlayerLoop.Message(pair.b.gameObject, "OnCollision" + phase + "2D", new Collision2D { gameObject = pair.a.gameObject, contacts = contacts });
        }
    }
}
