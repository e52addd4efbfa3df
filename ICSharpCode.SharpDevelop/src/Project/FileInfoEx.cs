using System;

using System.Collections;
using System.Collections.Generic;
using System.IO;

using ICSharpCode.SharpDevelop.Project;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Gui.CompletionWindow;
using ICSharpCode.TextEditor;
using ICSharpCode.SharpDevelop.Gui;
using LibDal;

namespace ICSharpCode.SharpDevelop.Project
{
    public class FileInfoEx
    {
        public static readonly int DefaultValue = 999999;
        private int sortId = DefaultValue;
        private FileInfo file;
        public int SortId
        {
            get { return sortId; }
            set { sortId = value; }
        }
        public FileInfo File
        {
            get { return file; }
        }
        /// <summary>
        /// Returns the name before its first dot, e.g. "a.b.cs" gives "a". It is empty when there
        /// is no file, no dot, or the name starts with a dot.
        /// </summary>
        public string GetKey()
        {
            string key = "";
            if (file != null)
            {
                if (file.Name != "" && file.Name.IndexOf('.') > 0)
                {
                    key = file.Name.Substring(0, file.Name.IndexOf('.'));
                }
            }
            return key;
        }
        public FileInfoEx(string fileName)
        {
            file = new FileInfo(fileName);
            sortId = DefaultValue;
            // Only non-designer .cs pages look up a stored order; a stored -1 means none, so
            // SortId stays DefaultValue.
            if (file.Extension.ToUpper() == ".CS" && file.Name.ToUpper().IndexOf("DESIGNER") == -1)
            {
                int tmpSortId = LibDal.Edit.GetPageSortId(file.Directory.Name, file.Name);
                if (tmpSortId != -1)
                    sortId = tmpSortId;
            }
        }
        
    }
    public class FileInfoSort : IComparer
    {
        #region IComparer Members

        public int Compare(object x, object y)
        {
            int xInt = ((FileInfoEx)x).SortId;
            int yInt = ((FileInfoEx)y).SortId;
            return (xInt - yInt);
        }

        #endregion
    }
    public class FileInfoSortByNumber : IComparer
    {

        #region IComparer Members

        /// <summary>
        /// The cover is forced to 0 and the back cover to 99999. Pages with neither a stored order
        /// nor a trailing number keep 999999 and so sort after the back cover. A side that is the
        /// cover or back cover skips the trailing-number fallback; the other side still uses it.
        /// </summary>
        public int Compare(object x, object y)
        {
            FileInfo xFile = ((FileInfoEx)x).File;
            FileInfo yFile = ((FileInfoEx)y).File;
            int xInt = ((FileInfoEx)x).SortId;
            int yInt = ((FileInfoEx)y).SortId;
            string xFileName = xFile.Name.Replace(".designer", "", StringComparison.OrdinalIgnoreCase).Replace(".cs", "", StringComparison.OrdinalIgnoreCase);
            string yFileName = yFile.Name.Replace(".designer", "", StringComparison.OrdinalIgnoreCase).Replace(".cs", "", StringComparison.OrdinalIgnoreCase);
            bool xContinue = true, yContinue = true;
            if (xFileName == "封面")
            {
                xInt = 0;
                xContinue = false;
            }
            if (yFileName == "封面")
            {
                yInt = 0;
                yContinue = false;
            }
            if (xFileName == "封底")
            {
                xInt = 99999;
                xContinue = false;
            }
            if (yFileName == "封底")
            {
                yInt = 99999;
                yContinue = false;
            }
            if (xContinue || yContinue)
            {
                // The trailing number is used only when no order was stored, e.g. "page12" gives
                // 12.
                if (xContinue && xInt == FileInfoEx.DefaultValue)
                {
                    xInt = getNumber(xFile.Name.Replace(".designer", "", StringComparison.OrdinalIgnoreCase).Replace(".cs", "", StringComparison.OrdinalIgnoreCase));
                    if (xInt == -1)
                        xInt = FileInfoEx.DefaultValue;
                }
                if (yContinue && yInt == FileInfoEx.DefaultValue)
                {
                    yInt = getNumber(yFile.Name.Replace(".designer", "", StringComparison.OrdinalIgnoreCase).Replace(".cs", "", StringComparison.OrdinalIgnoreCase));
                    if (yInt == -1)
                        yInt = FileInfoEx.DefaultValue;
                }
            }
          return xInt - yInt;

        }
        /// <summary>
        /// Collects the trailing ASCII digits 0-9, e.g. "p07" gives 7. A name ending in a non-digit
        /// gives -1, and int.Parse throws if the digits exceed int range.
        /// </summary>
        private int getNumber(string name)
        {
            string digits = "";
            for (int i = name.Length - 1; i >= 0; i--)
            {
                string ch = name.Substring(i, 1);
                int code = (int)(ch.ToCharArray()[0]);
                if (code >= 48 && code <= 57)
                {
                    digits = ch + digits;
                }
                else
                {
                    break;
                }
            }
            if (digits == "")
                return -1;

            return int.Parse(digits);

        }
        #endregion
    }
}
