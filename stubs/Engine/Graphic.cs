// Stand-in for UnityEngine.UI.Graphic and UnityEngine.UI.Selectable, the bases of the UI components.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }
}
