using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
	/// <summary>
	/// Picks the header template for groups and the item template for single entries; returns null
	/// when the container is not inside a ListBox.
	/// </summary>
	public class CompletionTemplateSelector : DataTemplateSelector
	{
		public override DataTemplate SelectTemplate (object item, DependencyObject container)
		{
			var fe = container as FrameworkElement;
			if (fe == null)
				return null;
			
			// Resources are looked up from the enclosing ListBox, so templates must be defined in
			// its resource scope.
			var listBox = FindAncestor<ListBox> (fe);
			
			if (listBox == null)
				return null;
			
			// Checked before ICompletionData so a group that also implements it still gets the
			// header look.
			if (item is CodeCompletionGroup) {
				return listBox.FindResource ("DataHeaderTemplate") as DataTemplate;
			}
			
			if (item is ICompletionData)
				return listBox.FindResource ("DataItemTemplate") as DataTemplate;
			return null;
		}
		
		/// <summary>
		/// Walks up the visual tree; returns default(T) for non-DependencyObject input or when no
		/// ancestor matches.
		/// </summary>
		public static T FindAncestor<T> (object par)
		{
			var dobj = par as DependencyObject;
			if (dobj == null)
				return default(T);
			if (dobj is T)
				return (T)par;
			
			var parent = System.Windows.Media.VisualTreeHelper.GetParent (dobj);
			return parent != null ? FindAncestor<T> (parent) : default(T);
		}
	}
}
