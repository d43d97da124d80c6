// Stand-in for Unity's physics: Collider, BoxCollider, SphereCollider, Rigidbody, RaycastHit,
// QueryTriggerInteraction, LayerMask and the Physics queries. No engine: the queries answer
// "nothing hit" unless a test (or the player) sets Physics.RaycastHandler or Physics.Overlapping.
// Own code, written from the project's callers.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum QueryTriggerInteraction
    {
        UseGlobal,
        Ignore,
        Collide
    }

    public class Collider : Component
    {
        [SerializeField]
        private bool enabled_ = true;

        [SerializeField]
        private bool isTrigger_;

        public bool enabled
        {
            get { return enabled_; }
            set { enabled_ = value; }
        }

        public bool isTrigger
        {
            get { return isTrigger_; }
            set { isTrigger_ = value; }
        }

        /// <summary>The world-space box around the collider; a point at the object here.</summary>
        public virtual Bounds bounds
        {
            get { return new Bounds(transform.position, Vector3.zero); }
        }
    }

    public class BoxCollider : Collider
    {
        [SerializeField]
        private Vector3 center_ = Vector3.zero;

        [SerializeField]
        private Vector3 size_ = Vector3.one;

        /// <summary>The box's centre in the object's local space.</summary>
        public Vector3 center
        {
            get { return center_; }
            set { center_ = value; }
        }

        /// <summary>The box's size in the object's local space.</summary>
        public Vector3 size
        {
            get { return size_; }
            set { size_ = value; }
        }

        /// <summary>The world-space box around the eight transformed corners.</summary>
        public override Bounds bounds
        {
            get
            {
                var half = size_ * 0.5f;
                var result = new Bounds(transform.TransformPoint(center_), Vector3.zero);
                for (int i = 0; i < 8; ++i)
                {
                    var corner = new Vector3(
                        (i & 1) == 0 ? -half.x : half.x,
                        (i & 2) == 0 ? -half.y : half.y,
                        (i & 4) == 0 ? -half.z : half.z);
                    result.Encapsulate(transform.TransformPoint(center_ + corner));
                }
                return result;
            }
        }
    }

    public class SphereCollider : Collider
    {
        [SerializeField]
        private float radius_ = 0.5f;

        /// <summary>The radius in the object's local space.</summary>
        public float radius
        {
            get { return radius_; }
            set { radius_ = value; }
        }

        /// <summary>A cube around the sphere, scaled by the object's largest scale.</summary>
        public override Bounds bounds
        {
            get
            {
                var scale = transform.lossyScale;
                var worldRadius = radius_ * Mathf.Max(Mathf.Abs(scale.x), Mathf.Abs(scale.y), Mathf.Abs(scale.z));
                return new Bounds(transform.TransformPoint(Vector3.zero), Vector3.one * (2f * worldRadius));
            }
        }
    }

    /// <summary>Stores its state; nothing moves it.</summary>
    public class Rigidbody : Component
    {
        [SerializeField]
        private bool isKinematic_;

        [SerializeField]
        private bool freezeRotation_;

        public bool isKinematic
        {
            get { return isKinematic_; }
            set { isKinematic_ = value; }
        }

        public bool freezeRotation
        {
            get { return freezeRotation_; }
            set { freezeRotation_ = value; }
        }

        public Vector3 velocity { get; set; }

        public Vector3 angularVelocity { get; set; }
    }

    /// <summary>A ray's hit; a test's RaycastHandler builds one with the settable members.</summary>
    public struct RaycastHit
    {
        public Collider collider { get; set; }

        public Transform transform
        {
            get { return collider == null ? null : collider.transform; }
        }

        public Vector3 point { get; set; }

        public Vector3 normal { get; set; }

        public float distance { get; set; }
    }

    /// <summary>
    /// A set of layers, one bit a layer. The layer names are fixed: Unity's built-in ones and the
    /// project's own (those src passes to NameToLayer), numbered from 8 upwards.
    /// </summary>
    public struct LayerMask
    {
        private static readonly string[] names_ = BuildNames();

        [SerializeField]
        private int m_Mask;

        public static implicit operator int(LayerMask mask)
        {
            return mask.m_Mask;
        }

        /// <summary>The layer's number, or -1 for a name that is not a layer.</summary>
        public static int NameToLayer(string layerName)
        {
            return Array.IndexOf(names_, layerName);
        }

        private static string[] BuildNames()
        {
            var names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            var projectLayers = new[]
            {
                "Cursor",
                "Dashboard",
                "DeviceHandle",
                "DeviceHelpOverlayLeft",
                "DeviceHelpOverlayLeftGrip",
                "DeviceHelpOverlayLeftMode",
                "DeviceHelpOverlayLeftTrigger",
                "DeviceHelpOverlayRight",
                "DeviceHelpOverlayRightGrip",
                "DeviceHelpOverlayRightMode",
                "DeviceHelpOverlayRightTrigger",
                "HelpOverlay",
                "Interactable",
                "Meterbridge",
                "Minimap",
                "MinimapSource",
                "RoompresetList",
                "SourceList",
                "Timeline",
                "VRUI"
            };
            for (int i = 0; i < projectLayers.Length; ++i)
            {
                names[8 + i] = projectLayers[i];
            }
            return names;
        }
    }

    /// <summary>
    /// The physics queries, without an engine. A raycast asks RaycastHandler (null: nothing hit).
    /// The overlap queries answer with the colliders in Overlapping, whatever the shape asked
    /// about, keeping those that are alive, enabled, on an active object and on a layer of the mask
    /// (and not triggers when triggers are ignored).
    /// </summary>
    public static class Physics
    {
        /// <summary>
        /// Test hook: given (origin, direction, maxDistance, layerMask), the hit, or null for a miss.
        /// </summary>
        public static Func<Vector3, Vector3, float, int, RaycastHit?> RaycastHandler { get; set; }

        /// <summary>Test hook: the colliders that every overlap query finds.</summary>
        public static List<Collider> Overlapping { get; } = new List<Collider>();

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            var hit = RaycastHandler == null ? null : RaycastHandler(origin, direction, maxDistance, layerMask);
            hitInfo = hit ?? default(RaycastHit);
            return hit.HasValue;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            return Overlaps(layerMask, QueryTriggerInteraction.UseGlobal).ToArray();
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Fill(results, Overlaps(layerMask, queryTriggerInteraction));
        }

        public static int OverlapBoxNonAlloc(Vector3 center, Vector3 halfExtents, Collider[] results, Quaternion orientation, int mask)
        {
            return Fill(results, Overlaps(mask, QueryTriggerInteraction.UseGlobal));
        }

        private static IEnumerable<Collider> Overlaps(int layerMask, QueryTriggerInteraction triggers)
        {
            return Overlapping.Where(c => c != null
                && c.enabled
                && c.gameObject.activeInHierarchy
                && (layerMask & (1 << c.gameObject.layer)) != 0
                && !(c.isTrigger && triggers == QueryTriggerInteraction.Ignore)).ToList();
        }

        /// <summary>Writes as many as fit; the rest of the buffer keeps what it held.</summary>
        private static int Fill(Collider[] results, IEnumerable<Collider> found)
        {
            var count = 0;
            foreach (var collider in found)
            {
                if (count == results.Length)
                {
                    break;
                }
                results[count++] = collider;
            }
            return count;
        }
    }
}
