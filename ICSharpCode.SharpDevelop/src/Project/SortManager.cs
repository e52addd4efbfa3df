using ICSharpCode.SharpDevelop.Widgets;
using ICSharpCode.SharpDevelop.Gui;
using System.Security.Cryptography;
using ICSharpCode.SharpDevelop.Project;
using ICSharpCode.Core;
using ECommon.Pub;
using ECommon.MDF;

namespace ICSharpCode.SharpDevelop.Project
{
    public class SortManager
    {
        /// <summary>
        /// Fixed folder order: recipes 1, cover 2, navigation 3, screensaver 4, empty name 5. Any
        /// other name gets 0, so it sorts before all of these.
        /// </summary>
        public static int GetFolderSortOrder(string folderName)
        {
            if (folderName == "菜谱")
                return 1;
            else if (folderName == "封面")
                return 2;
            else if (folderName == "导航")
                return 3;
            else if (folderName == "屏保")
                return 4;
            else if (folderName == "")
                return 5;
            else
                return 0;

        }
    }
}
