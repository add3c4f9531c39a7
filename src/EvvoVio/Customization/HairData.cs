/*
 * Asset with female and male hair sprite lists, each indexed by body shape.
 */
using System.Collections.Generic;
using UnityEngine;

namespace EvvoVio.Customization
{
    [CreateAssetMenu(menuName = "Custom/HairData")]
    public class HairData : ScriptableObject
    {
        public List<Sprite> femaleHair = new List<Sprite>();
        public List<Sprite> maleHair = new List<Sprite>();

        public Sprite GetHair(int sex, int bodyShape)
        {
            // Only sex 1 selects female hair; any other value uses the male list.
            if (sex == 1)
                return femaleHair[bodyShape];
            else
                return maleHair[bodyShape];
        }
    }
}
