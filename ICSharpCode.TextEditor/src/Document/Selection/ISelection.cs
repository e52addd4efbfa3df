namespace ICSharpCode.TextEditor.Document
{
	public interface ISelection
	{
		TextLocation StartPosition { get; }
		
		TextLocation EndPosition { get; }
		
		int Offset { get; }
		
		int Length { get; }
		
		string SelectedText { get; }
	}
}
