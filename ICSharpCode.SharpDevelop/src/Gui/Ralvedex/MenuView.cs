/*
 * Shows a MenuEdit control as a workbench view that has no backing file. The view hands out that
 * one control, reports itself as editable and disposes the control along with itself. Load and
 * Save throw NotSupportedException, so this view cannot be loaded or saved through them.
 */
using System;
using System.Text;
using ICSharpCode.Core;
using System.Windows.Forms;
using System.Drawing;
using ICSharpCode.Core.WinForms;
using ICSharpCode.SharpDevelop.Gui;
using ICSharpCode.SharpDevelop.Gui.Ralvedex;

namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public class MenuView : AbstractViewContentWithoutFile
    {

        /// <summary>
        /// Created together with the view; Control returns this same instance on every call.
        /// </summary>
        private MenuEdit menuEdit = new MenuEdit();
        public MenuView()
        {
            TitleName = ResourceService.GetString("Z.ElbeVio.Window.TitleMenuData");// "菜单设计";
            menuEdit.Location = new System.Drawing.Point(0, 0);
        }

        public override System.Windows.Forms.Control Control
        {
            get { return menuEdit; }
        }

        public override bool IsReadOnly 
        { 
            get { return false; } 
        }

        /// <summary>
        /// Throws instead of loading, so any caller that invokes Load on this view must expect the
        /// exception.
        /// </summary>
        public override void Load()
        {
            throw new NotSupportedException();
        }

        public override void Save()
        {
            throw new NotSupportedException();
        }

        public override void RedrawContent()
        {

        }

        /// <summary>
        /// Disposes only the wrapped control; the view holds nothing else.
        /// </summary>
        public override void Dispose()
        {
            menuEdit.Dispose();
        }
    }
}
