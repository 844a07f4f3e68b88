// A plain stand-in for the Unity engine, not the engine: boxes that fall, rest and report contacts.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
    public class Rigidbody2D : Component {
        public float gravityScale = 1;
        internal float velocity;
    }

    public class Collider2D : Behaviour {
        public bool isTrigger;

        internal float Overlap(Collider2D other, int axis) {
            Vector3 a = transform.position, b = other.transform.position;
            Vector3 s = transform.localScale, t = other.transform.localScale;
            float p = axis == 0 ? a.x : a.y, q = axis == 0 ? b.x : b.y;
            float half = (axis == 0 ? s.x + t.x : s.y + t.y) / 2;
            return half - System.Math.Abs(p - q);
        }
        internal bool Hits(Collider2D other) {
            return Overlap(other, 0) > 0.05f && Overlap(other, 1) > 0;
        }
        internal bool Touches(Collider2D other) {
            return Overlap(other, 0) > 0.05f && Overlap(other, 1) >= 0;
        }
    }

    public class Collision2D {
        public GameObject gameObject;
    }

    public static class Physics2D {
        static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();

        public static Collider2D OverlapPoint(Vector2 point) {
            return Object.FindObjectsOfType<Collider2D>().FirstOrDefault(c =>
                System.Math.Abs(point.x - c.transform.position.x) <= c.transform.localScale.x / 2 &&
                System.Math.Abs(point.y - c.transform.position.y) <= c.transform.localScale.y / 2);
        }

        // Moves every body, rests it on what it lands on, then sends the messages for the pairs that first touch.
        internal static void Step(float dt) {
            Collider2D[] colliders = Object.FindObjectsOfType<Collider2D>();
            touching.RemoveWhere(p => !p.Item1.gameObject.activeInHierarchy || !p.Item2.gameObject.activeInHierarchy || !p.Item1.Touches(p.Item2));
            var entered = new List<(Collider2D, Collider2D)>();
            foreach (Rigidbody2D body in Object.FindObjectsOfType<Rigidbody2D>()) {
                Collider2D own = body.GetComponent<Collider2D>();
                if (own == null) continue;
                // Bodies here move only vertically under gravity; Unity's 2D bodies also move
                // sideways and rotate.
                body.velocity -= 9.81f * body.gravityScale * dt;
                Transform t = body.transform;
                t.position = new Vector3(t.position.x, t.position.y + body.velocity * dt, t.position.z);
                foreach (Collider2D other in colliders) {
                    if (other == own || own.isTrigger || !own.Hits(other)) continue;
                    if (!other.isTrigger && t.position.y >= other.transform.position.y) {
                        float top = other.transform.position.y + (t.localScale.y + other.transform.localScale.y) / 2;
                        t.position = new Vector3(t.position.x, top, t.position.z);
                        body.velocity = 0;
                    }
                    if (!touching.Contains((other, own)) && touching.Add((own, other))) entered.Add((own, other));
                }
            }
            foreach ((Collider2D own, Collider2D other) in entered) {
                if (other.isTrigger) {
                    // Only the trigger's object gets OnTriggerEnter2D here; Unity also sends it to
                    // the other collider's object.
                    Host.Send(other.gameObject, "OnTriggerEnter2D", own);
                } else {
                    Host.Send(own.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = other.gameObject });
                    Host.Send(other.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = own.gameObject });
                }
            }
        }
    }
}
