// Namespaces of the program that files import but that hold none of the types they use.
namespace ICSharpCode.SharpDevelop.Parser
{
}

namespace ICSharpCode.SharpDevelop.Dom
{
}
