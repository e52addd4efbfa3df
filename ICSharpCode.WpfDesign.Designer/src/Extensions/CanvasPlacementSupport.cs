using System.Windows;
using ICSharpCode.WpfDesign.Extensions;

namespace ICSharpCode.WpfDesign.Designer.Extensions
{
    /// <summary>
    /// Placement in a Canvas: items go where their bounds lie within the canvas.
    /// </summary>
    public class CanvasPlacementSupport : DefaultExtension, IPlacementBehavior
    {
        public virtual bool CanPlaceItem(PlacementInformation info)
        {
            return CanPlaceItem(info.Item, info.Bounds);
        }

        /// <summary>
        /// The position is relative to the canvas; it must lie inside the canvas.
        /// </summary>
        public virtual bool CanPlaceItem(IDesignItem designItem, Rect position)
        {
            return !ModelTools.IsOutsideTheControl(ExtendedItem.View, position);
        }

        /// <summary>
        /// Called with the bounds the items are about to get. A plain canvas takes them as they
        /// are; placements with rules of their own adjust them first.
        /// </summary>
        public virtual void BeforeSetPosition(PlacementOperation operation)
        {
        }
    }
}
