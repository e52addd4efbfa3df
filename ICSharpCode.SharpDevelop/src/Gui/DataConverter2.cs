using System;
using System.Globalization;
using System.Windows.Data;
namespace ICSharpCode.SharpDevelop.Gui
{
	/// <summary>
	/// Maps a top-level menu header to the path of its icon file. Menus not listed here get the
	/// default icon at the end of the chain.
	/// </summary>
	[ValueConversion(typeof(string), typeof(string))]
	public class DataConverter2 : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			// A non-string value throws InvalidCastException here, and a null value throws on the
			// first CompareTo call below.
			string strIconName = (string)value;
			string strTemp;
			// Headers are matched with their leading underscore access-key marker, so the bound
			// value must be the raw header such as "_View", not "View".
			if (strIconName.CompareTo("_View") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\508.ico";
			}
			else if (strIconName.CompareTo("_File") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\509.ico";
			}
			else if (strIconName.CompareTo("_Edit") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\510.ico";
			}
			else if (strIconName.CompareTo("_Build") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\511.ico";
			}
			else if (strIconName.CompareTo("_Debug") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\512.ico";
			}
			else if (strIconName.CompareTo("_Search") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\513.ico";
			}
			else if (strIconName.CompareTo("_Analysis") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\515.ico";
			}
			else if (strIconName.CompareTo("_Tools") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\514.ico";
			}
			else if (strIconName.CompareTo("_Window") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\513.ico";
			}
			else if (strIconName.CompareTo("_Help") == 0)
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\512.ico";
			}
			else
			{
				strTemp = "F:\\test\\SharpDevelop_4.4.1.9729_Source\\511.ico";
			}
			return strTemp;
		}

		/// <summary>
		/// Returns the value unchanged, so a two-way binding gets back the icon path rather than
		/// the menu name.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter,
			System.Globalization.CultureInfo culture)
		{
			string strIconName = (string)value; 
			return strIconName;
		}
	}
}
