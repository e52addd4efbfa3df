using System.Collections.Generic;

namespace ICSharpCode.Core
{
	/// <summary>
	/// Holds option values by name.
	/// </summary>
	public static class OptionsService
	{
        /// <summary>
        /// Names are keys compared case-sensitively, and each name holds one value; no locking is
        /// shown here.
        /// </summary>
        private static Dictionary<string, string> _optionValues = new Dictionary<string, string>();
    }
}
