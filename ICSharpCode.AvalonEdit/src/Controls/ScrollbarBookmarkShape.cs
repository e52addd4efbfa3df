using System.Windows;
using System.Windows.Media.Effects;

namespace ICSharpCode.AvalonEdit.Controls
{
	/// <summary>
	/// Specifies the shape of the marker on the scroll bar.
	/// </summary>
	public enum ScrollbarBookmarkShape
	{
		/// <summary>
		/// Rectangle shape.
		/// </summary>
		Rectangle,
		/// <summary>
		/// Oval shape.
		/// </summary>
		Oval
	}
}
