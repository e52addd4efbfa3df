using System;
using System.Drawing;
using System.Windows.Forms;

namespace ICSharpCode.TextEditor
{
	/// <summary>
	/// The margin shows an image at the recognized line.
	/// </summary>
	public class SmartTagMargin : AbstractMargin
	{
		/// <summary>
		/// Margin's width.
		/// </summary>
		private const int SmartTagBarWidth = 24;

		/// <summary>
		/// Size of the margin.
		/// </summary>
		private static readonly Size SmartTagBarSize = new Size(SmartTagBarWidth, -1);

		/// <summary>
		/// Gets or sets image which should be drawn on line.
		/// </summary>
		public System.Drawing.Image Image { get; set; }

		/// <summary>
		/// Initializes a new instance of the SmartTagMargin class.
		/// </summary>
		/// <param name="textArea">
		/// A text area for margin.
		/// </param>
		public SmartTagMargin(TextArea textArea) : base(textArea)
		{
		}

		/// <summary>
		/// Size of the margin.
		/// </summary>
		public override Size Size
		{
			// A height of -1 leaves the height to the containing text area; only the 24-pixel
			// width is fixed.
			get
			{
				return SmartTagBarSize;
			}
		}

		/// <summary>
		/// Specifies wather the margin is visible.
		/// </summary>
		public override bool IsVisible
		{
			get
			{
				return true;
			}
		}

		private bool lineRecognized = false;
		/// <summary>
		/// Gets or sets value indicates wather the line is recognized.
		/// </summary>
		public bool LineRecognized
		{
			get
			{
				return lineRecognized;
			}
			set
			{
				lineRecognized = value;
				// The caret line is captured only at the moment recognition is switched on, so
				// later caret moves do not move the icon.
				if (value == true)
					TagLine = textArea.Caret.Position.Y;
				else
					TagLine = -1;
			}
		}

		/// <summary>
		/// Gets or sets index of the line where the smart tag should be displayed.
		/// </summary>
		public int TagLine { get; set; }

		/// <summary>
		/// Draws backgrond and image.
		/// </summary>
		/// <param name="g">
		/// A <see cref="System.Drawing.Graphics"/> to draw on.
		/// </param>
		/// <param name="rect">
		/// Region should be drawn.
		/// </param>
		public override void Paint(System.Drawing.Graphics g, Rectangle rect)
		{
			// An empty or negative clip area has nothing to paint.
			if ((rect.Width <= 0) || (rect.Height <= 0)) {
				return;
			}

			// Draw back ground.
			g.FillRectangle(Brushes.White, new Rectangle(drawingPosition.X,
				rect.Top, drawingPosition.Width, rect.Height));

			// The white background is still filled when nothing is recognized, which clears any
			// previously drawn icon.
			if (!LineRecognized) {
				return;
			}

			// Calculate position.
			int visibleLineNo = textArea.Document.GetVisibleLine(this.TagLine);
			int fontHeight = textArea.TextView.FontHeight;
			int top = visibleLineNo * fontHeight - textArea.VirtualTop.Y;

			// Draw image.
			if (IsLineInsideRegion(top, top + fontHeight, rect.Y, rect.Bottom)) {
				// A tag line inside a fold maps to the same visible line as the line above it, so
				// the icon is not drawn for a folded line.
				if (visibleLineNo == textArea.Document.GetVisibleLine(TagLine - 1)) {
					return;
				}

				g.DrawImage(Image, SmartTagRectangle);
			}
		}

		/// <summary>
		/// Gets smart tag's rectangle.
		/// </summary>
		public Rectangle SmartTagRectangle
		{
			get
			{
				int visibleLineNo = textArea.Document.GetVisibleLine(this.TagLine);
				int fontHeight = textArea.TextView.FontHeight;
				// Same offset as in Paint: with FontHeight 16, visible line 3 and VirtualTop.Y 20
				// give top 28, and the icon is a fixed 16x16 box inset 4 pixels.
				int top = visibleLineNo * fontHeight - textArea.VirtualTop.Y;

				return new Rectangle(drawingPosition.X + 4,
					drawingPosition.Y + top, 16, 16);
			}
		}

		/// <summary>
		/// Fired when the user clicks on smart tag's bar margin.
		/// </summary>
		public event EventHandler SmartTagClick;

		/// <summary>
		/// Handles mous down event, fires <see cref="SmartTagClick"/> event.
		/// </summary>
		/// <param name="mousePos">
		/// Position of the mouse.
		/// </param>
		/// <param name="mouseButtons">
		/// Clicked buttons.
		/// </param>
		public override void HandleMouseDown(Point mousePos, MouseButtons mouseButtons)
		{
			// Hit testing uses the same rectangle that Paint draws, so a click only counts over
			// the icon's area for the current TagLine.
			if (SmartTagRectangle.Contains(mousePos)) {
				if (SmartTagClick != null) {
					SmartTagClick(this, EventArgs.Empty);
				}
			}
		}

		/// <summary>
		/// Is used to detect wather smart tag's rectangle is the given region.
		/// </summary>
		/// <param name="top">
		/// Top.
		/// </param>
		/// <param name="bottom">
		/// Bottom.
		/// </param>
		/// <param name="regionTop">
		/// Region top.
		/// </param>
		/// <param name="regionBottom">
		/// Region bottom.
		/// </param>
		/// <returns>
		/// True if rectangle contains the region, false otherwise.
		/// </returns>
		private static bool IsLineInsideRegion(int top, int bottom, int regionTop, int regionBottom)
		{
			if ((top >= regionTop) && (top <= regionBottom)) {
				return true;
			}

			// Catches a line that starts above the region but extends into it; the first test only
			// covers a line whose top falls within the region.
			if ((regionTop > top) && (regionTop < bottom)) {
				return true;
			}

			return false;
		}
	}
}
