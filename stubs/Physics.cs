// Stand-in for Unity's physics: axis-aligned boxes (rotation ignored), gravity, impulses and constraints on
// rigidbodies, solid boxes landing on solid boxes, and the trigger messages.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Impulse }

    [Flags]
    public enum RigidbodyConstraints
    {
        None = 0, FreezePositionX = 2, FreezePositionZ = 8, FreezeRotation = 112
    }

    public class Rigidbody : Component
    {
        public RigidbodyConstraints constraints;
        public Vector3 velocity;

        /// <summary>An impulse on a body of mass 1.</summary>
        public void AddForce(float x, float y, float z, ForceMode mode) => velocity += new Vector3(x, y, z);
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center, size = new Vector3(1, 1, 1);

        internal Vector3 min => transform.position + center - size * 0.5f;
        internal Vector3 max => transform.position + center + size * 0.5f;
    }

    static class Physics
    {
        static HashSet<(BoxCollider, BoxCollider)> touching = new HashSet<(BoxCollider, BoxCollider)>();

        internal static void Step(float dt)
        {
            var boxes = Object.Live<BoxCollider>().Where(c => c.enabled).ToList();
            // Lowest first, so a stack settles in one step.
            foreach (var body in Object.Live<Rigidbody>().OrderBy(b => b.transform.position.y))
            {
                var v = body.velocity;
                v.y -= 9.81f * dt;
                if (body.constraints.HasFlag(RigidbodyConstraints.FreezePositionX)) v.x = 0;
                if (body.constraints.HasFlag(RigidbodyConstraints.FreezePositionZ)) v.z = 0;
                var move = v * dt;
                var box = body.GetComponent<BoxCollider>();
                // Solids here only stop a fall onto a box below, whereas Unity also blocks
                // sideways and upward contact.
                if (move.y < 0 && boxes.Contains(box) && !box.isTrigger)
                    foreach (var other in boxes.Where(o => o != box && !o.isTrigger && Across(box, o)))
                    {
                        float bottom = box.min.y, top = other.max.y;
                        if (top <= bottom + 0.001f && top > bottom + move.y)
                        {
                            // It rests on the box, and falls with it when that box falls.
                            move.y = top - bottom;
                            v.y = other.GetComponent<Rigidbody>()?.velocity.y ?? 0;
                        }
                    }
                body.velocity = v;
                body.transform.position += move;
            }

            var now = new HashSet<(BoxCollider, BoxCollider)>();
            for (int i = 0; i < boxes.Count; i++)
                for (int j = i + 1; j < boxes.Count; j++)
                {
                    var (a, b) = (boxes[i], boxes[j]);
                    // Unlike Unity, which sends trigger messages only when one of the two objects
                    // has a Rigidbody and also sends OnTriggerExit, this stub messages every
                    // overlapping pair that includes a trigger and sends no exit message.
                    if (!(a.isTrigger || b.isTrigger) || !Across(a, b) || a.max.y <= b.min.y || b.max.y <= a.min.y) continue;
                    now.Add((a, b));
                    if (!touching.Contains((a, b))) Message(a, b, "OnTriggerEnter");
                    Message(a, b, "OnTriggerStay");
                }
            touching = now;
        }

        /// <summary>True when the two boxes overlap on x and z.</summary>
        static bool Across(BoxCollider a, BoxCollider b) =>
            a.min.x < b.max.x && b.min.x < a.max.x && a.min.z < b.max.z && b.min.z < a.max.z;

        static void Message(BoxCollider a, BoxCollider b, string message)
        {
            Engine.Send(a.gameObject, message, b);
            Engine.Send(b.gameObject, message, a);
        }
    }
}
