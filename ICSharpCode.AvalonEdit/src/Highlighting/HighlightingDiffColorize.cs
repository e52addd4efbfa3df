using System.Collections.Generic;
using System.Windows.Media;

using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Rendering;
using SpecDesigner.Infrastructure.Model;

namespace ICSharpCode.AvalonEdit.Highlighting
{
    /// <summary>
    /// Colours each line red when it is listed as differing and black otherwise; the first and last
    /// lines of a verification section also get a white background.
    /// </summary>
    public class HighlightingDiffColorize : DocumentColorizingTransformer
    {
        public List<DiffColor> DiffColorlist; // 구문 색상 지정할 리스트.

        protected override void ColorizeLine(DocumentLine line)
        {
            int lineStartOffset = line.Offset;
            int lineEndOffset = line.EndOffset;

            bool isExist = false;
            // Only the first matching entry counts, so duplicate line numbers still give one red
            // pass. An empty list leaves every line black.
            foreach (var item in DiffColorlist)
            {
                if (item.LineNumber == line.LineNumber)
                {
                    ChangeLinePart(lineStartOffset, lineEndOffset, (VisualLineElement element) => element.TextRunProperties.SetForegroundBrush(Brushes.Red));
                    isExist = true;
                    break;
                }
            }

            if (!isExist)
            {
                ChangeLinePart(lineStartOffset, lineEndOffset, (VisualLineElement element) => element.TextRunProperties.SetForegroundBrush(Brushes.Black));
            }

            // 검증 섹션 배경색 변경
            SegmentObject verifySegment = CurrentContext.Document.SectionProvider.Find(ContentType.SEC, line.LineNumber);

            // The section's Offset and EndOffset are compared with line numbers here, not
            // character offsets, so lines inside the section keep their background.
            if (null != verifySegment)
            {
                // 시작 라인과 끝 라인이면 바로 배경 색을 칠한다.
                if (verifySegment.Offset == line.LineNumber || verifySegment.EndOffset == line.LineNumber)
                {
                    ChangeLinePart(lineStartOffset, lineEndOffset, (VisualLineElement element) => element.TextRunProperties.SetBackgroundBrush(Brushes.White));
                }
            }
        }
    }
}
