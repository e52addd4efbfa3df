using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// The main window: the main menu and the toolbars built from the add-in tree, the views as
    /// tabs and the pads as pages of a panel docked at the right. After
    /// PersonOptionService.ValidTime minutes without keyboard or mouse input (0 = never) the
    /// login asks for the password again; when it is not given, the program closes.
    /// </summary>
    public class WpfWorkbench : Form, IWorkbench, IMessageFilter
    {
        public const string MainMenuPath = "/SharpDevelop/Workbench/MainMenu";
        public const string ToolBarPath = "/SharpDevelop/Workbench/JSMToolBar";
        public const string PadsPath = "/SharpDevelop/Workbench/Pads";

        readonly List<IViewContent> viewContents = new List<IViewContent>();
        readonly List<PadDescriptor> pads;
        readonly ToolbarServiceAdapter toolbarService = new ToolbarServiceAdapter();
        readonly MenuStrip mainMenu = new MenuStrip();
        readonly ToolStrip[] toolBars;
        readonly TabControl viewTabs = new TabControl();
        readonly TabControl padTabs = new TabControl();
        readonly Splitter padSplitter = new Splitter();
        readonly NotifyIcon notifyIcon = new NotifyIcon();
        readonly Timer lockTimer = new Timer();
        DateTime lastInput = DateTime.Now;

        public WpfWorkbench()
        {
            Text = ResourceService.GetString("MainWindow.DialogName");
            Size = new Size(1024, 700);
            StartPosition = FormStartPosition.CenterScreen;

            viewTabs.Dock = DockStyle.Fill;
            padTabs.Dock = DockStyle.Right;
            padTabs.Width = 260;
            padTabs.Visible = false;
            padSplitter.Dock = DockStyle.Right;
            padSplitter.Visible = false;
            Controls.Add(viewTabs);
            Controls.Add(padSplitter);
            Controls.Add(padTabs);

            // Docking goes from the last control added, so the menu is added last to sit on top
            // and the toolbars in reverse so the first one is just below it.
            toolBars = toolbarService.CreateToolbars(this, ToolBarPath);
            for (int i = toolBars.Length - 1; i >= 0; i--)
            {
                Controls.Add(toolBars[i]);
            }
            new MenuServiceAdapter().AddItemsToMenu(mainMenu.Items, this, MainMenuPath);
            MainMenuStrip = mainMenu;
            Controls.Add(mainMenu);

            pads = AddInTree.BuildItems<PadDescriptor>(PadsPath, this, false);
            foreach (PadDescriptor pad in pads)
            {
                ShowPad(pad);
            }
            notifyIcon.Icon = Icon;
            notifyIcon.Text = Text;

            Application.AddMessageFilter(this);
            lockTimer.Interval = 1000;
            lockTimer.Tick += LockTimer_Tick;
            lockTimer.Start();
        }

        /// <summary>
        /// Notes the time of each key (WM_KEYDOWN to WM_SYSKEYUP) and mouse (WM_MOUSEMOVE to
        /// WM_MOUSEWHEEL) message.
        /// </summary>
        public bool PreFilterMessage(ref Message m)
        {
            if ((m.Msg >= 0x100 && m.Msg <= 0x105) || (m.Msg >= 0x200 && m.Msg <= 0x20A))
            {
                lastInput = DateTime.Now;
            }
            return false;
        }

        void LockTimer_Tick(object sender, EventArgs e)
        {
            if (PersonOptionService.ValidTime <= 0 || DateTime.Now - lastInput < TimeSpan.FromMinutes(PersonOptionService.ValidTime))
            {
                return;
            }
            lockTimer.Stop();
            ICSharpCode.SharpDevelop.Login.Login login = new ICSharpCode.SharpDevelop.Login.Login { OnlyValid = true };
            if (login.ShowDialog(this) == DialogResult.OK)
            {
                lastInput = DateTime.Now;
            }
            else
            {
                Close();
            }
            if (!IsDisposed)
            {
                lockTimer.Start();
            }
        }

        public IList<IViewContent> ViewContentCollection
        {
            get { return viewContents; }
        }

        public IList<PadDescriptor> PadContentCollection
        {
            get { return pads; }
        }

        public IWorkbenchWindow ActiveWorkbenchWindow
        {
            get { return viewTabs.SelectedTab as IWorkbenchWindow; }
        }

        public void ShowView(IViewContent content)
        {
            WorkbenchWindow window = new WorkbenchWindow(viewTabs, content);
            content.WorkbenchWindow = window;
            viewContents.Add(content);
            viewTabs.TabPages.Add(window);
            window.SelectWindow();
        }

        /// <summary>
        /// Shows the pad's page (made on first use) in the pad panel and selects it.
        /// </summary>
        public void ShowPad(PadDescriptor pad)
        {
            TabPage page = null;
            foreach (TabPage p in padTabs.TabPages)
            {
                if (p.Tag == pad)
                {
                    page = p;
                }
            }
            if (page == null)
            {
                Control content = pad.PadContent;
                if (content == null)
                {
                    return;
                }
                page = new TabPage(pad.Title);
                page.Tag = pad;
                content.Dock = DockStyle.Fill;
                page.Controls.Add(content);
                padTabs.TabPages.Add(page);
            }
            padTabs.Visible = true;
            padSplitter.Visible = true;
            padTabs.SelectedTab = page;
        }

        /// <summary>
        /// Shows a balloon with the title and text at the tray icon.
        /// </summary>
        public void NotifyTrayIcon(string title, string text)
        {
            notifyIcon.Visible = true;
            notifyIcon.ShowBalloonTip(5000, title, text, ToolTipIcon.Info);
        }

        /// <summary>
        /// Updates the toolbar buttons from their codons again (icon and enable).
        /// </summary>
        public void UpdateToolBar()
        {
            foreach (ToolStrip toolBar in toolBars)
            {
                toolbarService.UpdateToolbar(toolBar);
            }
        }

        /// <summary>
        /// Closes the main window; <see cref="WorkBenchService"/> may keep it open.
        /// </summary>
        public void CloseShareDevelop()
        {
            Close();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (!WorkBenchService.IsCloseWindow())
            {
                e.Cancel = true;
            }
            else
            {
                WorkBenchService.CloseWindowEvent();
            }
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            notifyIcon.Visible = false;
            notifyIcon.Dispose();
            lockTimer.Dispose();
            Application.RemoveMessageFilter(this);
            foreach (IViewContent content in viewContents)
            {
                content.Dispose();
            }
            base.OnFormClosed(e);
        }
    }

    /// <summary>
    /// The tab that holds one view.
    /// </summary>
    public class WorkbenchWindow : TabPage, IWorkbenchWindow
    {
        readonly TabControl tabControl;
        readonly List<IViewContent> viewContents = new List<IViewContent>();

        public WorkbenchWindow(TabControl tabControl, IViewContent content)
        {
            this.tabControl = tabControl;
            viewContents.Add(content);
            Text = content.TitleName;
            content.Control.Dock = DockStyle.Fill;
            Controls.Add(content.Control);
        }

        public List<IViewContent> ViewContents
        {
            get { return viewContents; }
        }

        public void SelectWindow()
        {
            tabControl.SelectedTab = this;
        }
    }
}
