using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.WpfDesign.Designer
{
    /// <summary>
    /// A helper class to remove controls that might not be accounted for by the designItem support.
    /// </summary>
    public static class RemoveChildHelper
    {
        /// <summary>
        /// Only Panel, Decorator, ContentPresenter and ContentControl parents are handled; for any
        /// other parent this does nothing.
        /// </summary>
        public static void RemoveChild(this DependencyObject parent, UIElement child)
        {
            switch (parent)
            {
                case Panel panel:
                    panel.Children.Remove(child);
                    break;
                // Single-child parents are cleared only when they hold this exact child, so a
                // different child is never dropped.
                case Decorator decorator:
                {
                    if (decorator.Child == child)
                    {
                        decorator.Child = null;
                    }

                    break;
                }
                case ContentPresenter presenter:
                {
                    if (presenter.Content == child)
                    {
                        presenter.Content = null;
                    }

                    break;
                }
                case ContentControl contentControl:
                {
                    if (contentControl.Content == child)
                    {
                        contentControl.Content = null;
                    }

                    break;
                }
            }
        }
    }
}
