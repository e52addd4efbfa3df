using System;

namespace ICSharpCode.AvalonEdit.Snippets
{
	/// <summary>
	/// Event arguments for the insertion of a snippet.
	/// </summary>
	public class SnippetInsertionEventArgs : EventArgs
	{
		/// <summary>
		/// Constructs a new SnippetInsertionEventArgs instance.
		/// </summary>
		public SnippetInsertionEventArgs(IInsertionContext context)
		{
			// Fails fast on null so every handler of the insertion event always receives a usable
			// context, fixed for the args' lifetime.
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
