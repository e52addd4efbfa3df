/*
 * Asks the update server for its version and keeps the reply only when that version differs from
 * PersonOptionService.AppVersion. WriteUpdateHash then writes the reply's file/URL pairs to a
 * GUID-named text file under UpdateTool. CheckAppVersion must run first, because WriteUpdateHash
 * returns an empty string while UpdateInfo is null. WriteUpdateLogin writes the login XML with a
 * fresh token that VersionService.ReadUpdateSuccess later checks.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
namespace ICSharpCode.SharpDevelop
{
	public class VersionUpdateInfo
	{
		/// <summary>
		/// Null means no differing version was found or no check has run yet.
		/// </summary>
		Dictionary<string,string> updateInfo=null;

		public Dictionary<string,string> UpdateInfo {
			get{
				return updateInfo;
			}
		}
		public void CheckAppVersion()
		{
			string version=PersonOptionService.AppVersion;
			string tmp_Version=version;
			string role=PersonOptionService.UserInfo.Name;
			// The UpdateHost setting is prefixed as-is, so it must end with a separator. A null
			// role or version is sent as an empty value.
			string checkAppVersionPath = System.Configuration.ConfigurationManager.AppSettings["UpdateHost"] + "AJAX/UpdateVer.aspx";
			string url = checkAppVersionPath + "?softName=SDPlatform&softRole=" + Uri.EscapeDataString(role ?? "") + "&softVersion=" + Uri.EscapeDataString(version ?? "");

			AjaxServer ajaxServer=new AjaxServer();
			string result="";
			// A failed request leaves the result empty, and the method returns without changing
			// updateInfo.
			try{
				result = ajaxServer.Ajax(url);
			}catch{

			}
			if(string.IsNullOrEmpty(result)||result.IndexOf("Version")<0){
				return;
			}
			System.Web.Script.Serialization.JavaScriptSerializer json=new System.Web.Script.Serialization.JavaScriptSerializer();
			Dictionary<string, string> objResult = json.Deserialize<Dictionary<string, string>>(result);
			if (objResult.ContainsKey("Version")&&objResult["Version"]!=null)
			{
				tmp_Version=objResult["Version"].ToString();

			}
			// Any difference counts, not only a higher version. For example, local "1.2" against
			// server "1.1" still records the reply.
			if(tmp_Version!=version){
				updateInfo=objResult;
			}
		}

		public string WriteUpdateHash()
		{
			//写入本地配置文件
			if(updateInfo==null)return "";
			Dictionary<string, string> objResult =updateInfo;
			// The indexer throws if the FileName, Url or Version key is missing.
			string filename=objResult["FileName"].ToString();
			string url=objResult["Url"].ToString();
			string version=objResult["Version"].ToString();
			string name=Guid.NewGuid().ToString();
			// Both lists are comma-separated and paired by position. For example, "a.dll,b.dll"
			// with "u1,u2" writes "a.dll||u1" and "b.dll||u2".
			string[] filenameArr=filename.Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries);
			string[] urlArr=url.Split(new string[]{","},StringSplitOptions.RemoveEmptyEntries);
			if(urlArr.Length>0){
				Directory.CreateDirectory(PersonOptionService.configDirectory+"\\UpdateTool");
				// The GUID is returned so the caller can find this file. An empty string means
				// there were no URLs.
				string  path=Path.Combine(PersonOptionService.configDirectory+"\\UpdateTool",name+ ".txt");
				using (StreamWriter stream = new StreamWriter(path, false))
				{
					stream.WriteLine("AppVersionTag:"+version);
					for(int i=0;i<urlArr.Length;i++){
						stream.WriteLine(filenameArr[i]+"||"+urlArr[i]);
					}
					stream.Flush();
					stream.Close();
				}
				return name;
			}
			return "";
		}
		//用于判断软件升级成功与否标记
		public void WriteUpdateLogin()
		{
			string path=Path.Combine(PersonOptionService.configDirectory, "ICSharpCode.SharpDevelop.sdlgres.xml");
			// If deletion fails, the following existence check skips writing and the old file
			// stays.
			if(File.Exists(path)){
				try{
					File.Delete(path);
				}catch{

				}
			}
			if(!File.Exists(path)){
				XmlWriterSettings settings = new XmlWriterSettings();
				settings.Indent = true;
                settings.IndentChars = "    ";
				using (XmlWriter writer = XmlWriter.Create(path, settings))
				{
					writer.WriteStartElement("Config");
					writer.WriteStartElement("LoginInfo");
					// Each call stores a new token, and ReadUpdateSuccess only returns a UserInfo
					// for this exact value.
					writer.WriteElementString("UpdateTag", Guid.NewGuid().ToString());
					writer.WriteElementString("JsmxId", PersonOptionService.UserInfo.JsmxId);
					writer.WriteElementString("Name", PersonOptionService.UserInfo.Name);
					writer.WriteElementString("Cname", PersonOptionService.UserInfo.Cname);
					writer.WriteElementString("UserFunction", PersonOptionService.UserInfo.UserFunction);
					writer.WriteEndElement();
					writer.WriteEndElement();
					writer.Flush();
				}

				
			}
		}

	}
}
