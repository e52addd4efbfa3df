/*
 * Wider values are read as two narrower reads with the upper half shifted up, and writes put the
 * lowest byte first; the string helpers pair with UTF-8 encoding.
 */
using System.Text;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// Little-endian conversions used by the extra-field classes; names are stored as UTF-8.
	/// </summary>
	internal static class ZipConstants
	{
		public static ulong ConvertToULong(byte[] data, int offset)
		{
			// Bytes 01 00 00 00 02 00 00 00 give 1 | (2 << 32) = 0x200000001.
			return ConvertToUInt(data, offset) | ((ulong)ConvertToUInt(data, offset + 4) << 32);
		}

		public static uint ConvertToUInt(byte[] data, int offset)
		{
			return ConvertToUShort(data, offset) | ((uint)ConvertToUShort(data, offset + 2) << 16);
		}

		public static ushort ConvertToUShort(byte[] data, int offset)
		{
			return (ushort)(data[offset] | (data[offset + 1] << 8));
		}

		public static byte[] ConvertToArray(ulong value)
		{
			return ToArray(value, 8);
		}

		public static byte[] ConvertToArray(uint value)
		{
			return ToArray(value, 4);
		}

		public static byte[] ConvertToArray(ushort value)
		{
			return ToArray(value, 2);
		}

		public static string ConvertToUnicodeString(byte[] data)
		{
			return Encoding.UTF8.GetString(data);
		}

		public static byte[] ConvertUnicodeToArray(string value)
		{
			return Encoding.UTF8.GetBytes(value);
		}

		public static bool IsUnicodeString(string value)
		{
			// True as soon as any character lies outside ASCII (code above 127); an empty string
			// gives false.
			foreach (char c in value) {
				if (c > 127) {
					return true;
				}
			}
			return false;
		}

		private static byte[] ToArray(ulong value, int length)
		{
			byte[] result = new byte[length];
			for (int i = 0; i < length; ++i) {
				// Only the low length bytes survive; ConvertToArray((ushort)0x1234) gives { 0x34,
				// 0x12 }.
				result[i] = (byte)(value >> (8 * i));
			}
			return result;
		}
	}
}
