using System.Drawing;
using System.Windows.Forms;
using ICSharpCode.TextEditor.Document;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// A strip of the text area that paints itself; the text area lays the visible ones out from the left.
	/// </summary>
	public abstract class AbstractMargin
	{
		protected TextArea textArea;
		protected Rectangle drawingPosition = new Rectangle(0, 0, -1, -1);
		
		protected AbstractMargin(TextArea textArea)
		{
			this.textArea = textArea;
		}
		
		/// <summary>
		/// Where the text area placed the margin, in text-area coordinates.
		/// </summary>
		public Rectangle DrawingPosition {
			get { return drawingPosition; }
			set { drawingPosition = value; }
		}
		
		/// <summary>
		/// A width or height of -1 takes the rest of the text area.
		/// </summary>
		public virtual Size Size {
			get { return new Size(-1, -1); }
		}
		
		public virtual bool IsVisible {
			get { return true; }
		}
		
		public virtual void Paint(Graphics g, Rectangle rect)
		{
		}
		
		public virtual void HandleMouseDown(Point mousePos, MouseButtons mouseButtons)
		{
		}
	}
}
