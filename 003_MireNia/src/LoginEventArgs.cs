/*
 * Carries a username and password pair. The constructor sets both, and either can be replaced
 * later through its property. No validation is applied, so null or empty values are stored as
 * given.
 */
using System;

namespace MireNia
{
    public class LoginEventArgs
    {
        #region Fields
        private string _user;
        private string _pass;
        #endregion

        #region Properties
        public string Username
        {
            get { return _user; }
            set { _user = value; }
        }

        public string Password
        {
            get { return _pass; }
            set { _pass = value; }
        }
        #endregion

        #region Constructor
        public LoginEventArgs(String username, String password)
        {
            Username = username;
            Password = password;
        }
        #endregion

    }
}
