using System.Windows;
using ICSharpCode.WpfDesign;
using ICSharpCode.WpfDesign.Extensions;

namespace ICSharpCode.WpfDesign.Designer.Extensions
{
	/// <summary>
	/// Mutable holder with public fields; reads and writes need no property call.
	/// </summary>
	class Bounds
	{
		public double X;
		public double Y;
		public double Left, Top;
	}
}
