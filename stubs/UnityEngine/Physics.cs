// A stand-in for the Unity engine: sphere colliders on a floor at y = 0, simple bodies and straight-line navigation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>Every collider is a sphere at its transform's position.</summary>
    public class Collider : Behaviour
    {
        internal float size = 0.5f;

        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public float radius { get => size; set => size = value; }
    }

    public class CharacterController : Collider
    {
        List<Collider> inside = new List<Collider>();

        public float radius { get => size; set => size = value; }
        public bool isGrounded { get; private set; }

        /// <summary>Moves, never below the floor, and enters the triggers it now overlaps.</summary>
        public void Move(Vector3 motion)
        {
            Vector3 p = transform.position + motion;
            isGrounded = p.y <= 0;
            if (isGrounded)
            {
                p.y = 0;
            }
            transform.position = p;
            List<Collider> now = Physics.OverlapSphere(p, size).Where(c => c.isTrigger && c != this).ToList();
            foreach (Collider trigger in now.Except(inside).ToArray())
            {
                trigger.gameObject.SendMessage("OnTriggerEnter", this);
            }
            inside = now;
        }
    }

    public enum ForceMode
    {
        Impulse = 1
    }

    /// <summary>A body of mass 1: moves by its velocity under gravity and stops on the floor.</summary>
    public class Rigidbody : Component
    {
        Vector3 velocity;

        /// <summary>An impulse: the velocity gains force / mass.</summary>
        public void AddForce(Vector3 force, ForceMode mode)
        {
            velocity += force;
        }

        internal override void Tick()
        {
            velocity.y -= 9.81f * Time.deltaTime;
            Vector3 p = transform.position + velocity * Time.deltaTime;
            if (p.y <= 0)
            {
                p.y = 0;
                velocity = Vector3.zero;
            }
            transform.position = p;
        }
    }

    public struct LayerMask
    {
        int mask;

        public static implicit operator int(LayerMask layerMask) => layerMask.mask;
        public static implicit operator LayerMask(int intVal) => new LayerMask { mask = intVal };
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        /// <summary>The colliders whose sphere meets the given one.</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
        {
            return Colliders(layerMask).Where(c => Vector3.Distance(c.transform.position, position) <= radius + c.size).ToArray();
        }

        /// <summary>The nearest collider that the sphere meets while moving along the ray up to maxDistance.</summary>
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 d = direction.normalized;
            foreach (Collider c in Colliders(layerMask))
            {
                Vector3 to = c.transform.position - origin;
                float along = Vector3.Dot(to, d);
                float reach = radius + c.size;
                float off = reach * reach - (Vector3.Dot(to, to) - along * along);
                if (off < 0 || along + MathF.Sqrt(off) < 0)
                {
                    continue;
                }
                float distance = Math.Max(0, along - MathF.Sqrt(off));
                if (distance <= maxDistance && (hitInfo.collider == null || distance < hitInfo.distance))
                {
                    hitInfo = new RaycastHit { collider = c, distance = distance };
                }
            }
            return hitInfo.collider != null;
        }

        static IEnumerable<Collider> Colliders(int layerMask)
        {
            return Object.FindObjectsOfType<Collider>().Where(c => c.enabled && (layerMask & (1 << c.gameObject.layer)) != 0);
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>The whole floor is the nav mesh: the agent walks straight to its destination.</summary>
    public class NavMeshAgent : Behaviour
    {
        Vector3? target;

        public float speed { get; set; } = 3.5f;
        public bool isStopped { get; set; }
        public int avoidancePriority { get; set; } = 50;
        public bool isOnNavMesh => enabled && gameObject.activeInHierarchy;

        public Vector3 destination
        {
            get => target ?? transform.position;
            set => target = value;
        }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        /// <summary>Moves at once and drops the path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            target = null;
            return true;
        }

        internal override void Tick()
        {
            if (target == null || isStopped)
            {
                return;
            }
            Vector3 way = target.Value - transform.position;
            float step = speed * Time.deltaTime;
            if (way.x != 0 || way.z != 0)
            {
                transform.rotation = Quaternion.LookRotation(new Vector3(way.x, 0, way.z));
            }
            transform.position = way.magnitude <= step ? target.Value : transform.position + way.normalized * step;
        }
    }

    /// <summary>Only its enabled flag.</summary>
    public class NavMeshObstacle : Behaviour
    {
    }
}
