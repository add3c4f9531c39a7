/*
 * Editor-created asset holding a single face sprite for character customization.
 */
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/FaceData")]
    public class FaceData : ScriptableObject
    {
        public Sprite face;
    }
}
