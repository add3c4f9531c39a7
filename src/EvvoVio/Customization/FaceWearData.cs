/*
 * Editor-created asset holding a set of face-wear sprites and the one colour that goes with them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/FaceWearData")]
    public class FaceWearData : ScriptableObject
    {
        public List<Sprite> faceWear = new List<Sprite>();
        public Color faceWearColor;
    }
}
