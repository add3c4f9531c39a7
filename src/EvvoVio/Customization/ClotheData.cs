/*
 * Menu-created asset describing a clothing item by a tint color, a detail sprite and two sprites.
 */
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/ClotheData")]
    public class ClotheData : ScriptableObject
    {
        public Color clotheColor;
        public Sprite clotheDetail;
        public Sprite[] clothe = new Sprite[2];
    }
}
