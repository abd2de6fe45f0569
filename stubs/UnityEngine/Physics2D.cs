// A stand-in for the Unity engine, written from the scripts' calls: plain 2D physics with
// axis-aligned boxes, gravity, resting on ground, and enter messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Runs one physics step per call, tracking touching collider pairs between calls so each
    /// contact's enter messages are sent once.
    /// </summary>
    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float gravityScale = 1f;

        // Mass is 1.
        public void AddForce(Vector2 force, ForceMode2D mode) =>
            velocity = velocity + force * (mode == ForceMode2D.Impulse ? 1f : Time.deltaTime);
    }

    public class Collider2D : Component
    {
        public Vector2 size = new Vector2(1f, 1f);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Physics2D
    {
        static HashSet<(Collider2D, Collider2D)> contacts = new HashSet<(Collider2D, Collider2D)>();

        static bool Touch(Collider2D a, Collider2D b) =>
            System.Math.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2 + 1e-4f &&
            System.Math.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2 + 1e-4f;

        // Each body falls and moves; a solid one coming down onto a solid collider with no body
        // rests on top of it. Then each pair that starts to touch gets its enter messages.
        internal static void Step()
        {
            var active = Engine.objects.Where(o => o.activeSelf).ToList();
            var colliders = active.SelectMany(o => o.components.OfType<Collider2D>()).ToList();
            foreach (var body in active.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                // Gravity here is a fixed 9.81 downward, scaled by gravityScale, unlike Unity,
                // which reads it from the settable Physics2D.gravity.
                body.velocity.y -= 9.81f * body.gravityScale * Time.deltaTime;
                body.transform.position += (Vector3)body.velocity * Time.deltaTime;
                var own = body.GetComponent<Collider2D>();
                if (own == null || own.isTrigger || body.velocity.y > 0f) continue;
                foreach (var ground in colliders.Where(g => !g.isTrigger && g.GetComponent<Rigidbody2D>() == null && Touch(own, g)))
                {
                    body.transform.position.y = ground.transform.position.y + (ground.size.y + own.size.y) / 2;
                    body.velocity.y = 0f;
                }
            }
            var touching = new HashSet<(Collider2D, Collider2D)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, b) = (colliders[i], colliders[j]);
                    if ((a.GetComponent<Rigidbody2D>() == null && b.GetComponent<Rigidbody2D>() == null) || !Touch(a, b)) continue;
                    touching.Add((a, b));
                    if (contacts.Contains((a, b))) continue;
                    Enter(a, b);
                    Enter(b, a);
                }
            contacts = touching;
        }

        static void Enter(Collider2D self, Collider2D other)
        {
            // This stub sends only enter messages; Unity also sends Stay and Exit messages.
            if (self.isTrigger || other.isTrigger) self.gameObject.SendMessage("OnTriggerEnter2D", other);
            else self.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
        }
    }
}
