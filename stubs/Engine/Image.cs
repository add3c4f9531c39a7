// Stand-in for UnityEngine.UI.Image: a sprite, a tint and a fill amount held to 0..1.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;

        public float fillAmount
        {
            get => fill;
            set => fill = Mathf.Clamp(value, 0f, 1f);
        }
    }
}
