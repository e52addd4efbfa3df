namespace ICSharpCode.AvalonEdit.Search
{
	// Namespace named by the bookmark bar's usings; the searching itself is published through the
	// application's events (see the vi actions).
	internal static class SearchNamespace
	{
	}
}
