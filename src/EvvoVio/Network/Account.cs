/*
 * Serializable account payload whose field names become the JSON keys under JsonUtility; altura
 * and peso are integers, while cpf and data_nascimento are kept as text. The constructor copies
 * each argument unchanged and checks none of them.
 */
using UnityEngine;

namespace EvvoVio.Network
{
    [System.Serializable]
    public class Account
    {
        public string name;
        public string email;
        public string password;
        public string cpf;
        public int altura;
        public int peso;
        public string data_nascimento;

        public Account(string name, string email, string password, string cpf, int altura, int peso, string data_nascimento)
        {
            this.name = name;
            this.email = email;
            this.password = password;
            this.cpf = cpf;
            this.altura = altura;
            this.peso = peso;
            this.data_nascimento = data_nascimento;
        }
    }
}
