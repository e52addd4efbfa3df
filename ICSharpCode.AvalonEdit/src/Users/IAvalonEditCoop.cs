namespace ICSharpCode.AvalonEdit.Users
{
	public interface IAvalonEditCoop
	{
		/// <summary>
		/// Lets the collaborator rewrite the text in place before insertion; the returned object is
		/// later passed to GetCaretOffsetAfterInsert.
		/// </summary>
		object InsertText(ref string inserttext);
		object InsertText(string inserttext, int insertstart, out string replacetext, out int replacestart, out int replacecount);
		int GetCaretOffsetAfterInsert(string insertedtext, object insertobject);
	}
}
