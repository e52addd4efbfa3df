using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace ICSharpCode.SharpDevelop.Gui
{
    /// <summary>
    /// The main window: the open views (each in its own window) and the pads.
    /// </summary>
    public interface IWorkbench
    {
        /// <summary>
        /// The views that are open, in the order they were shown.
        /// </summary>
        IList<IViewContent> ViewContentCollection { get; }

        /// <summary>
        /// The pads declared in the add-in tree.
        /// </summary>
        IList<PadDescriptor> PadContentCollection { get; }

        /// <summary>
        /// The window of the view that is in front, or null when no view is open.
        /// </summary>
        IWorkbenchWindow ActiveWorkbenchWindow { get; }

        /// <summary>
        /// Opens the view in a new window and brings it to the front.
        /// </summary>
        void ShowView(IViewContent content);
    }

    /// <summary>
    /// The window that holds a view.
    /// </summary>
    public interface IWorkbenchWindow
    {
        List<IViewContent> ViewContents { get; }

        /// <summary>
        /// Brings this window to the front.
        /// </summary>
        void SelectWindow();
    }

    /// <summary>
    /// Something shown in a workbench window; its WinForms control fills the window.
    /// </summary>
    public interface IViewContent : IDisposable
    {
        Control Control { get; }

        string TitleName { get; set; }

        IWorkbenchWindow WorkbenchWindow { get; set; }

        /// <summary>
        /// True while the view has changes that are not saved.
        /// </summary>
        bool IsDirty { get; }

        /// <summary>
        /// True when the view shows no file of its own.
        /// </summary>
        bool IsViewOnly { get; }

        /// <summary>
        /// The names of the files the view shows.
        /// </summary>
        IList<string> Files { get; }
    }

    /// <summary>
    /// A view that saves itself in its own way; true when it did.
    /// </summary>
    public interface ICustomizedCommands
    {
        bool SaveCommand();
    }
}
