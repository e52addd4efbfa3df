using ICSharpCode.WpfDesign.Adorners;
using ICSharpCode.WpfDesign.Designer.Controls;
using ICSharpCode.WpfDesign.Extensions;
using ICSharpCode.WpfDesign.Interfaces;

namespace ICSharpCode.WpfDesign.Designer.Extensions
{
    /// <summary>
    /// Applies to every FrameworkElement but adds an adorner only for components implementing
    /// IDataErrorControl. The adorner fills the control and shows the current error text as its
    /// tooltip.
    /// </summary>
    [ExtensionFor(typeof(System.Windows.FrameworkElement))]
    public class PanelToolTip : DesignItemPermanentAdornerProvider
    {
        private AdornerPanel _adornerPanel;
        private PanelToolTipAdorner _adorner;

        protected override void OnInitialized()
        {
            base.OnInitialized();
            // The null check keeps a repeated initialization from subscribing twice or adding a
            // second adorner.
            if (_adornerPanel == null && base.ExtendedItem.Component is IDataErrorControl)
            {
                var _errorControl = base.ExtendedItem.Component as IDataErrorControl;
                _errorControl.ErrorChanged += ErrorControl_ErrorChanged;
                _adornerPanel = new AdornerPanel();
                _adorner = new PanelToolTipAdorner();
                AdornerPanel.SetPlacement(_adorner, AdornerPlacement.FillContent);
                _adornerPanel.Children.Add(_adorner);
                Adorners.Add(_adornerPanel);
            }
        }

        private void ErrorControl_ErrorChanged(object obj, DataErrorInfoChangedEventArgs args)
        {
            if (_adorner != null)
            {
                _adorner.ToolTip = args.Error.ErrorText;
            }
        }

        protected override void OnRemove()
        {
            base.OnRemove();
            UnInitialize();
        }

        /// <summary>
        /// Unsubscribes only when initialization created the adorner, matching the subscription
        /// made in OnInitialized.
        /// </summary>
        private void UnInitialize()
        {
            if (_adorner != null && base.ExtendedItem.Component is IDataErrorControl)
            {
                var _errorControl = base.ExtendedItem.Component as IDataErrorControl;
                _errorControl.ErrorChanged -= ErrorControl_ErrorChanged;
            }
        }
    }
}
