using System.Collections.Generic;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
	/// <summary>
	/// A group of completion data.
	/// </summary>
	public interface ICompletionGroup : System.ComponentModel.INotifyPropertyChanged
	{
		/// <summary>
		/// The group name.
		/// </summary>
		/// <value>
		/// The name.
		/// </value>
		string Name { get; }
		
		/// <summary>
		/// Entries belonging to this group, shown under its header.
		/// </summary>
		IList<ICompletionData> Data {
			get;
		}
		
		/// <summary>
		/// Gets or sets if the group is expanded.
		/// </summary>
		bool IsExpanded { get; set; }
	}
}
