using System.IO;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace ICSharpCode.SharpZipLib.Encryption;

/// <summary>
/// A special stream for AES encryption.
/// </summary>
internal sealed partial class ZipAESStream : CryptoStream
{
	/// <summary>
	/// Transforms and writes the provided characters.<see cref="System.IO.Stream.Write(byte[],int,int)"/>
	/// </summary>
	/// <param name="buffer">The buffer to write from.</param>
	/// <param name="offset">The offset to start writing.</param>
	/// <param name="count">The number of bytes to write.</param>
	[MethodImpl(MethodImplOptions.NoInlining)]
	public sealed override void Write(byte[] buffer, int offset, int count)
	{
		// The bytes are handed to iStream as given. The base CryptoStream Write is not called
		// here, so this method applies no transform of its own.
		iStream.Write(buffer, offset, count);
	}
}
