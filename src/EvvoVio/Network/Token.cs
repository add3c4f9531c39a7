/*
 * Serializable pair of strings, res and token, both set by the constructor.
 */
using UnityEngine;
using System;

namespace EvvoVio.Network
{
    [Serializable]
    public class Token
    {
        public string res;
        public string token;
        public Token(string res, string token)
        {
            this.res = res;
            this.token = token;
        }
    }
}
