/*
 * Serializable user profile with no logic. Number-like values such as idade, xp, nivel,
 * foodcrush_lvl and moeda are strings, so LevelManager reads foodcrush_lvl with int.Parse before
 * comparing levels; the body measures are floats.
 */
using UnityEngine;
using System;

namespace EvvoVio.Network
{
    [Serializable]
    public class UserInfo
    {
        public string nome;
        public string email;
        public string cpf;
        public string data_de_nascimento;
        public string idade;
        public string peso;
        public string altura;
        public float glicemia;
        public float perc_hidratacao;
        public float perc_mmagra;
        public float perc_gordura;
        public float c_quadril;
        public float c_cintura;
        public float IMC;
        public string xp;
        public string nivel;
        public string foodcrush_lvl;
        public string moeda;
    }
}
