// Stands in for the SourceGrid namespaces that the program's screens import without using any
// type from them (cell editors, cell models, cell data and conditions): each is declared here so
// those imports resolve.
namespace SourceGrid.Cells.Editors
{
	internal static class NamespaceMarker
	{
	}
}

namespace SourceGrid.Cells.Models
{
	internal static class NamespaceMarker
	{
	}
}

namespace SourceGrid.Cells.Data
{
	internal static class NamespaceMarker
	{
	}
}

namespace SourceGrid.Conditions
{
	internal static class NamespaceMarker
	{
	}
}
