// Plain stand-in for the Unity engine, not Unity's code: box colliders as axis-aligned boxes, wheel
// colliders and rigidbodies as plain fields that a host sets in place of the physics solver, and
// raycasts against the boxes.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = new Vector3(1, 1, 1);

        internal bool Overlaps(BoxCollider other)
        {
            Vector3 d = transform.position + center - other.transform.position - other.center;
            return Math.Abs(d.x) * 2 < size.x + other.size.x && Math.Abs(d.y) * 2 < size.y + other.size.y
                && Math.Abs(d.z) * 2 < size.z + other.size.z;
        }

        // The distance at which the ray enters the box, or -1 when it misses or starts inside.
        internal float Enter(Vector3 origin, Vector3 direction)
        {
            Vector3 c = transform.position + center;
            float[] o = { origin.x - c.x, origin.y - c.y, origin.z - c.z };
            float[] d = { direction.x, direction.y, direction.z };
            float[] half = { size.x / 2, size.y / 2, size.z / 2 };
            float near = float.NegativeInfinity;
            float far = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0)
                {
                    if (Math.Abs(o[i]) > half[i])
                    {
                        return -1;
                    }
                    continue;
                }
                float t1 = (-half[i] - o[i]) / d[i];
                float t2 = (half[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near >= 0 && near <= far ? near : -1;
        }
    }

    public class WheelCollider : Collider
    {
        public float steerAngle;
        public float motorTorque;
        public float brakeTorque;
        public float rpm;
        public float radius = 0.5f;
    }

    public class Rigidbody : Component
    {
        public Vector3 centerOfMass;
        public Vector3 velocity;
    }

    public class Collision
    {
        public GameObject gameObject;
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public static class Physics
    {
        // The nearest active box that the ray enters within maxDistance; never one it starts inside.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            direction = direction * (1 / direction.magnitude);
            float nearest = maxDistance;
            foreach (BoxCollider box in Engine.Boxes())
            {
                float enter = box.Enter(origin, direction);
                if (enter >= 0 && enter <= nearest)
                {
                    nearest = enter;
                    hitInfo.transform = box.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
