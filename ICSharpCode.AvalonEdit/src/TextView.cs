using System;
using System.Windows;
using System.Windows.Automation.Peers;
using System.Windows.Controls;
using System.Windows.Threading;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Highlighting;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit
{
    /// <summary>
    /// Handler signature for vertical scroll offset changes, carrying plain EventArgs without the
    /// new offset.
    /// </summary>
    public delegate void VerticalOffsetEventHandler(object sender, EventArgs args);
}
