/*
 * Holds one remembered login (name, password, display name and id) as plain get/set properties
 * that LoginRecordService fills from, and writes to, its XML file.
 */
namespace ICSharpCode.SharpDevelop
{
    public class LoginRecordInfo
    {
        private string name ;
        private string pwd ;
        private string cname;
        private string jsmxid ;


        public string Name
        {
            get { return name; }
            set { name = value; }
        }
        public string Pwd
        {
            get { return pwd; }
            set { pwd = value; }
        }
        public string CName
        {
            get { return cname; }
            set { cname = value; }
        }

        public string JsmxId
        {
            get { return jsmxid; }
            set { jsmxid = value; }
        }
        
    }
}
