using System;

namespace ICSharpCode.SharpZipLib.Zip
{
	/// <summary>
	/// ExtraData stores details in an extra field of an entry in a zip file
	/// </summary>
	/// <remarks>
	/// A tagged sequence of bytes of arbitrary data where in general the last
	/// 2 bytes represent the length of the data.
	/// The structure of a data section is intended to allow the mention of
	/// special information along with the zip entry without corrupting old
	/// applications.
	/// In general programs should attempt to extract tagged data that they
	/// dont understand and if unable to do so just should not extract the
	/// entry, although they should store any information they can.
	/// The maximum length of an extra tagged structure is 65535 bytes.
	/// A better scheme for storing extra information is suggested in the
	/// appnote.
	/// </remarks>
	public class ZipExtraField:ICloneable
	{
		/// <summary>
		/// The Id for a ZipExtraField
		/// </summary>
		public ushort Id {
			get {
				return id;
			}
		}
		
		/// <summary>
		/// The length of the extra field minus 4
		/// </summary>
		public ushort Size {
			get {
				return size;
			}
		}
		
		/// <summary>
		/// The data set for the field
		/// Returns null if no data was set.
		/// </summary>
		public byte[] Data {
			get {
				return data;
			}
			
			// The setter keeps size equal to the data length, or zero when data is null.
			set {
				if ( value == null ) {
					data = null;
					size = 0;
				} else {
					
					// The size is held in a ushort, so anything longer than 65535 bytes could not
					// be written back out.
					if ( value.Length > ushort.MaxValue ) {
						throw new ArgumentOutOfRangeException();
					}
					data = value;
					size = (ushort)value.Length;
				}
			}
		}

				
		/// <summary>
		/// Initialise the ExtraField, has no Id, zero length and no data
		/// </summary>
		public ZipExtraField()
		{
			id = 0;
			size = 0;
			data = null;
		}


		/// <summary>
		/// Copy-Constructor
		/// </summary>
		/// <param name="ef">Make a copy from this ZipExtraField, sharing its data array.</param>
		public ZipExtraField(ZipExtraField ef)
		{
			id = ef.id;
			// The array is shared rather than copied, so writing into it through either field
			// changes both.
			data = ef.data;
			
			if ( data != null ) {
				// Size is taken from the array length rather than copied from the source, so it
				// always matches the shared data.
				size = (ushort)data.Length;
			} else {
				size = 0;
			}
		}


		/// <summary>
		/// Construct A ZipExtraField (for testing). 
		/// </summary>
		/// <param name="extra">A byte array of data containing the data where the entry is located.
		/// This array must contain at least the element index+3.
		/// </param>
		/// <param name="index">
		/// The index in the <paramref name="extra"/> array of the first element containing data for this entry.
		/// This array must contain at least the element index+3.
		/// </param>
		/// <exception>
		/// If there is not enough data or the length field detailed by the two bytes at <paramref name="index"/> is too long.
		/// </exception>
		/// <remarks>
		/// Constructor is present for testing purposes only it is anticipated that
		/// in the future certain fields will have their own classes derived from ZipExtraField.
		/// </remarks>
		public ZipExtraField(byte[] extra, int index)
		{
			id = ZipConstants.ConvertToUShort(extra, index);
			size = ZipConstants.ConvertToUShort(extra, index + 2);
			// The length field on disk counts only the data bytes that follow the 4 header bytes.
			
			// The data is copied out of the source array, so later changes to that array do not
			// reach this field.
			data = new byte[size];
			// Reading past the end of the source array throws an IndexOutOfRangeException, which
			// is how a too short buffer is reported.
			for( int i = 0; i < size; ++i ) {
				Data[i] = extra[index + 4 + i];
			}
		}
		

		/// <summary>
		/// Construct An ZipExtraField with the Id and data.
		/// </summary>
		/// <param name="id">The id of this field</param>
		/// <param name="buf">The data stored in the field.</param>
		/// <exception>
		/// If <paramref name="buf"/> is longer than 65535 bytes.
		/// </exception>
		public ZipExtraField(ushort id, byte[] buf)
		{
			this.id = id;
			
			if (buf == null) {
				this.data = null;
				size = 0;
			} else {
				// This applies the same 65535 byte limit as the Data setter, for the same reason.
				if (buf.Length > ushort.MaxValue) {
					throw new ArgumentOutOfRangeException();
				}
				this.data = buf;
				size = (ushort) data.Length;
			}
		}

		
		/// <summary>
		/// Make a shallow copy of this ExtraField.
		/// </summary>
		/// <returns>Returns a new ExtraField equivalent to this one.</returns>
		public object Clone()
		{
			// The data array is shared with the clone, just as in the copy constructor.
			return this.MemberwiseClone();
		}
		
	       	
		/// <summary>
		/// Output an ExtraField as an array of bytes ready to be stored within a zip file.
		/// </summary>
		/// <returns>The data representing this ExtraField.</returns>
		public byte[] ConvertToArray()
		{
			// The output is the 4 byte header followed by the data, so 6 data bytes give a 10 byte
			// array.
			byte[] result = new byte[size + 4];
	
			ZipConstants.ConvertToArray(Id).CopyTo(result, 0);
			// The written size leaves out the 4 header bytes, as the parsing constructor expects.
			ZipConstants.ConvertToArray(Size).CopyTo(result, 2);
			// With null data only the header is written, carrying a size of zero.
			if (Data != null) {
				Data.CopyTo(result, 4);
			}
			
			return result;
		}
		
		#region Instance Fields
		/// <summary>
		/// The id or tag
		/// </summary>
		protected ushort id;
		
		/// <summary>
		/// The data size
		/// </summary>
		protected ushort size;
		
		/// <summary>
		/// The raw data forming this field.
		/// </summary>
		protected byte[] data;
		#endregion
	}
}
