// Stand-in for UnityEngine.SpriteRenderer: holds a sprite, its drawn size, order and tint.
namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Vector2 size = new Vector2(1, 1);
        public int sortingOrder;
        public Color color = Color.white;
    }
}
