using System;
using System.Windows.Media;
using System.Windows;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using ICSharpCode.AvalonEdit.Editing;
using ICSharpCode.AvalonEdit.CodeCompletion;


namespace ICSharpCode.AvalonEdit.New
{
    /// <summary>
    /// Highlights every occurrence of highlightString except the one that starts inside [offset,
    /// offset + length), which is the match already navigated to.
    /// </summary>
    public class MatchStringColorizer : DocumentColorizingTransformer
    {
        private string highlightString = string.Empty;
        private int offset = 0;
        private readonly Color highlightBgColor = Colors.Yellow;
        private readonly double highlightOpacity = 0.6;
        private Brush highlightBgBrush;

        public MatchStringColorizer(string highlightString, int offset)
        {
            this.highlightString = highlightString;
            this.offset = offset;
            this.highlightBgBrush = new SolidColorBrush(highlightBgColor) { Opacity = highlightOpacity };
            if (this.highlightBgBrush.CanFreeze) this.highlightBgBrush.Freeze();
        }

        public MatchStringColorizer(string highlightString, int offset, Color bgColor, double opacity = 0.6)
        {
            this.highlightString = highlightString;
            this.offset = offset;
            this.highlightBgColor = bgColor;
            this.highlightOpacity = opacity;
        }


        protected override void ColorizeLine(DocumentLine line)
        {
            // A null or empty search string leaves the line unchanged, since an empty string would
            // match at every index.
            if (string.IsNullOrEmpty(highlightString)) return;
            int lineStartOffset = line.Offset;
            string text = CurrentContext.Document.GetText(line);
            int start = 0;
            int index;
            int highlightStringLength = this.highlightString.Length;

            while ((index = text.IndexOf(this.highlightString, start, StringComparison.Ordinal)) >= 0)
            {
                // These are document offsets. Example: with offset 40 and length 5, a match
                // starting at 40–44 stays plain and one at 45 is coloured.
                if (line.Offset + index < offset || line.Offset + index >= (offset + highlightStringLength))    //当前匹配项与跳转后实际定位项若重合,跳过此项;若不重合,初始化高亮背景。
                {
                    highlightBgBrush = new SolidColorBrush(highlightBgColor) { Opacity = highlightOpacity };
                    ChangeLinePart(lineStartOffset + index, lineStartOffset + index + highlightStringLength, element => { element.TextRunProperties.SetBackgroundBrush(highlightBgBrush); });
                }
                // Advancing by one rather than by the match length also finds overlapping matches,
                // such as "aa" twice in "aaa".
                start = index + 1;
            }

        }

    }
}
