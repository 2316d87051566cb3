// Stands in for the Unity engine: every collider is an axis-aligned box around its object's position.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true, isTrigger;
        public Vector3 size = new Vector3(1, 1, 1);

        internal static float Axis(Vector3 v, int axis) => axis == 0 ? v.x : axis == 1 ? v.y : v.z;

        internal float Low(int axis) => Axis(transform.position, axis) - Axis(size, axis) / 2;

        internal float High(int axis) => Axis(transform.position, axis) + Axis(size, axis) / 2;

        internal bool Overlaps(Collider other, int axis, float margin) => Low(axis) - margin < other.High(axis) && other.Low(axis) - margin < High(axis);

        internal bool Touches(Collider other) => Enumerable.Range(0, 3).All(axis => Overlaps(other, axis, 0.05f));

        internal bool Solid => enabled && !isTrigger;

        internal IEnumerable<Collider> Solids() => SceneManager.Colliders().Where(c => c != this && c.Solid);
    }

    public class BoxCollider : Collider
    {
    }

    public class CharacterController : Collider
    {
        /// <summary>
        /// Computed from the boxes each time it is read; Unity's reports whether the last Move
        /// touched ground.
        /// </summary>
        public bool isGrounded => Solids().Any(c => c.Overlaps(this, 0, -0.01f) && Math.Abs(c.High(1) - Low(1)) <= 0.05f);

        // As Unity's does, the controller first steps out of a solid box that moved into it, the shortest way,
        // then stops at a solid box in its way, axis by axis.
        public void Move(Vector3 motion)
        {
            foreach (var c in Solids().Where(c => c.Overlaps(this, 0, -0.01f) && c.Overlaps(this, 1, -0.01f)))
            {
                var ways = new[] { new Vector3(c.High(0) - Low(0), 0), new Vector3(c.Low(0) - High(0), 0), new Vector3(0, c.High(1) - Low(1)), new Vector3(0, c.Low(1) - High(1)) };
                transform.position = transform.position.Plus(ways.OrderBy(v => Math.Abs(v.x + v.y)).First(), 1);
            }
            // motion.z is dropped; Unity's Move moves along all three axes.
            var step = new[] { motion.x, motion.y };
            for (int axis = 0; axis < 2; axis++)
            {
                foreach (var c in Solids().Where(c => c.Overlaps(this, 1 - axis, -0.05f)))
                {
                    if (step[axis] > 0 && c.Low(axis) > High(axis) - 0.01f) step[axis] = Math.Min(step[axis], c.Low(axis) - High(axis));
                    if (step[axis] < 0 && c.High(axis) < Low(axis) + 0.01f) step[axis] = Math.Max(step[axis], c.High(axis) - Low(axis));
                }
                transform.position = transform.position.Plus(axis == 0 ? new Vector3(step[0], 0) : new Vector3(0, step[1]), 1);
            }
        }
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance) => Raycast(origin, direction, out _, maxDistance);

        // The nearest enabled, solid box that the ray enters within maxDistance; a box holding the origin is passed over.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = default;
            float nearest = maxDistance;
            // Triggers are never hit here; Unity's Raycast hits them by default.
            foreach (var c in SceneManager.Colliders().Where(c => c.Solid))
            {
                float enter = 0, exit = float.MaxValue;
                bool inside = true;
                for (int axis = 0; axis < 3; axis++)
                {
                    float o = Collider.Axis(origin, axis), d = Collider.Axis(direction, axis), low = c.Low(axis), high = c.High(axis);
                    inside &= o >= low && o <= high;
                    if (d == 0)
                    {
                        if (o < low || o > high) exit = -1;
                        continue;
                    }
                    float toLow = (low - o) / d, toHigh = (high - o) / d;
                    enter = Math.Max(enter, Math.Min(toLow, toHigh));
                    exit = Math.Min(exit, Math.Max(toLow, toHigh));
                }
                if (!inside && enter <= exit && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.collider = c;
                }
            }
            return hitInfo.collider;
        }
    }
}
