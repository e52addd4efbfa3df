using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>
    /// 对方法体内的非编辑区域着灰色
    /// 非编辑区域包括: 函数参数SCOPE
    /// </summary>
    public class NonHighlightingColorizer : DocumentColorizingTransformer
    {
        protected override void ColorizeLine(DocumentLine line)
        {
            int start = line.Offset;
            int end = line.EndOffset;
            // Only a line whose start offset reports true is greyed; null or false leaves the line
            // untouched.
            bool? isEdit = CurrentContext.Document.SectionProvider.IsEditable(start);
            if (isEdit.GetValueOrDefault() == true && isEdit.HasValue)
            {
                // Covers the whole line from its offset to its end offset, without the delimiter.
                ChangeLinePart(start, end,
                    element =>
                    {
                        element.TextRunProperties.SetForegroundBrush(System.Windows.Media.Brushes.Gray);
                    });
            }
        }
    }
}
