/*
 * Serializable shapes for access-request JSON: AccessRequest holds the fields of one request, and
 * AccessRequestAnswer pairs an empresa_id with the aceita flag. With JsonUtility, the field names
 * are the JSON keys.
 */
using UnityEngine;
using System;

namespace EvvoVio.Network
{
    [Serializable]
    public class AccessRequest
    {
        public string empresa_id;
        public string nome_empresa;
        public int id;
        public int jogador_id;
        public string created_at;
        public string updated_at;
    }

    [Serializable]
    public class AccessRequestAnswer
    {
        public string empresa_id;
        public bool aceita;

        public AccessRequestAnswer(string id, bool ac) {
            empresa_id = id;
            aceita = ac;
        }
    }
}
