/*
 * Holds a user's role number, role name, a list of role strings and a DataSet as settable
 * properties, with no logic of its own.
 */
using System.Collections.Generic;
using System.Data;

namespace ICSharpCode.SharpDevelop
{
    public class UserInfomation
    {
        private string userRoleNum = "";
        public string UserRoleNum
        {
            get { return userRoleNum; }
            set { userRoleNum = value; }
        }
        private DataSet dset = null;
        public DataSet Dset
        {
            get { return dset; }
            set { dset = value; }
        }
        private string userRole = "";
        public string UserRole
        {
            get { return userRole; }
            set { userRole = value; }
        }
        /// <summary>
        /// The list starts empty rather than null, but the setter accepts any replacement, null
        /// included.
        /// </summary>
        private List<string> userroles = new List<string>();
        public List<string> UserRoleS
        {
            get { return userroles; }
            set { userroles = value; }
        }
        
    }
}
