using System;
using System.Globalization;

namespace LibDal
{
    /// <summary>
    /// 页面编辑数据: the stored order of the pages of a package (PageSort), per folder and file.
    /// </summary>
    public static class Edit
    {
        /// <summary>
        /// The stored sort number of a page file in a folder; -1 when none is stored.
        /// </summary>
        public static int GetPageSortId(string folderName, string fileName)
        {
            object id = SqlHelper.Scalar("SELECT \"sortid\" FROM \"PageSort\" WHERE \"foldername\" = @p0 AND \"filename\" = @p1", folderName, fileName);
            if (id == null || id == DBNull.Value)
                return -1;
            return Convert.ToInt32(id, CultureInfo.InvariantCulture);
        }
    }
}
