using System.Windows;
using System.Windows.Automation;
using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;

using ICSharpCode.AvalonEdit.Utils;

namespace ICSharpCode.AvalonEdit
{
	/// <summary>
	/// Makes the TextEditor available to UI automation.
	/// </summary>
	public class TextEditorAutomationPeer : FrameworkElementAutomationPeer, IValueProvider
	{
		public TextEditorAutomationPeer(TextEditor owner) : base(owner) {}
		
		TextEditor TextEditor {
			get { return (TextEditor)Owner; }
		}
		
		#region IValueProvider
		void IValueProvider.SetValue(string value)
		{
			this.TextEditor.Text = value;
		}
		
		string IValueProvider.Value {
			get { return this.TextEditor.Text; }
		}
		
		bool IValueProvider.IsReadOnly {
			get { return this.TextEditor.IsReadOnly; }
		}
		#endregion
		
		protected override AutomationControlType GetAutomationControlTypeCore()
		{
			return AutomationControlType.Document;
		}
		
		/// <summary>
		/// Value is served by this peer. Scroll goes to the scroll viewer's peer, or to the base
		/// result when there is no scroll viewer. Text goes to the TextArea's peer.
		/// </summary>
		public override object GetPattern(PatternInterface patternInterface)
		{
			if (patternInterface == PatternInterface.Value) {
				return this;
			} else if (patternInterface == PatternInterface.Scroll) {
				var scrollViewer = this.TextEditor.ScrollViewer;
				if (scrollViewer != null)
					return UIElementAutomationPeer.FromElement(scrollViewer);
			} else if (patternInterface == PatternInterface.Text) {
				return UIElementAutomationPeer.FromElement(this.TextEditor.TextArea);
			}
			return base.GetPattern(patternInterface);
		}
		
		/// <summary>
		/// Tells automation clients that the Value pattern's IsReadOnly changed. The values are
		/// boxed through Boxes, so no new objects are allocated.
		/// </summary>
		internal void RaiseIsReadOnlyChanged(bool oldValue, bool newValue)
		{
			base.RaisePropertyChangedEvent(ValuePatternIdentifiers.IsReadOnlyProperty, Boxes.Box(oldValue), Boxes.Box(newValue));
		}
	}
}
