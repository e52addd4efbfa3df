using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ICSharpCode.WpfDesign.Extensions;

namespace ICSharpCode.WpfDesign.Designer.Extensions
{
    /// <summary>
    /// Placement behavior for the root canvas.
    /// </summary>
    internal class RootCanvasPlacementBehavior : CanvasPlacementSupport
    {
        /// <summary>
        /// The constructor.
        /// </summary>
        public RootCanvasPlacementBehavior(IDesignItem rootCanvas)
        {
            // Only a non-null item whose view is a Canvas is accepted.
            if (rootCanvas == null) throw new ArgumentException("Item is null");
            if (!(rootCanvas.View is Canvas)) throw new ArgumentException("Item view must be Canvas");

            this.InitializeDefaultExtension(rootCanvas);
        }

        /// <summary>
        /// Delegates to the item and rect overload, so both entry points apply the same rules.
        /// </summary>
        public override bool CanPlaceItem(PlacementInformation info)
        {
            return CanPlaceItem(info.Item, info.Bounds);
        }

        /// <summary>
        /// Makes sure placed elements are within the bounds of the canvas.
        /// </summary>
        public override void BeforeSetPosition(PlacementOperation operation)
        {
            // keep elements within the bounds of the root canvas
            var size = ModelTools.GetSize(ExtendedItem.View);
            // A move shifts the selection as one rectangle, so items keep their relative offsets
            // while the group is kept inside the canvas. Example: canvas width 500, union Left -20
            // and Width 100 give newLeft 0, and every item shifts right by 20.
            if (operation.Type == PlacementType.Move ||
                operation.Type == PlacementType.MoveAndIgnoreOtherContainers)
            {
                // use bounding to move all placed elements at a time.
                var union = Rect.Empty;
                // Rect.Empty.Union(r) yields r, so the first item seeds the union.
                foreach (var info in operation.PlacedItems) union.Union(info.Bounds);

                double oldLeft, newLeft, oldTop, newTop;

                oldLeft = union.Left;
                oldTop = union.Top;

                // Max is applied before Min, so a union wider than the canvas gets a negative
                // limit. Example: width 500 and union width 600 give newLeft -100, aligning the
                // right edges.
                newLeft = Math.Min(Math.Max(union.Left, 0), size.Width - union.Width);
                newTop = Math.Min(Math.Max(union.Top, 0), size.Height - union.Height);

                foreach (var info in operation.PlacedItems)
                {
                    // Size comes from OriginalBounds, so a move never changes an item's size.
                    info.Bounds = new Rect(info.Bounds.Left - oldLeft + newLeft, info.Bounds.Top - oldTop + newTop,
                        info.OriginalBounds.Width, info.OriginalBounds.Height);
                }
            }
            else if (operation.Type == PlacementType.Resize)
            {
                foreach (var info in operation.PlacedItems)
                {
                    // Only items extending outside are clipped to the part inside the canvas; with
                    // no overlap, Rect.Intersect gives Rect.Empty.
                    if (ModelTools.IsOutsideTheControl(ExtendedItem.View, info.Bounds))
                    {
                        var intersect = Rect.Intersect(new Rect(size), info.Bounds);
                        info.Bounds = intersect;
                    }
                }
            }

            // The base runs after the adjustments, so it sees the clamped bounds.
            base.BeforeSetPosition(operation);
        }

        #region Позиция элемента в пределах контейнера

        /// <summary>
        ///  Через Канвас в который помещается элемент, смотрим размер и позицию
        ///  относительно Канваса позиционируемого элемента.
        /// </summary>
        public override bool CanPlaceItem(IDesignItem designItem, Rect position)
        {
            // A GroupBox fits only where its new bounds fully contain each child of its inner
            // canvas, measured against the root canvas. An intersection equal to the child's
            // bounds means full containment.
            if (designItem.Component is GroupBox)
            {
                var innerCanvas = Context.Services.Component.DesignItems
                    .FirstOrDefault(i => i.Parent == designItem);

                foreach (var item in Services.Component.DesignItems.Where(i => i.Parent == innerCanvas))
                {
                    var bounds =
                        ModelTools.BoundsRelativeTo(item.View as FrameworkElement, ExtendedItem.View as FrameworkElement);
                    var result = Rect.Intersect(position, bounds);
                    if (result.IsEmpty || result != bounds)
                    {
                        return false;
                    }
                }
            }

            // Every item must also lie inside the root canvas.
            return designItem != null && ModelTools.IsOutsideTheControl(ExtendedItem.View, position) == false;
        }

        #endregion
    }
}
