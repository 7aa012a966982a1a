// Stand-in of the Unity engine: camera projection, renderers, materials, colliders and casts,
// rigid bodies, particles and the immediate-mode GUI.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60;
        public float nearClipPlane = 0.3f;

        /// <summary>The enabled camera on an active object tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                return Player.objects.Where(o => o.tag == "MainCamera" && o.activeInHierarchy)
                    .Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);
            }
        }

        float HalfHeight(float depth) { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2) * depth; }
        static float Aspect { get { return (float)Screen.width / Screen.height; } }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformDirection(position - transform.position);
            float h = HalfHeight(local.z);
            return new Vector3(local.x / (h * Aspect) * 0.5f + 0.5f, local.y / h * 0.5f + 0.5f, local.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position)
        {
            float h = HalfHeight(position.z);
            Vector3 local = new Vector3((position.x - 0.5f) * 2 * h * Aspect, (position.y - 0.5f) * 2 * h, position.z);
            return transform.position + transform.TransformDirection(local);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = WorldToViewportPoint(position);
            return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
        }

        public Ray ScreenPointToRay(Vector3 position)
        {
            float vx = position.x / Screen.width, vy = position.y / Screen.height;
            Vector3 origin = ViewportToWorldPoint(new Vector3(vx, vy, nearClipPlane));
            return new Ray(origin, ViewportToWorldPoint(new Vector3(vx, vy, 1)) - transform.position);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material(string name) { this.name = name; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        /// <summary>
        /// Returns the shared material itself; Unity's material getter gives this renderer its own
        /// copy, so edits here reach every renderer sharing it.
        /// </summary>
        public Material material { get { return sharedMaterial; } set { sharedMaterial = value; } }

        /// <summary>Enabled, active and inside the main camera's view.</summary>
        public bool isVisible
        {
            get
            {
                Camera cam = Camera.main;
                // Only the object's pivot is tested against the main camera; Unity counts any
                // camera and uses the renderer's bounds.
                if (!enabled || !gameObject.activeInHierarchy || cam == null) return false;
                Vector3 v = cam.WorldToViewportPoint(transform.position);
                return v.z > 0 && v.x >= 0 && v.x <= 1 && v.y >= 0 && v.y <= 1;
            }
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public float distance;
        public Transform transform { get { return collider.transform; } }
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class SphereCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public float radius = 0.5f;

        internal Vector3 WorldCenter { get { return transform.TransformPoint(center); } }
        internal float WorldRadius
        {
            get { Vector3 s = transform.lossyScale; return radius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z))); }
        }
    }

    public static class Physics
    {
        static IEnumerable<SphereCollider> Colliders(int layerMask)
        {
            // Only sphere colliders can be hit; Unity's casts also hit boxes, capsules, meshes and
            // other colliders.
            return Player.objects.Where(o => o.activeInHierarchy && (layerMask & (1 << o.layer)) != 0)
                .SelectMany(o => o.components.OfType<SphereCollider>()).Where(c => c.enabled).ToList();
        }

        /// <summary>
        /// Takes every layer; Unity's default mask leaves out the Ignore Raycast layer.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, Mathf.Infinity, -1); }

        /// <summary>A ray is a capsule of no length and no radius.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return CapsuleCast(ray.origin, ray.origin, 0, ray.direction, out hit, maxDistance, layerMask);
        }

        /// <summary>Sweeps the capsule from point1 to point2 with the radius along the direction.</summary>
        public static bool CapsuleCast(Vector3 point1, Vector3 point2, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            Ray ray = new Ray(point1, direction);
            var best = Colliders(layerMask).Select(c => (c, d: SweepDistance(point1, point2, radius, ray.direction, c)))
                .Where(x => x.d >= 0 && x.d <= maxDistance).OrderBy(x => x.d).FirstOrDefault();
            hit = new RaycastHit();
            if (best.c == null) return false;
            hit.collider = best.c;
            hit.distance = best.d;
            // For a capsule the point lies on the swept line from point1, not on the collider's
            // surface as Unity reports it.
            hit.point = ray.origin + ray.direction * hit.distance;
            return true;
        }

        /// <summary>
        /// How far the segment a-b, thickened by radius, travels along the unit direction before it
        /// touches the sphere; -1 when it never does.
        /// </summary>
        static float SweepDistance(Vector3 a, Vector3 b, float radius, Vector3 direction, SphereCollider sphere)
        {
            Vector3 c = sphere.WorldCenter;
            float reach = radius + sphere.WorldRadius;
            Func<Vector3, Vector3> flat = v => v - direction * Vector3.Dot(v, direction);
            Vector3 ab = flat(b - a), ac = flat(c - a);
            float s = ab.magnitude < 1e-6f ? 0 : Mathf.Clamp01(Vector3.Dot(ac, ab) / Vector3.Dot(ab, ab));
            float off = (ac - ab * s).magnitude;
            if (off > reach) return -1;
            Vector3 q = a + (b - a) * s;
            float along = Vector3.Dot(c - q, direction), half = (float)Math.Sqrt(reach * reach - off * off);
            if (along + half < 0) return -1;
            // A shape that already overlaps the sphere at the start hits at distance 0; Unity's
            // casts do not report colliders they start inside or overlapping.
            return Math.Max(0, along - half);
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class ParticleSystem : Component
    {
        /// <summary>
        /// This stub simulates nothing for a particle system, since Player.Frame advances only
        /// ParticleEmitter, whereas Unity's particle systems emit and move particles.
        /// </summary>
        public float startSpeed = 5;
        public float emissionRate = 10;
        public bool enableEmission = true;
    }

    public struct Particle
    {
        public Vector3 position, velocity;
        public float energy, size;
        public Color color;
    }

    /// <summary>The legacy emitter: emits particles whose energy falls by time until they die.</summary>
    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float minEnergy = 3, maxEnergy = 3, minEmission = 50, maxEmission = 50, minSize = 0.1f, maxSize = 0.1f;
        public Vector3 worldVelocity;
        Particle[] live = new Particle[0];
        float owed;

        public Particle[] particles { get { return (Particle[])live.Clone(); } set { live = (Particle[])value.Clone(); } }
        public int particleCount { get { return live.Length; } }

        internal void Advance(float deltaTime)
        {
            List<Particle> next = new List<Particle>();
            foreach (Particle p in live)
            {
                Particle q = p;
                q.energy -= deltaTime;
                q.position += q.velocity * deltaTime;
                if (q.energy > 0) next.Add(q);
            }
            if (emit)
            {
                owed += (minEmission + Random.value * (maxEmission - minEmission)) * deltaTime;
                for (; owed >= 1; owed--)
                    next.Add(new Particle
                    {
                        position = transform.position,
                        velocity = worldVelocity,
                        energy = minEnergy + Random.value * (maxEnergy - minEnergy),
                        size = minSize + Random.value * (maxSize - minSize),
                        color = Color.white
                    });
            }
            live = next.ToArray();
        }
    }

    public class GUIStyle
    {
        public string name;
        public int fontSize;
        public GUIStyle(string styleName) { name = styleName; }
    }

    /// <summary>What one GUI call drew this frame.</summary>
    public class GUIElement
    {
        public string kind, text;
        public Rect rect;
        public int fontSize;
        public override string ToString() { return kind + " " + rect + " \"" + text + "\" fontSize " + fontSize; }
    }

    public static class GUI
    {
        internal static readonly List<GUIElement> drawn = new List<GUIElement>();
        /// <summary>The boxes and buttons drawn by the last frame's OnGUI calls.</summary>
        public static IEnumerable<GUIElement> Drawn { get { return drawn; } }

        public static void Box(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new GUIElement { kind = "box", rect = position, text = text, fontSize = style.fontSize });
        }

        /// <summary>True when a touch began inside the button this frame (GUI y runs down from the top).</summary>
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            drawn.Add(new GUIElement { kind = "button", rect = position, text = text, fontSize = style.fontSize });
            // True on a touch that begins inside the button; Unity's GUI.Button returns true when
            // the press is released inside.
            return Enumerable.Range(0, Input.touchCount).Select(Input.GetTouch)
                .Any(t => t.phase == TouchPhase.Began && position.Contains(new Vector2(t.position.x, Screen.height - t.position.y)));
        }
    }

    public class GUIText : Behaviour
    {
        public string text = "";
    }

    public class GUITexture : Behaviour { }
}
