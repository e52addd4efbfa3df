// Stands in for the WPF designer core (outside code): adorner panels (ICSharpCode.WpfDesign.Adorners).
// Only the members the designer parts call.
using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.WpfDesign.Adorners
{
    /// <summary>
    /// Where an adorner goes relative to the adorned element.
    /// </summary>
    public abstract class AdornerPlacement
    {
        /// <summary>
        /// The adorner covers the whole adorned element.
        /// </summary>
        public static readonly AdornerPlacement FillContent = new FillContentPlacement();

        public abstract Rect GetBounds(UIElement adorner, Size adornedElementSize);

        private sealed class FillContentPlacement : AdornerPlacement
        {
            public override Rect GetBounds(UIElement adorner, Size adornedElementSize)
            {
                return new Rect(adornedElementSize);
            }
        }
    }

    /// <summary>
    /// Lays out its adorners over the adorned element, each by its attached placement.
    /// </summary>
    public class AdornerPanel : Panel
    {
        public static readonly DependencyProperty PlacementProperty = DependencyProperty.RegisterAttached(
            "Placement", typeof(AdornerPlacement), typeof(AdornerPanel),
            new FrameworkPropertyMetadata(AdornerPlacement.FillContent, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public static void SetPlacement(UIElement adorner, AdornerPlacement placement)
        {
            adorner.SetValue(PlacementProperty, placement);
        }

        public static AdornerPlacement GetPlacement(UIElement adorner)
        {
            return (AdornerPlacement)adorner.GetValue(PlacementProperty);
        }

        protected override Size MeasureOverride(Size availableSize)
        {
            foreach (UIElement child in Children)
                child.Measure(availableSize);
            return new Size();
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            foreach (UIElement child in Children)
                child.Arrange(GetPlacement(child).GetBounds(child, finalSize));
            return finalSize;
        }
    }
}
