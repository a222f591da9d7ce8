// Stand-in for UnityEngine physics: layers, rays and colliders are kept, but Physics.Raycast finds nothing (no physics here).
using System.Collections.Generic;

namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly List<string> names = new List<string> { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "" };
        public int value;

        public static implicit operator int(LayerMask m) { return m.value; }
        public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }

        // Built-in layers keep Unity's numbers; each other name gets the next free user layer (8..31).
        public static int NameToLayer(string layerName)
        {
            lock (names)
            {
                int i = names.IndexOf(layerName);
                if (i >= 0 && layerName != "") return i;
                // Unity returns -1 for a name that is not in the project's layer settings; here an
                // unknown name is given the next free user layer instead.
                if (names.Count >= 32 || string.IsNullOrEmpty(layerName)) return -1;
                names.Add(layerName);
                return names.Count - 1;
            }
        }
    }

    public struct Ray
    {
        Vector3 _direction;
        public Vector3 origin;
        public Vector3 direction { get { return _direction; } set { _direction = value.normalized; } }

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; _direction = direction.normalized; }
        public Vector3 GetPoint(float distance) { return origin + _direction * distance; }
    }

    public struct RaycastHit
    {
        public Vector3 point;
    }

    public static class Physics
    {
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) { hitInfo = default(RaycastHit); return false; }
    }

    public class Collider : Component
    {
        [SerializeField] bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }
    public class BoxCollider : Collider { }
    public class CapsuleCollider : Collider { public float radius = 0.5f; }
    public class Rigidbody : Component { }

    // Renderers and particle systems only keep their flags (nothing is drawn).
    public class Renderer : Component
    {
        [SerializeField] bool _enabled = true;
        public bool enabled { get { return _enabled; } set { _enabled = value; } }
    }
    public class ParticleSystem : Component
    {
        [SerializeField] bool _playing;
        public bool isPlaying { get { return _playing; } }
        public void Play() { _playing = true; }
        public void Stop() { _playing = false; }
    }
}
