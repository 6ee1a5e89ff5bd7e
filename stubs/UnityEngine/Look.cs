// Stand-in for the Unity engine's look and physics (Renderer, Material, Texture, Mesh, Camera,
// Animator, Animation, Rigidbody, Collider, Physics), written from the calls in src/. Nothing is
// drawn and nothing moves by itself: animations and forces print a line.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Texture mainTexture { get; set; }
        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureOffset { get; set; }

        public Material() { name = "Default-Material"; }
        public Material(Material source)
        {
            name = source.name + " (Instance)";
            mainTexture = source.mainTexture;
            color = source.color;
            mainTextureOffset = source.mainTextureOffset;
        }

        /// <summary>
        /// Only _Color and _MainTex are kept, as color and mainTextureOffset, and any other
        /// property name is dropped without a word, unlike Unity, which stores a value for each
        /// shader property.
        /// </summary>
        public void SetColor(string property, Color value) { if (property == "_Color") color = value; }
        public void SetTextureOffset(string property, Vector2 offset) { if (property == "_MainTex") mainTextureOffset = offset; }
    }

    public class Renderer : Component
    {
        Material shared, own;

        public bool enabled { get; set; } = true;

        public Material sharedMaterial
        {
            // With no material set, reading gives a fresh default material, whereas Unity gives
            // null.
            get { return shared ?? (shared = new Material()); }
            set { shared = value; own = null; }
        }

        /// <summary>This renderer's own copy of its material, made at the first read.</summary>
        public Material material
        {
            get { return own ?? (own = shared = new Material(sharedMaterial)); }
            set { own = shared = value; }
        }
    }

    public class Mesh : Object
    {
        readonly List<int[]> submeshes = new List<int[]>();
        Vector3[] normalArray = new Vector3[0];

        public Vector3[] normals { get { return (Vector3[])normalArray.Clone(); } set { normalArray = (Vector3[])value.Clone(); } }
        public int subMeshCount { get { return submeshes.Count; } }

        public int[] GetTriangles(int submesh) { return (int[])submeshes[submesh].Clone(); }

        public void SetTriangles(int[] triangles, int submesh)
        {
            while (submeshes.Count <= submesh) submeshes.Add(new int[0]);
            submeshes[submesh] = (int[])triangles.Clone();
        }

        internal Mesh Copy()
        {
            var copy = new Mesh { name = name + " Instance", normalArray = normalArray };
            copy.submeshes.AddRange(submeshes);
            return copy;
        }
    }

    public class MeshFilter : Component
    {
        Mesh own;

        public Mesh sharedMesh { get; set; }

        /// <summary>This filter's own copy of its mesh, made at the first read.</summary>
        public Mesh mesh
        {
            get { return own ?? (sharedMesh == null ? null : own = sharedMesh = sharedMesh.Copy()); }
            set { own = sharedMesh = value; }
        }
    }

    /// <summary>Hit by rays as a box of its transform's position and scale.</summary>
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MeshCollider : Collider
    {
        public Mesh sharedMesh { get; set; }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; set; }
    }

    public static class Physics
    {
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float best = float.MaxValue;
            foreach (GameObject go in Engine.Objects.Where(o => o.activeInHierarchy))
                foreach (Collider c in go.components.OfType<Collider>().Where(c => c.enabled))
                {
                    // Rotation and a MeshCollider's mesh are ignored, and a ray that starts inside
                    // a box hits it at distance 0, unlike Unity, whose Raycast follows the
                    // collider's true shape and skips a collider that holds the ray's origin.
                    float d = Hit(ray, c.transform.position, c.transform.localScale);
                    if (d >= 0f && d < best)
                    {
                        best = d;
                        hitInfo = new RaycastHit { collider = c };
                    }
                }
            return hitInfo.collider != null;
        }

        // Distance along the ray to an axis-aligned box, or -1 for a miss.
        static float Hit(Ray ray, Vector3 centre, Vector3 size)
        {
            float near = 0f, far = float.MaxValue;
            float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] c = { centre.x, centre.y, centre.z }, h = { Math.Abs(size.x) / 2, Math.Abs(size.y) / 2, Math.Abs(size.z) / 2 };
            for (int i = 0; i < 3; i++)
            {
                if (d[i] == 0f)
                {
                    if (Math.Abs(o[i] - c[i]) > h[i]) return -1f;
                    continue;
                }
                float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
                near = Math.Max(near, Math.Min(t1, t2));
                far = Math.Min(far, Math.Max(t1, t2));
            }
            return near <= far ? near : -1f;
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The enabled camera on the active object tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
                Camera cam = go == null ? null : go.GetComponent<Camera>();
                return cam != null && cam.enabled ? cam : null;
            }
        }

        /// <summary>A screen point is a world x and y: the ray starts there, at the camera's depth, and looks ahead.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(new Vector3(position.x, position.y, transform.position.z), transform.forward);
        }
    }

    public class Animator : Behaviour
    {
        public void SetBool(string name, bool value) { Console.WriteLine("[anim] " + this.name + ": " + name + " = " + value); }
        public void SetTrigger(string name) { Console.WriteLine("[anim] " + this.name + ": trigger " + name); }
    }

    public class Animation : Behaviour
    {
        public void Play() { Console.WriteLine("[anim] " + name + ": plays its animation"); }
    }

    public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

    public class Rigidbody : Component
    {
        Vector3 spin;

        public bool useGravity { get; set; } = true;

        public Vector3 angularVelocity
        {
            get { return spin; }
            set
            {
                spin = value;
                Console.WriteLine("[physics] " + name + ": spins at " + value);
            }
        }

        public void AddForce(Vector3 force, ForceMode mode) { Console.WriteLine("[physics] " + name + ": force " + force + " " + mode); }
        public void AddRelativeTorque(Vector3 torque, ForceMode mode) { Console.WriteLine("[physics] " + name + ": torque " + torque + " " + mode); }
    }
}
