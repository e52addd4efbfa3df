using System.IO;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Returns the same stream instance given to the constructor, unchanged.
	/// </summary>
	public class StaticMemoryDataSource : IStaticDataSource
	{
		private Stream _stream;
		public StaticMemoryDataSource(Stream stream) {
			_stream = stream;
		}

		public Stream GetSource()
		{
			return _stream;
		}
	}
}
