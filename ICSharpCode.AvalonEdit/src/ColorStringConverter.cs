using System;
using System.Windows.Data;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

namespace ICSharpCode.AvalonEdit
{
    public class ColorStringConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = value == null ? null : value.ToString();
            if (string.IsNullOrEmpty(s))
            {
                return Colors.White;
            }
            else
            {
                // Adds the prefix so a bare hex string such as "FF8000" parses as "#FF8000".
                if (s[0] != '#')
                    s = "#" + s;

                try
                {
                    return (Color)ColorConverter.ConvertFromString(s);
                }
                catch
                {
                    // An unparseable string falls back to white, just as null and empty do.
                    return Colors.White;
                }
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: converting back always throws.
            throw new System.InvalidCastException();
        }
    }
}
