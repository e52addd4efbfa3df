using System;

namespace ICSharpCode.SharpZipLib.Zip
{
  /// <summary>
  /// Provides support for Win32 Zip64 extra fields.
  /// </summary>
  public class Zip64 : ICloneable 
  {
   public const ushort HEADER_ID = 0x0001;
   /// <summary>
   /// 28 bytes hold the full layout: uncompressed size, compressed size and offset as 8-byte
   /// values, then a 4-byte disk number.
   /// </summary>
   const ushort DATA_SIZE = 28;
   const int posSize = 0;        // position of the uncompressed file size
   const int posCompressedSize = 8;   // position of the compressed size
   const int posOffset = 16;        // position of the offset of the file
   const int posDisk = 24;        // position of the numbe of the source disk
   
   #region Public fields.
   public ulong size;
   public ulong compressedSize;
   public ulong offset;
   public uint disk;
   #endregion

   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.Zip64()"]/*'/>
   public Zip64() 
   {
    size = 0;
    compressedSize = 0;
    offset = 0;
    disk = 0;
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.Zip64(Zip.Zip64)"]/*'/>
   public Zip64(Zip64 z) 
   {
    size = z.size;
    compressedSize = z.compressedSize;
    offset = z.offset;
    disk = z.disk;
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.Zip64(ulong, ulong, ulong, uint)"]/*'/>
   public Zip64(ulong size, ulong csize, ulong offset, uint disk) 
   {
    this.size = size;
    this.compressedSize = csize;
    this.offset = offset;
    this.disk = disk;
   }
   
   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.Zip64(Zip.ZipExtraField)"]/*'/>
   /// <exception cref="ZipException">
   /// Thrown when the data array does not have the valid Zip64 data layout
   /// </exception>
   /// <exception cref="ArgumentOutOfRangeException">
   /// Thrown when the data array is too small for the stored data.
   /// </exception>
   public Zip64(ZipExtraField ef) 
   {
    ConvertFromZipExtraField(ef);
   }
   
   #region ICloneable Members
   /// <include file='include.xml' path='docs/method[@name="Extra.Zip64.ICloneable.Clone()"]/*'/>
   public object Clone() 
   {
    // All fields are value types, so the copy shares no state with this instance.
    return this.MemberwiseClone();
   }
   #endregion

   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.ConvertFromZipExtraField(Zip.ZipExtraField)"]/*'/>
   /// <exception cref="ZipException">
   /// Thrown, when wrong HEADER_ID is detected
   /// </exception>
   public void ConvertFromZipExtraField(ZipExtraField ef) 
   {
    if ( ef.Id != HEADER_ID ) 
    {
      throw new ZipException("Extra Field Type Mismatch.");
    }
    
    // Each value is read only if the field is long enough to hold it. Values past the end of a
    // short field are left unchanged; after the parameterless path they stay zero.
    if ( ef.Size >= 8)
    {
     size = ZipConstants.ConvertToULong(ef.Data, posSize);
    }

    if ( ef.Size >= (8+8))
    {
     compressedSize = ZipConstants.ConvertToULong(ef.Data, posCompressedSize);
    }

    if ( ef.Size >= (8+8+8))
    {
     offset = ZipConstants.ConvertToULong(ef.Data, posOffset);
    }

    // 28 bytes (8+8+8+4) are needed before the disk number at offset 24 is read.
    if ( ef.Size >= DATA_SIZE)
    {
     disk = ZipConstants.ConvertToUInt(ef.Data, posDisk);
    }
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.Zip64.ConvertToExtraField()"]/*'/>
   public ZipExtraField ConvertToExtraField() 
   {
    // Always writes all four values in 28 bytes, zeros included, regardless of how many were read
    // in.
    byte[] data = new byte[DATA_SIZE];
    ZipConstants.ConvertToArray(size).CopyTo(data, posSize);
    ZipConstants.ConvertToArray(compressedSize).CopyTo(data, posCompressedSize);
    ZipConstants.ConvertToArray(offset).CopyTo(data, posOffset);
    ZipConstants.ConvertToArray(disk).CopyTo(data, posDisk);
    
    return new ZipExtraField(HEADER_ID, data);
   }
  }
}
