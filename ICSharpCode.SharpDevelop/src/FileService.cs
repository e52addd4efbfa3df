using System;
using System.Windows.Forms;
using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// Opens files and web addresses inside the workbench.
    /// </summary>
    public static class FileService
    {
        /// <summary>
        /// Shows the file or web address in a browser view; one that shows it already is brought
        /// to the front.
        /// </summary>
        public static IViewContent OpenFile(string fileName)
        {
            foreach (IViewContent content in WorkbenchSingleton.Workbench.ViewContentCollection)
            {
                BrowserView view = content as BrowserView;
                if (view != null && view.Address == fileName)
                {
                    view.WorkbenchWindow.SelectWindow();
                    return view;
                }
            }
            BrowserView browser = new BrowserView(fileName);
            WorkbenchSingleton.Workbench.ShowView(browser);
            return browser;
        }
    }
}

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// A view with a web browser showing one address.
    /// </summary>
    public class BrowserView : AbstractViewContentWithoutFile
    {
        readonly WebBrowser browser = new WebBrowser();

        public BrowserView(string address)
        {
            Address = address;
            TitleName = address;
            browser.Navigate(address);
        }

        public string Address { get; private set; }

        public override Control Control
        {
            get { return browser; }
        }

        public override void Dispose()
        {
            browser.Dispose();
        }
    }
}
