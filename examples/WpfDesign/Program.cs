/*
 * Builds a canvas holding one button and changes the button's Width while a XamlPropertyListener
 * prints each change. It then prints the canvas size, an out-of-bounds check for a rectangle and
 * the inverted IsEnabled. Finally it removes the button, subscribes to the property-conversion
 * event and raises that event once for Width.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.WpfDesign.Designer;
using ICSharpCode.WpfDesign.Designer.Converters;
using ICSharpCode.WpfDesign.Designer.Xaml;
using ICSharpCode.WpfDesign.XamlDom;

namespace Examples.WpfDesign
{
    /// <summary>
    /// Uses the designer helpers on a canvas with one button. WPF only: it compiles here and runs on Windows.
    /// </summary>
    static class Program
    {
        [STAThread]
        static void Main()
        {
            var canvas = new Canvas { Width = 500, Height = 300 };
            var button = new Button { Width = 100, Height = 30 };
            canvas.Children.Add(button);

            // The listener lives only for this block, around the single change of Width from 100
            // to 120.
            using (new XamlPropertyListener(button, FrameworkElement.WidthProperty,
                e => Console.WriteLine("Width {0} -> {1}", e.OldValue, e.NewValue)))
            {
                button.Width = 120;
            }

            Console.WriteLine("Size of the canvas: " + ModelTools.GetSize(canvas));
            // The rectangle starts at x 450 and is 120 wide, so it reaches 570, past the canvas
            // width of 500.
            Console.WriteLine("(450,0,120,30) outside: " + ModelTools.IsOutsideTheControl(canvas, new Rect(450, 0, 120, 30)));
            Console.WriteLine("Enabled inverted: " + BooleanInverterConverter.Instance.Convert(button.IsEnabled, typeof(bool), null, null));

            canvas.RemoveChild(button);
            Console.WriteLine("Children left: " + canvas.Children.Count);

            // The handler is added before the next line, so the event that line raises can reach
            // it.
            XamlPropertyValidationFunc.PropertyTransValidate += (sender, e) => Console.WriteLine("Converting " + e.PropertyName);
            XamlPropertyValidationFunc.OnPropertyTransValidate(canvas, new PropertyTransValidateEventArgs("Width"));
        }
    }
}
