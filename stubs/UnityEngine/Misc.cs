// Stand-in for Unity's Debug, SystemInfo, Renderer, Material, AudioSource, AudioClip, ParticleSystem, Collider and Physics (UnityEngine): plain state, nothing drawn or heard.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.Out.WriteLine("[log] " + message);
    }

    public static class SystemInfo
    {
        // GAME_DEVICE_ID, else a stable hash of the machine name.
        public static string deviceUniqueIdentifier
        {
            get
            {
                string id = Environment.GetEnvironmentVariable("GAME_DEVICE_ID");
                if (!string.IsNullOrEmpty(id))
                    return id;
                byte[] hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;

        public Material() { }
        public Material(Material source) { color = source.color; name = source.name; }
    }

    public class Renderer : Component
    {
        Material mat;

        // Settable here so a scene can give an object its size (Unity computes it from the mesh).
        public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
        public Material material
        {
            get => mat ??= new Material();
            set => mat = value;
        }

        internal override void OnCopied()
        {
            if (mat != null)
                mat = new Material(mat);
        }
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;

        public void Play() { }              // nothing is heard
    }

    public class ParticleSystem : Component
    {
        public float startSize = 1f;
        public Color startColor = Color.white;
    }

    public class Collider : Component
    {
        public float radius = 1f;
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        // Nearest active scene collider (a sphere of collider.radius at its object's position) that the
        // segment origin .. origin + direction * distance passes through; one containing the origin is skipped.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            if (dir == Vector3.zero)
                return false;
            bool found = false;
            foreach (GameObject go in Engine.LiveScene())
            {
                Collider c = go.collider;
                if (c == null || !go.activeInHierarchy)
                    continue;
                Vector3 to = go.transform.position - origin;
                float r2 = c.radius * c.radius;
                if (to.sqrMagnitude <= r2)
                    continue;
                float along = Vector3.Dot(to, dir);
                float perp2 = to.sqrMagnitude - along * along;
                if (along <= 0f || perp2 > r2)
                    continue;
                float enter = along - (float)Math.Sqrt(r2 - perp2);
                if (enter > distance || (found && enter >= hitInfo.distance))
                    continue;
                hitInfo = new RaycastHit { collider = c, distance = enter };
                found = true;
            }
            return found;
        }
    }
}
