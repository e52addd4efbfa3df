namespace ICSharpCode.AvalonEdit.Snippets
{
	using System;
	using System.Collections.Generic;
	using ICSharpCode.AvalonEdit.Document;
	using ICSharpCode.AvalonEdit.Editing;

	/// <summary>
	/// Insertion context for a snippet. This interface is used by SnippetElements to access the editor controls.
	/// </summary>
	public interface IInsertionContext : IServiceProvider
	{
		/// <summary>
		/// Gets the list of active elements in this context.
		/// </summary>
		IEnumerable<IActiveElement> ActiveElements { get; }
		
		/// <summary>
		/// Gets the TextDocument associated with this context.
		/// </summary>
		TextDocument Document { get; }

		/// <summary>
		/// Gets the active text area associated with this context.
		/// </summary>
		TextArea TextArea { get; }

		/// <summary>
		/// Returns the requested service. This method can return null.
		/// </summary>
		T GetService<T>() where T : class;
	}

	/// <summary>
	/// Implement this interface to get notifications about activation and
	/// deactivation of this active element (for example to show or hide an element).
	/// </summary>
	public interface INotifyActivated
	{
		/// <summary>
		/// Called after this active element was activated.
		/// </summary>
		void Activated(TextArea textArea, IActiveElement activeElement);
		
		/// <summary>
		/// Called when this active element is deactivated.
		/// </summary>
		void Deactivated(TextArea textArea, IActiveElement activeElement);
	}
}
