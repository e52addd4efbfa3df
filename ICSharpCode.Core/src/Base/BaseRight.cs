/*
 * Implements IRight by granting everything: every HasRight overload and HasModule return an empty
 * string whatever the arguments. The user fields start with fixed defaults and Login overwrites
 * them.
 */
using System;

namespace Base
{
    public class BaseRight : IRight
    {
        private string _userId = "admin";
        private string _password = "admin";
        private string _userName = "管理员";
        /// <summary>
        /// DateTime.Parse reads this with the current culture. Login never changes this field, so
        /// LoginTime keeps this value.
        /// </summary>
        private DateTime _loginTime = DateTime.Parse("1900-1-1");


        #region IRight 成员

        /// <summary>
        /// TreeItemDoozer builds a node only when HasModule returns an empty string, so these empty
        /// results let every module through.
        /// </summary>
        public string HasRight(string progCode, string progName, string moduleCode, string moduleName, string opCode, string opName)
        {
            return "";
        }

        public string HasRight(string moduleCode, string moduleName, string opCode, string opName)
        {
            return "";
        }
        public string HasRight(string moduleCode, string moduleName)
        {
            return "";
        }


        public string HasModule(string moduleCode)
        {
            return "";
        }
        public string UserId
        {
            get { return _userId; }
        }

        public string UserName
        {
            get { return _userName; }
        }

        public string Password
        {
            get { return _password; }
        }

        public DateTime LoginTime
        {
            get { return _loginTime; }
        }

        /// <summary>
        /// Stores the values as given, with no checks, so null arguments become null properties.
        /// </summary>
        public void Login(string userId, string userName, string password)
        {
            _userId = userId;
            _userName = userName;
            _password = password;
        }

        #endregion
    }
}
