/*
 * Reads two XML files from the configuration directory. The first Version element of the version
 * file, when non-empty, replaces PersonOptionService.AppVersion. ReadUpdateSuccess reads the login
 * file written by VersionUpdateInfo.WriteUpdateLogin, builds a UserInfo only when the caller's
 * argument matches the stored token, and then deletes the file.
 */
using System;
using System.IO;
using System.Xml;

namespace ICSharpCode.SharpDevelop
{
	public class VersionService
	{
		public static void InitAppVersion()
		{
			string version= VersionService.ReadVersinHash();
			// An empty result means the file or its Version element was absent, so the current
			// AppVersion is kept.
			if (version!=""){
				PersonOptionService.AppVersion=version;
			}
		}
		private static string ReadVersinHash()
		{
			string version="";
			string checkAppVersionPath = "ICSharpCode.SharpDevelop.Version.xml";
			string xmlPath = Path.Combine(PersonOptionService.configDirectory, checkAppVersionPath);
			if(File.Exists(xmlPath)){
				XmlDocument xmlDom=new XmlDocument();
				xmlDom.Load(xmlPath);
				XmlNodeList tagnode=xmlDom.GetElementsByTagName("Version");
				// Only the first Version element in document order is used.
				if (tagnode.Count>0){
					version=tagnode[0].InnerText;
				}
			}
			return version;
		}

		//判断软件升级是否成功
		public static UserInfo ReadUpdateSuccess(string arg)
		{
			UserInfo userInfo=null;
			//检测升级是否成功
			string updateSuccess="ICSharpCode.SharpDevelop.sdlgres.xml";
			string xmlPath2 = Path.Combine(PersonOptionService.configDirectory, updateSuccess);

			if(File.Exists(xmlPath2)){
				XmlDocument xmlDom=new XmlDocument();
				xmlDom.Load(xmlPath2);
				XmlNodeList tagnode=xmlDom.GetElementsByTagName("LoginInfo");
				string token="";
				string jsmxid="";
				string name="";
				string cname="";
				string userfunction="";
				if (tagnode.Count>0){

					// Only children of the first LoginInfo element are scanned. Unknown names are
					// ignored, and a repeated name keeps its last value.
					foreach(XmlNode xmlnode in tagnode[0].ChildNodes){
						if(xmlnode.Name=="UpdateTag"){
							token=xmlnode.InnerText;
						}else if(xmlnode.Name=="JsmxId"){
							jsmxid=xmlnode.InnerText;
						}else if(xmlnode.Name=="Name"){
							name=xmlnode.InnerText;
						}else if(xmlnode.Name=="Cname"){
							cname=xmlnode.InnerText;
						}else if(xmlnode.Name=="UserFunction"){
							userfunction=xmlnode.InnerText;
						}
					}
                }
				// With no LoginInfo element the token stays empty, so no argument can match and
				// null is returned.
				if(arg!=""&&arg==token){
					userInfo=new UserInfo();
					userInfo.JsmxId=jsmxid;
					userInfo.Name=name;
					userInfo.Cname=cname;
					userInfo.UserFunction=userfunction;
				}
				// The file is removed whether or not the token matched, so a repeat call returns
				// null. Delete failures are swallowed.
				try{
					File.Delete(xmlPath2);
				}catch{

				}
			}
			return userInfo;
		}
	}
}
