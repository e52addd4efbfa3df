using System;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Project.Dialogs
{
    /// <summary>
    /// 菜式图片，在导出图片的菜式名以菜式的索引来命名
    /// 例如  Index=0   图片的名称=000，以便再导入的时候确定菜式的编号
    /// </summary>
    public class ImportImage
    {
        //菜式图片索引
        private int _index = 0;
        //文件名
        private string _fileName;
        //填充模式
        private ImageLayout _imgLayout;

        /// <summary>
        /// Defaults to 0 and is not range-checked. It is the key used to match an image back to its
        /// dish on import.
        /// </summary>
        public int Index
        {
            get
            {
                return _index;
            }
            set
            {
                _index = value;
            }
        }

        /// <summary>
        /// Null until set.
        /// </summary>
        public string FileName
        {
            get
            {
                return _fileName;
            }
            set
            {
                _fileName = value;
            }
        }

        /// <summary>
        /// Defaults to ImageLayout.None until set.
        /// </summary>
        public ImageLayout ImgLayout
        {
            get
            {
                return _imgLayout;
            }
            set
            {
                _imgLayout = value;
            }
        }
    }
}
