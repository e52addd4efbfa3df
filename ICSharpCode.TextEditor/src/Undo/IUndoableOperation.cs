/*
 * A reversible edit: Undo reverts it, Redo applies it again.
 */
namespace ICSharpCode.TextEditor.Undo
{
	public interface IUndoableOperation
	{
		void Undo();
		
		void Redo();
	}
}
