// Opens a file (or a sample) in the editor with the breakpoint gutter, FUNCTION/MAIN foldings,
// the vi mode and a completion list after '.'. WPF: this builds here but runs only on Windows.
using System;
using System.IO;
using System.Windows;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.CodeCompletion;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.Folding;
using ICSharpCode.AvalonEdit.Vi;
using SpecDesignerCommon;

static class Program
{
    [STAThread]
    static void Main(string[] args)
    {
        var editor = new TextEditor();
        editor.Text = args.Length > 0 ? File.ReadAllText(args[0]) : "MAIN\n  x := Add( 1 , 2 )\nEND MAIN\n";
        editor.TextArea.LeftMargins.Add(new BreakpointMargin());

        var foldings = FoldingManager.Install(editor.TextArea);
        var strategy = new FunctionFoldingStrategy();
        strategy.UpdateFoldings(foldings, editor.Document);
        editor.Document.Changed += (s, e) => strategy.UpdateFoldings(foldings, editor.Document);

        new ViEditMode(editor.TextArea, new PackageKey("example", PackageType.Standard));
        editor.Options.EnableViMode = args.Length > 1 && args[1] == "vi";

        editor.TextArea.TextEntered += (s, e) =>
        {
            if (e.Text != ".")
                return;
            var items = new[] { new CompletionData("Add", "Adds two numbers", CompletionDataType.API, new[] { "a" }, new[] { "b" }) };
            new DesignerCompletionWindow(editor, editor.TextArea, items).Show();
        };

        new Application().Run(new Window { Title = "Editor", Width = 640, Height = 480, Content = editor });
    }
}
