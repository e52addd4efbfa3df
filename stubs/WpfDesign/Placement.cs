// Stands in for the WPF designer core (outside code): placement of items in containers
// (ICSharpCode.WpfDesign). Only the members the designer parts call.
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace ICSharpCode.WpfDesign
{
    public enum PlacementType
    {
        Move,
        MoveAndIgnoreOtherContainers,
        Resize
    }

    /// <summary>
    /// A container's rules for items placed in it.
    /// </summary>
    public interface IPlacementBehavior
    {
        /// <summary>
        /// Whether the item may be placed at the position, given relative to the container.
        /// </summary>
        bool CanPlaceItem(IDesignItem item, Rect position);
    }

    /// <summary>
    /// One item of a placement operation: where it was and where it is going.
    /// </summary>
    public class PlacementInformation
    {
        public PlacementInformation(IDesignItem item, Rect originalBounds)
        {
            Item = item;
            OriginalBounds = originalBounds;
            Bounds = originalBounds;
        }

        public IDesignItem Item { get; private set; }

        public Rect OriginalBounds { get; private set; }

        public Rect Bounds { get; set; }
    }

    /// <summary>
    /// A move or resize of several items at once.
    /// </summary>
    public class PlacementOperation
    {
        public PlacementOperation(PlacementType type, IEnumerable<PlacementInformation> placedItems)
        {
            Type = type;
            PlacedItems = placedItems.ToList().AsReadOnly();
        }

        public PlacementType Type { get; private set; }

        public IEnumerable<PlacementInformation> PlacedItems { get; private set; }
    }
}
