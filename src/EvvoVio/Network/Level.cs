/*
 * Holds a level number as text, so 3 becomes "3".
 */
using UnityEngine;

namespace EvvoVio.Network
{
    public class Level
    {
        public string nivel;
        public Level(int nivel) {
            this.nivel = nivel.ToString();
        }
    }
}
