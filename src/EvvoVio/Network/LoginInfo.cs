/*
 * Serializable login credentials; autoLogin stays false unless the caller passes true, and email
 * and password are stored exactly as given.
 */
using UnityEngine;
using System;

namespace EvvoVio.Network
{
    [Serializable]   
    public class LoginInfo
    {
        public string email;
        public string password;
        public bool autoLogin;

        public LoginInfo(string email, string password, bool autoLogin = false)
        {
            this.email = email;
            this.password = password;
            this.autoLogin = autoLogin;
        }
    }
}
