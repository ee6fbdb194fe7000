// Stand-in for the Unity engine: colliders as axis-aligned boxes, contacts, raycasts, the character controller and the nav agent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        static int lastId;
        internal int id = ++lastId;
        public bool enabled = true;
        public bool isTrigger;
        /// <summary>Host side: the box's size around the object's position.</summary>
        public Vector3 size = new Vector3(1, 1, 1);

        /// <summary>
        /// The box stays aligned with the world axes and ignores rotation and localScale, for
        /// MeshCollider too. Unity's colliders turn and scale with their transform.
        /// </summary>
        internal virtual Vector3 HalfSize => size / 2;
        internal bool Live => enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.isPrefab && !gameObject.destroyed;
        internal override void Cloned() => id = ++lastId;

        internal bool Overlaps(Vector3 center, Vector3 half, Collider other)
        {
            Vector3 otherCenter = other.transform.position, otherHalf = other.HalfSize;
            for (int axis = 0; axis < 3; axis++)
                if (Math.Abs(center[axis] - otherCenter[axis]) >= half[axis] + otherHalf[axis])
                    return false;
            return true;
        }
    }

    public class BoxCollider : Collider { }

    public class MeshCollider : Collider { }

    /// <summary>
    /// This body is empty, so nothing here falls or takes forces, unlike Unity's Rigidbody.
    /// </summary>
    public class Rigidbody : Component { }

    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    public class Collision
    {
        internal Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public class ControllerColliderHit
    {
        internal Collider collider;
        public GameObject gameObject => collider.gameObject;
    }

    public struct RaycastHit
    {
        /// <summary>
        /// Only the normal is filled in here. Unity's hit also reports point, distance and
        /// collider.
        /// </summary>
        public Vector3 normal;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };
    }

    public class CharacterController : Collider
    {
        const float Gravity = 9.81f;
        /// <summary>
        /// slopeLimit is never read here, so any slope or box top can be climbed. Unity's
        /// controller stops at steeper slopes.
        /// </summary>
        public float height = 2f, radius = 0.5f, slopeLimit = 45f;
        public bool isGrounded { get; private set; }
        public CollisionFlags collisionFlags { get; private set; }
        float fallSpeed;

        internal override Vector3 HalfSize => new Vector3(radius, Math.Max(height / 2, radius), radius);

        /// <summary>Moves by motion, stopping on solid boxes, one axis at a time, height first.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            var solids = Physics.Live().Where(c => !c.isTrigger && c.transform.root != transform.root).ToList();
            Vector3 position = transform.position, half = HalfSize;
            foreach (var solid in solids.Where(s => Overlaps(position, half, s) && position.y >= s.transform.position.y))
                position.y = solid.transform.position.y + solid.HalfSize.y + half.y;
            var flags = CollisionFlags.None;
            var touched = new List<Collider>();
            foreach (int axis in new[] { 1, 0, 2 })
            {
                float delta = motion[axis];
                if (delta == 0)
                    continue;
                var next = position;
                next[axis] += delta;
                var target = next;
                foreach (var solid in solids.Where(s => !Overlaps(position, half, s) && Overlaps(target, half, s)))
                {
                    float face = solid.transform.position[axis] + (delta > 0 ? -1 : 1) * solid.HalfSize[axis];
                    next[axis] = delta > 0 ? Math.Min(next[axis], face - half[axis]) : Math.Max(next[axis], face + half[axis]);
                    flags |= axis != 1 ? CollisionFlags.Sides : delta > 0 ? CollisionFlags.Above : CollisionFlags.Below;
                    touched.Add(solid);
                }
                position = next;
            }
            transform.position = position;
            isGrounded = flags.HasFlag(CollisionFlags.Below);
            collisionFlags = flags;
            foreach (var solid in touched.Distinct())
                Engine.SendToObject(gameObject, "OnControllerColliderHit", new ControllerColliderHit { collider = solid });
            return flags;
        }

        /// <summary>Moves at the given horizontal speed for this frame and falls under gravity.</summary>
        public bool SimpleMove(Vector3 speed)
        {
            fallSpeed = isGrounded ? Gravity * Time.deltaTime : fallSpeed + Gravity * Time.deltaTime;
            Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime + Vector3.down * fallSpeed * Time.deltaTime);
            return isGrounded;
        }
    }

    public static class Physics
    {
        static HashSet<(int, int)> touching = new HashSet<(int, int)>();

        internal static List<Collider> Live() =>
            Engine.Components<Collider>().Where(c => c.Live).ToList();

        internal static void Reset() => touching.Clear();

        // Two boxes that start to overlap get OnTriggerEnter if either is a trigger, else OnCollisionEnter.
        // The parts of one object (a root and its children) do not touch each other.
        internal static void Contacts()
        {
            // Any two live solid boxes get OnCollisionEnter here. Unity sends it only when at
            // least one of the pair has a Rigidbody.
            var all = Live();
            var now = new HashSet<(int, int)>();
            var entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    if (a.transform.root == b.transform.root || !a.Overlaps(a.transform.position, a.HalfSize, b))
                        continue;
                    var key = (Math.Min(a.id, b.id), Math.Max(a.id, b.id));
                    now.Add(key);
                    if (!touching.Contains(key))
                        entered.Add((a, b));
                }
            touching = now;
            foreach (var (a, b) in entered)
            {
                if (!a.Live || !b.Live)
                    continue;
                if (a.isTrigger || b.isTrigger)
                {
                    Engine.SendToObject(a.gameObject, "OnTriggerEnter", b);
                    Engine.SendToObject(b.gameObject, "OnTriggerEnter", a);
                }
                else
                {
                    Engine.SendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.SendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance) =>
            Cast(origin, direction, maxDistance, ~0, out hitInfo);

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) =>
            Cast(origin, direction, maxDistance, layerMask, out _);

        // The nearest box on the ray, skipping boxes that hold its origin, with the normal of the face it enters.
        static bool Cast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask, out RaycastHit hit)
        {
            hit = default;
            var dir = direction.normalized;
            float best = maxDistance;
            bool found = false;
            foreach (var c in Live().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
            {
                Vector3 min = c.transform.position - c.HalfSize, max = c.transform.position + c.HalfSize;
                float enter = 0, exit = float.PositiveInfinity;
                int enterAxis = -1;
                bool miss = false;
                for (int axis = 0; axis < 3 && !miss; axis++)
                {
                    if (Math.Abs(dir[axis]) < 1e-8f)
                    {
                        miss = origin[axis] <= min[axis] || origin[axis] >= max[axis];
                        continue;
                    }
                    float t1 = (min[axis] - origin[axis]) / dir[axis], t2 = (max[axis] - origin[axis]) / dir[axis];
                    if (t1 > t2)
                        (t1, t2) = (t2, t1);
                    if (t1 > enter)
                    {
                        enter = t1;
                        enterAxis = axis;
                    }
                    exit = Math.Min(exit, t2);
                    miss = enter > exit;
                }
                if (miss || enterAxis < 0 || enter > best)
                    continue;
                var normal = Vector3.zero;
                normal[enterAxis] = dir[enterAxis] > 0 ? -1 : 1;
                hit = new RaycastHit { normal = normal };
                best = enter;
                found = true;
            }
            return found;
        }
    }
}

namespace UnityEngine.AI
{
    /// <summary>Walks its object in a straight line toward the destination at its speed, unless stopped.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public bool isStopped;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        internal void Walk()
        {
            if (!hasPath || isStopped || !isActiveAndEnabled)
                return;
            var offset = destination - transform.position;
            offset.y = 0;
            // The agent moves at full speed at once and never turns its object. Unity's agent
            // accelerates, follows the navmesh and by default rotates toward its path.
            transform.position += Vector3.ClampMagnitude(offset, speed * Time.deltaTime);
        }
    }
}
