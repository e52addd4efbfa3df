/*
 * Compares the versions of the add-in assemblies loaded in the add-in tree with version records
 * fetched through PubData.JsmService, and builds the list of programs to update. FindNewVersion
 * has to run before GetNewProgram or WriteUpdateProgramHash, because it fills the shared static
 * dcAllProgram map of program name to server version that they read. GetNewProgram maps each
 * loaded add-in whose version differs, and each server program with no loaded add-in, to a local
 * executable path. WriteHash then stores those pairs, one "name||path" per line, in
 * ProgramUpdateHash.txt. GetNew is a separate check on whether the running application's own
 * version record is flagged as not current.
 */
using ICSharpCode.Core;
using JsmSoapService;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop
{
    public class CheckVersionService
    {
        /// <summary>
        /// File name that WriteHash creates under the localPath it is given.
        /// </summary>
        public static string versionHashFileName = "ProgramUpdateHash.txt";
        /// <summary>
        /// Replaced as a whole by each FindNewVersion call and empty until the first one;
        /// GetNewProgram run on the empty map returns an empty result.
        /// </summary>
        public static Dictionary<string, string> dcAllProgram = new Dictionary<string, string>();

        /// <summary>
        /// 是否可以出现更新程序为最新按钮
        /// </summary>
        public static bool GetNew()
        {
            bool flag = false;
            DateTime now = System.DateTime.Now;
            // Every query result is read from the table named "SQL"; this one finds the software
            // row whose soft_name is the running application's name.
            DataSet myDs = PubData.JsmService.GetDataInfo("tblSoft", "soft_name", PersonOptionService.AppName, "ID");
            if (myDs != null && myDs.Tables["SQL"] != null && myDs.Tables["SQL"].Rows.Count > 0)
            {
                string soft_id = myDs.Tables["SQL"].Rows[0]["ID"].ToString();
                // Looks up the version row that matches both the software ID and the running
                // AppVersion; the two conditions are joined with "and".
                DataSet dset2 = PubData.JsmService.GetDataInfoS("tblsoftver", "and", new string[]
				{
					"soft_id",
					"soft_version"
				}, new object[]
				{
					soft_id,
					PersonOptionService.AppVersion
				}, "ID");
                if (dset2 != null && dset2.Tables["SQL"] != null && dset2.Tables["SQL"].Rows.Count > 0)
                {
                    string soft_current = dset2.Tables["SQL"].Rows[0]["soft_current"].ToString();
                    // True only when the running version exists on the server and its soft_current
                    // is "0"; a missing software row or version row leaves the result false.
                    if (soft_current == "0")
                    {
                        flag = true;
                    }
                }
                else
                {
                    flag = false;
                }
            }
            return flag;
        }

        /// <summary>
        /// 查找当前附加组件是否有更新，并生成更新文档队列
        /// </summary>
        public static bool FindNewVersion()
        {
            bool bUpdate = false;
            System.DateTime startTime = System.DateTime.Now;

            //需要更新的附加组件名称队列
            List<string> dcGAC = new List<string>();
            //获取当前用户拥有权限的附加组件的名称队列
            DataSet dsMainmenu = PubData.JsmService.GetAllDataInfo("Mainmenu");
            // First pass collects the url values of main menu rows the current user may open;
            // these names are later matched against soft_name.
            if (dsMainmenu != null && dsMainmenu.Tables["SQL"] != null)
            {
                // UserFunction holds quoted function numbers, and access is a substring test on
                // the quoted number: with "'12','15'", function_num 12 passes but 1 does not,
                // because "'1'" is not in the string. A null UserFunction becomes "", so only the
                // admin and security rows pass.
                string admin = (PersonOptionService.UserInfo.UserFunction != null) ? PersonOptionService.UserInfo.UserFunction : "";
                foreach (DataRow dr in dsMainmenu.Tables["SQL"].Rows)
                {
                    string strFunctionSysCode = dr["FunctionSysCode"].ToString();
                    strFunctionSysCode = strFunctionSysCode.ToLower();
                    // Rows whose FunctionSysCode is admin or security, in any letter case, skip
                    // the permission test.
                    if (strFunctionSysCode == "admin" || strFunctionSysCode == "security" || strFunctionSysCode == "security")
                    {
                    }
                    else
                    {
                        if (!admin.Contains("'" + dr["function_num"] + "'"))
                        {
                            continue;
                        }
                    }
                    string term = dr["url"].ToString();
                    // A row counts only with a url other than "" or "-" and a non-empty
                    // AddinCommand; duplicate urls are kept once.
                    if (term != "" && term != "-")
                    {
                        string addinCommand = "" + dr["AddinCommand"];
                        if (addinCommand == "" || addinCommand.Length < 1)
                        {
                            continue;
                        }
                        if (!dcGAC.Contains(term))
                        {
                            dcGAC.Add(term);
                        }
                    }
                }
            }
            string[] in_value = new string[0];
            string strSql = "select * from tblSoft, tblSoftVer where tblSoftVer.soft_id= tblSoft.ID and tblSoftVer.soft_current=1";
            // Gathers the soft_id of every version row flagged soft_current = 1; with no such rows
            // in_value stays an empty array.
            DataSet ds1 = PubData.JsmService.GetDataInfo("tblSoftVer", "soft_current", "1", "ID");
            if (ds1 != null && ds1.Tables["SQL"] != null && ds1.Tables["SQL"].Rows.Count > 0)
            {
                in_value = new string[ds1.Tables["SQL"].Rows.Count];
                for (int i = 0; i < ds1.Tables["SQL"].Rows.Count; i++)
                {
                    in_value[i] = ds1.Tables["SQL"].Rows[i]["soft_id"].ToString();
                }
            }

            Dictionary<string, string> dcVersion = new Dictionary<string, string>();
            // Fetches the software rows for those IDs; the version compared later is tblsoft's own
            // soft_version column.
            DataSet dset = PubData.JsmService.GetDataInfoIn("tblsoft", "ID", in_value, "ID");
            if (dset != null && dset.Tables["SQL"] != null && dset.Tables["SQL"].Rows.Count > 0)
            {
                foreach (DataRow drv in dset.Tables["SQL"].Rows)
                {
                    string strName = drv["soft_name"].ToString();
                    string strVersion = drv["soft_version"].ToString();
                    string strFileName = drv["soft_filename"].ToString();
                    string softPublic = drv["soft_public"].ToString();
                    // A program is tracked when the user's menu references it or soft_public is
                    // "1"; when a name repeats, the first row wins.
                    if ((dcGAC.Contains(strName) || softPublic == "1") && !dcVersion.ContainsKey(strName))
                    {
                        dcVersion.Add(strName, strVersion);
                    }
                }
            }
            dcAllProgram = dcVersion;

            List<string> checkedName = new List<string>();
            // Each loaded add-in is matched by Name, and its version is read from the assembly of
            // its last runtime.
            foreach (Core.AddIn addin in AddInTree.AddIns)
            {
                if (dcVersion.ContainsKey(addin.Name))
                {
                    checkedName.Add(addin.Name);

                    string strNewVersion = dcVersion[addin.Name];

                    string strCurrentFullName = addin.Runtimes[addin.Runtimes.Count - 1].LoadedAssembly.FullName;
                    AssemblyName assemblyName = addin.Runtimes[addin.Runtimes.Count - 1].LoadedAssembly.GetName();
                    string strCurrentVersion = assemblyName.Version.ToString();
                    if (strNewVersion != strCurrentVersion)
                    {
                        bUpdate = true;
                        // The first mismatch is enough; the remaining add-ins are not checked.
                        break;

                    }
                }
            }

            if (!bUpdate)
            {
                // Even with no mismatch an update is needed when some tracked program has no
                // loaded add-in, which shows up as fewer matched names than map entries.
                if (checkedName.Count != dcVersion.Count)
                {
                    bUpdate = true;
                }
            }
            return bUpdate;
        }

        /// <summary>
        /// 获取当前所有需要更新到日常修改中的附加组件
        /// </summary>
        /// <returns></returns>
        public static Dictionary<string, string> GetNewProgram()
        {
            Dictionary<string, string> dcUpdateProgram = new Dictionary<string, string>();
            // Reads the same map instance that FindNewVersion stored; it is not changed here.
            Dictionary<string, string> dcNewProgram = dcAllProgram;
            List<string> noCheckName = new List<string>();
            // noCheckName starts with every tracked program and loses each one found among the
            // loaded add-ins; what remains is not loaded at all.
            foreach (string key in dcNewProgram.Keys)
            {
                noCheckName.Add(key);
            }
            foreach (Core.AddIn addin in AddInTree.AddIns)
            {
                if (dcNewProgram.ContainsKey(addin.Name))
                {
                    if (noCheckName.Contains(addin.Name))
                    {
                        noCheckName.Remove(addin.Name);
                    }
                    string strNewVersion = dcNewProgram[addin.Name];

                    string strCurrentFullName = addin.Runtimes[addin.Runtimes.Count - 1].LoadedAssembly.FullName;
                    AssemblyName assemblyName = addin.Runtimes[addin.Runtimes.Count - 1].LoadedAssembly.GetName();
                    string strCurrentVersion = assemblyName.Version.ToString();
                    if (strNewVersion != strCurrentVersion)
                    {
                        if (!dcUpdateProgram.ContainsKey(addin.Name))
                        {
                            // An outdated add-in maps to the file location of its loaded assembly,
                            // so the update targets the file already in use.
                            dcUpdateProgram.Add(addin.Name, addin.Runtimes[addin.Runtimes.Count - 1].LoadedAssembly.Location);
                        }
                    }
                }
            }
            if (noCheckName.Count > 0)
            {
                // Programs not loaded get a path next to the config folder: with configDirectory
                // C:\App\Config and name Foo the result is
                // C:\App\Addins\ShareDevelop\JSMProgram\Foo\Foo.exe. The folders are created as a
                // side effect.
                string path = PersonOptionService.configDirectory;
                path = Path.GetDirectoryName(path);
                path += "\\Addins\\ShareDevelop\\JSMProgram";
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }
                foreach (string name in noCheckName)
                {
                    string fullpath = path + "\\" + name;
                    if (!Directory.Exists(fullpath))
                    {
                        Directory.CreateDirectory(fullpath);
                    }
                    string fullname = Path.Combine(fullpath, name + ".exe");
                    // These names were removed from noCheckName whenever a loaded add-in matched,
                    // so they never clash with keys added in the loop above.
                    dcUpdateProgram.Add(name, fullname);
                }
            }
            return dcUpdateProgram;
        }
        /// <summary>
        /// 更新当前版本的hash.txt记录
        /// </summary>
        /// <param name="dcUpdateProgram"></param>
        /// <param name="bUpdateSD"></param>
        public static void WriteHash(string localPath, Dictionary<string, string> dcUpdateProgram, bool bUpdateSD)
        {
            // The StreamWriter opens with append set to false, so the file is rewritten from
            // scratch on every call.
            string readFilePath = Path.Combine(localPath, versionHashFileName);
            using (System.IO.StreamWriter sw = new System.IO.StreamWriter(readFilePath, false))
            {
                foreach (string strKey in dcUpdateProgram.Keys)
                {
                    // One line per program in "name||path" form.
                    sw.WriteLine(strKey + "||" + dcUpdateProgram[strKey]);
                }
                if (bUpdateSD)
                {
                    // With bUpdateSD a final line is added for SharpDevelop.exe in localPath under
                    // a fixed display label.
                    string strSDName = "SharpDevelop平台";
                    string strSDFullName = Path.Combine(localPath, "SharpDevelop.exe");
                    sw.WriteLine(strSDName + "||" + strSDFullName);
                }
                sw.Flush();
                sw.Close();
            }
        }
        public static void WriteUpdateProgramHash(string localPath, bool bUpdateSD)
        {
            // Uses whatever dcAllProgram holds, so it reflects the most recent FindNewVersion
            // call.
            Dictionary<string, string> dcUpdateProgram = GetNewProgram();
            WriteHash(localPath, dcUpdateProgram, bUpdateSD);
        }
    }
}
