/*
 * Wraps a single integer moeda value in an object.
 */
using UnityEngine;

namespace EvvoVio.Network
{
    public class Coin
    {
        public int moeda;

        public Coin(int moeda) {
            this.moeda = moeda;
        }
    }
}
