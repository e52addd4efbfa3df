using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.Controls
{
	/// <summary>
	/// Where to align the scroll bar marker.
	/// </summary>
	public enum ScrollBarBookmarkAlignment
	{
		/// <summary>
		/// Align to left or top.
		/// </summary>
		LeftOrTop,
		/// <summary>
		/// Align to right or bottom.
		/// </summary>
		RightOrBottom,
		/// <summary>
		/// Align to center.
		/// </summary>
		Center
	}
}
