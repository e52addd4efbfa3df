using System;
using System.IO;
using ICSharpCode.Core;
using System.Diagnostics;

namespace ICSharpCode.SharpDevelop
{
	public class WebBrowseService
	{
		public static void OpenSite(string site)
		{
			if (site.StartsWith("home://")) {
				string filename = Path.Combine(FileUtility.ApplicationRootPath,site.Substring(7).Replace('/', Path.DirectorySeparatorChar));
				try {
					Process.Start(filename);
				} catch (Exception) {
					MessageService.ShowError("Can't execute/view " + filename + "\n Please check that the file exists and that you can open this file.");
				}
			// otherwise open it internal
			} else {
				FileService.OpenFile(site);
			}
		}
	}
}
