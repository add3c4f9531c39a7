/*
 * Holds the xp value as text, so 150 becomes "150".
 */
using UnityEngine;

namespace EvvoVio.Network
{
    public class Xp
    {
        public string xp;
        public Xp(int xp) {
            this.xp = xp.ToString();
        }
    }
}
