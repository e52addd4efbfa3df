#pragma warning disable 1591

using System;
using System.Windows.Forms;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Dom;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    /// <summary>
    /// A SharpDevelop view with no file that hosts the table settings control.
    /// </summary>
    public class DeskView : AbstractViewContentWithoutFile
    {
        public override Control Control
        {
            get
            {
                return deskSetting;
            }
        }
        /// <summary>
        /// Created with the view. Control always returns this same instance.
        /// </summary>
        DeskSetting deskSetting = new DeskSetting();
        public DeskView()
        {
            TitleName = "餐台设置";
            deskSetting.Location = new System.Drawing.Point(0, 0);
        }



        public override bool IsReadOnly
        {
            get
            {
                return false;
            }
        }



        /// <summary>
        /// The view has no file, so loading and saving are not supported.
        /// </summary>
        public override void Load()
        {
            throw new InvalidOperationException();
        }

        public override void Save()
        {
            throw new InvalidOperationException();
        }

        public override void RedrawContent()
        {
        }

        /// <summary>
        /// Disposes the hosted settings control.
        /// </summary>
        public override void Dispose()
        {
            deskSetting.Dispose();
        }
    }
}
#pragma warning restore 1591
