using System;
using System.Runtime.Serialization;
namespace ICSharpCode.Core
{
	/// <summary>
	/// Marks the exception serializable so it can cross app domain boundaries.
	/// </summary>
	[Serializable]
	public class PwAppExeption : ApplicationException
	{
		public PwAppExeption() : base()
		{
		}		
		
		public PwAppExeption(string message) : base(message)
		{
		}
		
		protected PwAppExeption(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}
	}
}
