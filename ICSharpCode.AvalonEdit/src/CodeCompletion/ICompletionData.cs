using System;
using System.Windows.Media;
using ICSharpCode.AvalonEdit.Document;
using ICSharpCode.AvalonEdit.Editing;
using SpecDesigner.Infrastructure.Model;

namespace ICSharpCode.AvalonEdit.CodeCompletion
{
	/// <summary>
	/// An entry of the completion list.
	/// </summary>
	public interface ICompletionData
	{
		ImageSource Image { get; }

		/// <summary>
		/// The text the list filters on and the entry inserts.
		/// </summary>
		string Text { get; }

		object Content { get; }

		object Description { get; }

		double Priority { get; }

		/// <summary>
		/// The designer's kind of the entry.
		/// </summary>
		IntellisenseEnum Type { get; }

		/// <summary>
		/// Puts the entry into the text area in place of the completion segment.
		/// </summary>
		void Complete(TextArea textArea, ISegment completionSegment, EventArgs insertionRequestEventArgs);

		/// <summary>
		/// Puts the entry into the context's editor between its start and end offsets.
		/// </summary>
		void Complete(CompletionContext context);
	}
}
