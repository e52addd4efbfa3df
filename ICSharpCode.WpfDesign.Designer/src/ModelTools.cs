using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ICSharpCode.WpfDesign.Designer
{
    /// <summary>
    /// Sizes, bounds and container changes of design item views.
    /// </summary>
    public static class ModelTools
    {
        /// <summary>
        /// The size set on the element, or its laid-out size where none is set.
        /// </summary>
        public static Size GetSize(UIElement element)
        {
            var frameworkElement = element as FrameworkElement;
            if (frameworkElement == null)
                return element.RenderSize;

            var width = double.IsNaN(frameworkElement.Width) ? frameworkElement.ActualWidth : frameworkElement.Width;
            var height = double.IsNaN(frameworkElement.Height) ? frameworkElement.ActualHeight : frameworkElement.Height;
            return new Size(width, height);
        }

        /// <summary>
        /// True when the bounds, given relative to the control, reach beyond the control's area.
        /// </summary>
        public static bool IsOutsideTheControl(UIElement control, Rect bounds)
        {
            return !new Rect(GetSize(control)).Contains(bounds);
        }

        /// <summary>
        /// The element's bounds in the coordinates of relativeTo.
        /// </summary>
        public static Rect BoundsRelativeTo(FrameworkElement element, FrameworkElement relativeTo)
        {
            return new Rect(element.TranslatePoint(new Point(), relativeTo), GetSize(element));
        }

        /// <summary>
        /// Moves the items into the panel of the new container, keeping where they are on screen.
        /// </summary>
        public static void ChangeContainer(IEnumerable<IDesignItem> items, IDesignItem newContainer)
        {
            var containerView = (Panel)newContainer.View;
            foreach (var item in items)
            {
                var view = (FrameworkElement)item.View;
                var bounds = BoundsRelativeTo(view, containerView);

                (view.Parent ?? VisualTreeHelper.GetParent(view))?.RemoveChild(view);
                containerView.Children.Add(view);
                Canvas.SetLeft(view, bounds.Left);
                Canvas.SetTop(view, bounds.Top);

                item.Parent = newContainer;
            }
        }
    }
}
