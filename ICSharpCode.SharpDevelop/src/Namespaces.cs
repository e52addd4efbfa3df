// Namespaces of the program that files import but that hold none of the types they use.
namespace ICSharpCode.SharpDevelop.Parser
{
}

namespace ICSharpCode.SharpDevelop.Dom
{
}

namespace ICSharpCode.SharpDevelop.Project.Commands.BrowseForFolder
{
}

namespace ICSharpCode.SharpDevelop.Bookmarks
{
}

namespace ICSharpCode.SharpDevelop.Document.Selection
{
}

namespace ECommon.Pub
{
}

namespace ECommon.MDF
{
}
