namespace ICSharpCode.TextEditor.Document
{
	/// <summary>
	/// The language the document is shown as; the editor goes by its name ("C#", "TSQL", "Default" ...).
	/// </summary>
	public interface IHighlightingStrategy
	{
		string Name { get; }
	}
	
	public class DefaultHighlightingStrategy : IHighlightingStrategy
	{
		string name;
		
		public DefaultHighlightingStrategy(string name)
		{
			this.name = name;
		}
		
		public string Name {
			get { return name; }
		}
	}
}
