using System;
using System.Drawing;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The line numbers, shown while TextEditorControl.ShowLineNumbers is on.
	/// </summary>
	public class GutterMargin : AbstractMargin
	{
		public GutterMargin(TextArea textArea) : base(textArea)
		{
		}
		
		public override Size Size {
			get {
				int digits = Math.Max(3, textArea.Document.TotalNumberOfLines.ToString().Length);
				return new Size((int)(digits * textArea.TextView.WidthOfChar) + 8, -1);
			}
		}
		
		public override bool IsVisible {
			get { return textArea.MotherTextEditorControl.ShowLineNumbers; }
		}
		
		public override void Paint(Graphics g, Rectangle rect)
		{
			if (rect.Width <= 0 || rect.Height <= 0) {
				return;
			}
			g.FillRectangle(SystemBrushes.Control, drawingPosition.X, rect.Top, drawingPosition.Width, rect.Height);
			int fontHeight = textArea.TextView.FontHeight;
			Font font = textArea.TextView.Font;
			for (int line = Math.Max(0, (rect.Top + textArea.VirtualTop.Y) / fontHeight); line < textArea.Document.TotalNumberOfLines; ++line) {
				int top = line * fontHeight - textArea.VirtualTop.Y;
				if (top > rect.Bottom) {
					break;
				}
				string number = (line + 1).ToString();
				g.DrawString(number, font, Brushes.Teal, drawingPosition.Right - 4 - number.Length * textArea.TextView.WidthOfChar, top, StringFormat.GenericTypographic);
			}
			g.DrawLine(SystemPens.ControlDark, drawingPosition.Right - 1, rect.Top, drawingPosition.Right - 1, rect.Bottom);
		}
	}
}
