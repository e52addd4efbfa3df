/*
 * Draws document lines on a fixed grid and converts between character columns, screen columns and
 * mouse points. Every character takes one cell of WidthOfChar, and a tab advances to the next
 * multiple of TabIndent. GetVisualColumn, GetLogicalPosition and Paint each repeat that tab rule,
 * so a change to it must be made in all three. Lines are FontHeight tall, and both axes are
 * shifted by textArea.VirtualTop.
 */
using System;
using System.Drawing;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// Paints the text with the selection, the caret and the marks the editor's Show* switches ask for.
	/// </summary>
	public class TextView : AbstractMargin
	{
		const int TabIndent = 4;
		const int VRulerColumn = 80;
		
		/// <summary>
		/// Font that widthOfChar was last measured for; compared by reference, so any new Font
		/// object triggers a new measurement.
		/// </summary>
		Font measuredFont;
		float widthOfChar;
		
		public TextView(TextArea textArea) : base(textArea)
		{
		}
		
		public Font Font {
			get { return textArea.Font; }
		}
		
		public int FontHeight {
			get { return Font.Height; }
		}
		
		public float WidthOfChar {
			get {
				if (measuredFont != Font) {
					using (Bitmap bitmap = new Bitmap(1, 1))
					using (Graphics g = Graphics.FromImage(bitmap)) {
						// Twenty 'M's measured without padding and divided by 20 give the cell
						// width; every character is later drawn at visual * width.
						widthOfChar = g.MeasureString(new string('M', 20), Font, int.MaxValue, StringFormat.GenericTypographic).Width / 20f;
					}
					measuredFont = Font;
				}
				return widthOfChar;
			}
		}
		
		/// <summary>
		/// Screen column of a character column, with tabs widened to the next tab stop.
		/// </summary>
		public int GetVisualColumn(int line, int logicalColumn)
		{
			IDocument document = textArea.Document;
			LineSegment segment = document.GetLineSegment(line);
			int visual = 0;
			for (int i = 0; i < logicalColumn && i < segment.Length; ++i) {
				// Example: a tab at visual 5 gives (5/4+1)*4 = 8; at visual 4 it gives 8, so a tab
				// always advances. Columns past the line end are ignored.
				visual = document.GetCharAt(segment.Offset + i) == '\t' ? (visual / TabIndent + 1) * TabIndent : visual + 1;
			}
			return visual;
		}
		
		/// <summary>
		/// The document position nearest to a point of the text area.
		/// </summary>
		public TextLocation GetLogicalPosition(Point p)
		{
			IDocument document = textArea.Document;
			// Clamped so points above or below the text map to the first or last line.
			int line = Math.Max(0, Math.Min((p.Y + textArea.VirtualTop.Y) / FontHeight, document.TotalNumberOfLines - 1));
			float wanted = (p.X - drawingPosition.X + textArea.VirtualTop.X) / WidthOfChar;
			LineSegment segment = document.GetLineSegment(line);
			int visual = 0;
			int column = 0;
			for (; column < segment.Length; ++column) {
				int next = document.GetCharAt(segment.Offset + column) == '\t' ? (visual / TabIndent + 1) * TabIndent : visual + 1;
				// Splits at each cell's midpoint, so a click lands before the character whose cell
				// it hits left of centre. With wanted 0.4 the column is 0, and with 0.6 it is 1. A
				// tab spanning 1..4 splits at 2.5.
				if (wanted < (visual + next) / 2f) {
					break;
				}
				visual = next;
			}
			return new TextLocation(column, line);
		}
		
		public override void Paint(Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0) {
				return;
			}
			TextEditorControl editor = textArea.MotherTextEditorControl;
			IDocument document = textArea.Document;
			int fontHeight = FontHeight;
			float charWidth = WidthOfChar;
			float left = drawingPosition.X - textArea.VirtualTop.X;
			g.FillRectangle(Brushes.White, rect);
			
			// Only the first selection of the collection is painted.
			ISelection selection = textArea.SelectionManager.HasSomethingSelected ? textArea.SelectionManager.SelectionCollection[0] : null;
			// No upper bound on line; the loop ends once a line's top passes rect.Bottom.
			for (int line = Math.Max(0, (rect.Top + textArea.VirtualTop.Y) / fontHeight); ; ++line) {
				int top = line * fontHeight - textArea.VirtualTop.Y;
				if (top > rect.Bottom) {
					break;
				}
				// Rows past the document's end get '~' and keep the loop going until the bottom.
				if (line >= document.TotalNumberOfLines) {
					if (editor.ShowInvalidLines) {
						g.DrawString("~", Font, Brushes.Red, left, top, StringFormat.GenericTypographic);
					}
					continue;
				}
				LineSegment segment = document.GetLineSegment(line);
				if (selection != null && line >= selection.StartPosition.Y && line <= selection.EndPosition.Y) {
					int from = line == selection.StartPosition.Y ? GetVisualColumn(line, selection.StartPosition.X) : 0;
					// Lines selected through their end get one extra cell, so a selected empty
					// line still shows a band.
					int to = line == selection.EndPosition.Y ? GetVisualColumn(line, selection.EndPosition.X) : GetVisualColumn(line, segment.Length) + 1;
					g.FillRectangle(Brushes.LightSteelBlue, left + from * charWidth, top, (to - from) * charWidth, fontHeight);
				}
				int visual = 0;
				for (int i = 0; i < segment.Length; ++i) {
					char c = document.GetCharAt(segment.Offset + i);
					float x = left + visual * charWidth;
					if (c == '\t') {
						if (editor.ShowTabs) {
							g.DrawString("\u00BB", Font, Brushes.Gray, x, top, StringFormat.GenericTypographic);
						}
						visual = (visual / TabIndent + 1) * TabIndent;
					} else {
						if (c == ' ') {
							if (editor.ShowSpaces) {
								g.DrawString("\u00B7", Font, Brushes.Gray, x, top, StringFormat.GenericTypographic);
							}
						} else {
							g.DrawString(c.ToString(), Font, Brushes.Black, x, top, StringFormat.GenericTypographic);
						}
						++visual;
					}
				}
				// Drawn only where the line has a delimiter, so a final line without a newline
				// gets none.
				if (editor.ShowEOLMarkers && segment.DelimiterLength > 0) {
					g.DrawString("\u00B6", Font, Brushes.Gray, left + visual * charWidth, top, StringFormat.GenericTypographic);
				}
			}
			if (editor.ShowVRuler) {
				float x = left + VRulerColumn * charWidth;
				g.DrawLine(Pens.LightGray, x, rect.Top, x, rect.Bottom);
			}
			// The caret is drawn only while the text area has focus.
			if (textArea.Focused) {
				TextLocation caret = textArea.Caret.Position;
				float x = left + GetVisualColumn(caret.Y, caret.X) * charWidth;
				int top = caret.Y * fontHeight - textArea.VirtualTop.Y;
				g.DrawLine(Pens.Black, x, top, x, top + fontHeight - 1);
			}
		}
	}
}
