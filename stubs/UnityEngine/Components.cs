// Stand-in for the engine: the built-in components and data types the scripts use (meshes, physics, navigation, animation, audio, gizmos).
using System.Collections.Generic;

namespace UnityEngine
{
    public class Mesh : Object
    {
        readonly List<int[]> submeshes = new List<int[]> { new int[0] };
        public Vector3[] vertices = new Vector3[0];
        public Vector3[] normals = new Vector3[0];
        public Vector2[] uv = new Vector2[0];

        /// <summary>Setting the triangles makes them the mesh's one submesh.</summary>
        public int[] triangles
        {
            get { return submeshes[0]; }
            set { submeshes.Clear(); submeshes.Add(value); }
        }

        public int subMeshCount { get { return submeshes.Count; } }
        public int[] GetTriangles(int submesh) { return submeshes[submesh]; }
    }

    public class Material : Object { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    /// <summary>There is no renderer here: it keeps its materials and whether it is shown.</summary>
    public class MeshRenderer : Component
    {
        public bool enabled = true;
        public Material[] materials = new Material[0];

        public Material material
        {
            get { return materials.Length > 0 ? materials[0] : null; }
            set { materials = new[] { value }; }
        }
    }

    public class Collider : Component
    {
        public bool enabled = true;
    }

    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { }
    public class MeshCollider : Collider { }

    /// <summary>Keeps the velocity that forces give it; there is no simulation to move it.</summary>
    public class Rigidbody : Component
    {
        public float mass = 1f;
        public Vector3 velocity;

        /// <summary>Pushes away from the explosion, weaker toward the radius; a body at its centre goes up.</summary>
        public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius)
        {
            Vector3 away = transform.position - explosionPosition;
            float distance = away.magnitude;
            if (distance > explosionRadius)
                return;
            Vector3 direction = distance > 1e-5f ? away / distance : Vector3.up;
            velocity = velocity + direction * (explosionForce * (1f - distance / explosionRadius) / mass);
        }
    }

    /// <summary>What the physics engine hands to OnCollisionEnter: the object that was hit.</summary>
    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) { gameObject = other; }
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
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public int avoidancePriority = 50;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) { bools[name] = value; }
    }

    public class AudioClip : Object { }

    /// <summary>There is no sound device here: it keeps the clips it was asked to play.</summary>
    public class AudioSource : Behaviour
    {
        public readonly List<AudioClip> played = new List<AudioClip>();
        public void PlayOneShot(AudioClip clip) { played.Add(clip); }
    }

    /// <summary>There is no editor view here to draw into.</summary>
    public static class Gizmos
    {
        public static Color color;
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawWireSphere(Vector3 center, float radius) { }
    }
}
