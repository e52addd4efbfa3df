/*
 * Shows a MenuOption control as a workbench view without a file, titled from the TitleMakeOption
 * resource. The view returns that one control through Control, reports itself as writable and
 * disposes the control with itself. It has no file contents, so Load and Save both throw
 * NotSupportedException, and RedrawContent does nothing.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.Data;
using ICSharpCode.Core;
using ICSharpCode.SharpDevelop.Bookmarks;
using ICSharpCode.SharpDevelop.Document.Selection;
using ICSharpCode.TextEditor;
using TabStripControlLibrary;


namespace ICSharpCode.SharpDevelop.Gui.Ralvedex
{
    public class OptionView : AbstractViewContentWithoutFile
    {
        /// <summary>
        /// One instance for the view's lifetime; Control returns it each time.
        /// </summary>
        private MenuOption menuOption = new MenuOption();
        public override System.Windows.Forms.Control Control
        {
            get { return menuOption; }
        }

        public OptionView()
        {
            TitleName = ResourceService.GetString("Z.ElbeVio.Window.TitleMakeOption");
            menuOption.Location = new System.Drawing.Point(0, 0);
        }

        public override bool IsReadOnly 
        { 
            get { return false; } 
        }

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
        /// Releases the wrapped control along with the view.
        /// </summary>
        public override void Dispose()
        {
            menuOption.Dispose();
        }
    }
}
