// Stand-in for UnityEngine.Camera: a component with a culling mask; nothing is rendered.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public int cullingMask = -1;

        static Camera[] Enabled { get { return Player.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled).ToArray(); } }
        public static Camera[] allCameras { get { return Enabled; } }
        // The first enabled camera on an object tagged "MainCamera".
        public static Camera main { get { return Enabled.FirstOrDefault(c => c.gameObject.tag == "MainCamera"); } }
        public static Camera mainCamera { get { return main; } }
    }
}
