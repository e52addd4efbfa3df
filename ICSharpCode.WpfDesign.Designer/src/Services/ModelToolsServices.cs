using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ICSharpCode.WpfDesign.Designer.Services
{
    /// <summary>
    /// A null item gives null. GroupBox views get move logic that regroups siblings when the move
    /// ends.
    /// </summary>
    internal static class MoveLogicFactory
    {
        public static MoveLogic CreateInstance(IDesignItem item)
        {
            if (item == null)
                return null;

            if (item.View is GroupBox)
                return new GroupBoxMoveLogic(item);

            return new MoveLogic(item);
        }
    }

    internal class GroupBoxMoveLogic : MoveLogic
    {
        public GroupBoxMoveLogic(IDesignItem clickedOn) : base(clickedOn)
        {
        }

        private Interfaces.IDesignContext Context => ClickedOn.Context;

        /// <summary>
        /// The inner canvas is the first design item whose parent is the GroupBox. When the move
        /// ends, siblings of the GroupBox whose bounds that canvas accepts are moved into it,
        /// skipping items already there.
        /// </summary>
        public override void Stop()
        {
            var innerCanvas =
                Context.Services.Component.DesignItems.FirstOrDefault(i => i.Parent == ClickedOn);

            if (innerCanvas != null)
            {
                var activeChieldList = Context.Services.Component.DesignItems
                    .Where(i => i.Parent == innerCanvas).ToArray();
                var canvasView = innerCanvas.View as FrameworkElement;
                var behavior = innerCanvas.GetBehavior<IPlacementBehavior>();
                var nextChieldList = Context.Services.Component.DesignItems.Where(i => i.Parent == ClickedOn.Parent &&
                    behavior.CanPlaceItem(i, ModelTools.BoundsRelativeTo(i.View as FrameworkElement, canvasView)))
                    .ToArray();
                if (nextChieldList.Any())
                    ModelTools.ChangeContainer(nextChieldList.Where(i => !activeChieldList.Contains(i)).ToArray(),
                        innerCanvas);
            }

            base.Stop();
        }
    }
}
