/*
 * Serializable wrapper for the FoodCrush level text, which LevelManager serializes and sends after
 * a won level.
 */
using UnityEngine;
using System;

namespace EvvoVio.Network
{
    [Serializable]
    public class FoodCrushLvl
    {
        public string foodcrush_lvl;

        public FoodCrushLvl(string lvl)
        {
            this.foodcrush_lvl = lvl;
        }
    }
}
