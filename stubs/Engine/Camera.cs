// Stand-in for UnityEngine.Camera: Camera.main is the camera tagged MainCamera; screen units are
// world units.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public static Camera main =>
            FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.tag == "MainCamera");

        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
