using System;
using System.Windows;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit.Rendering
{
	/// <summary>
	/// Highlights lines.
	/// </summary>
	internal sealed class ErrorLineHighlightRenderer : IBackgroundRenderer
	{
		public static readonly Color DefaultBackground = Colors.DarkRed;
		public static readonly Color DefaultForeground = Colors.Black;
		public static readonly Color DefaultBorder = Color.FromArgb(0x34, 0x00, 0xFF, 0x6E);

		/// <inheritdoc />
		public KnownLayer Layer => KnownLayer.Selection;

		int line;

		/// <summary>
		/// Line to highlight.
		/// </summary>
		public int Line
		{
			get => line;

			set
			{
				// Only a real change invalidates the layer, avoiding redundant redraws.
				if (line != value)
				{
					line = value;
					textView.InvalidateLayer(this.Layer);
				}
			}
		}

		public Brush BackgroundBrush { get; set; }
		public Pen BorderPen { get; set; }

		readonly TextView textView;

		public ErrorLineHighlightRenderer(TextView textView)
		{
			if (textView == null)
				throw new ArgumentNullException(nameof(textView));
			// Frozen brushes and pens cannot change later and may be shared across threads.
			BorderPen = new Pen(new SolidColorBrush(DefaultBorder), 1);
			BorderPen.Freeze();
			BackgroundBrush = new SolidColorBrush(DefaultBackground);
			BackgroundBrush.Freeze();

			this.textView = textView;
			this.textView.BackgroundRenderers.Add(this);

			line = 0;
		}

		/// <inheritdoc />
		public void Draw(TextView textView, DrawingContext drawingContext)
		{
			var geo = new BackgroundGeometryBuilder();
			// GetVisualLine returns null when the line is not currently built, such as off-screen
			// or 0 (lines are 1-based), so nothing is drawn then.
			var vline = this.textView.GetVisualLine(line);
			if (vline == null) return;

			// Viewport coordinates: VisualTop is document-relative, so subtracting the scroll
			// offset keeps the band on the line while scrolling. Full ActualWidth spans the whole
			// view.
			var top = vline.VisualTop - this.textView.ScrollOffset.Y;
			geo.AddRectangle(textView, new Rect(0, top, textView.ActualWidth, vline.Height));
			var geometry = geo.CreateGeometry();
			if (geometry != null) 
				drawingContext.DrawGeometry(BackgroundBrush, BorderPen, geometry);
		}
	}
}
