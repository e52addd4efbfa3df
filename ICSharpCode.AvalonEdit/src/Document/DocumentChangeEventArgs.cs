using System;

namespace ICSharpCode.AvalonEdit.Document
{
	/// <summary>
	/// How an offset exactly at an insertion point moves.
	/// </summary>
	public enum AnchorMovementType
	{
		Default,
		BeforeInsertion,
		AfterInsertion
	}

	/// <summary>
	/// One change of the document: at Offset, RemovedText was replaced by InsertedText.
	/// </summary>
	public class DocumentChangeEventArgs : EventArgs
	{
		public DocumentChangeEventArgs(int offset, string removedText, string insertedText)
		{
			this.Offset = offset;
			this.RemovedText = removedText ?? string.Empty;
			this.InsertedText = insertedText ?? string.Empty;
		}

		public int Offset { get; private set; }

		public string RemovedText { get; private set; }

		public string InsertedText { get; private set; }

		public int RemovalLength { get { return RemovedText.Length; } }

		public int InsertionLength { get { return InsertedText.Length; } }

		/// <summary>
		/// Where an offset of the old text lies after the change. Offsets inside the removed part
		/// go to the change start (or after the inserted text, for AfterInsertion).
		/// </summary>
		public int GetNewOffset(int offset, AnchorMovementType movementType)
		{
			if (offset >= this.Offset && offset <= this.Offset + this.RemovalLength) {
				if (movementType == AnchorMovementType.BeforeInsertion)
					return this.Offset;
				else
					return this.Offset + this.InsertionLength;
			} else if (offset > this.Offset) {
				return offset + this.InsertionLength - this.RemovalLength;
			} else {
				return offset;
			}
		}
	}
}
