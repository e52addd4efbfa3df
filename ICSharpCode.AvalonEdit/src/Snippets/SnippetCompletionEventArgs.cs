using System;

namespace ICSharpCode.AvalonEdit.Snippets
{
	/// <summary>
	/// Event arguments for the completion of a snippet.
	/// </summary>
	public class SnippetCompletionEventArgs : EventArgs
	{
		/// <summary>
		/// Constructs a new SnippetCompletionEventArgs instance.
		/// </summary>
		public SnippetCompletionEventArgs(IInsertionContext context)
		{
			// Reject a null context up front so handlers can read Context without a null check; it
			// never changes after construction.
			if (context == null)
				throw new ArgumentNullException("context");
			
			this.Context = context;
		}
		
		/// <summary>
		/// The insertion context of the snippet.
		/// </summary>
		public IInsertionContext Context { get; private set; }
	}
}
