// Stand-in for UnityEngine.UI.ScrollRect: the scroll position, 0..1 on each axis.
namespace UnityEngine.UI
{
    public class ScrollRect : MonoBehaviour
    {
        public Vector2 normalizedPosition;

        public float verticalNormalizedPosition
        {
            get => normalizedPosition.y;
            set => normalizedPosition = new Vector2(normalizedPosition.x, value);
        }
    }
}
