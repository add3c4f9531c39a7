/*
 * Menu-created asset that holds a body shape as two sprites.
 */
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/BodyShapeData")]
    public class BodyShapeData : ScriptableObject
    {
        public Sprite[] bodyShape = new Sprite[2];
        
    }
}
