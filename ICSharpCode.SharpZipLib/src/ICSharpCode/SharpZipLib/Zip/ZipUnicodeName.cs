using System.IO;
using System.Collections;
using System;

namespace ICSharpCode.SharpZipLib.Zip
{
  /// <summary>
  /// Provides support for Unicode filenames stored in Zip entries.
  /// </summary>
  public class ZipUnicodeName : ICloneable
  {
   public const ushort HEADER_ID = 0x8801;
   #region Public fields.
   /// <include file='include.xml' path='docs/field[@name="Zip.ZipUnicodeName.name"]/*'/>
   public string name;
   #endregion

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.ZipUnicodeName()"]/*'/>
   public ZipUnicodeName() {
    name = null;
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.ZipUnicodeName(string)"]/*'/>
   public ZipUnicodeName(string name) {
    this.name = name;
   }
   
   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.ZipUnicodeName(Zip.ZipExtraField)"]/*'/>
   public ZipUnicodeName(ZipExtraField ef) {
    if ( ef.Id != HEADER_ID ) {
      throw new ZipException("Extra Field Type Mismatch.");
    }
    name = ZipConstants.ConvertToUnicodeString(ef.Data);
   }
   
   #region ICloneable Members
   /// <include file='include.xml' path='docs/method[@name="Extra.ZipUnicodeName.ICloneable.Clone()"]/*'/>
   public object Clone() {
    return this.MemberwiseClone();
   }
   #endregion

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.ConvertFromZipExtraField(Zip.ZipExtraField)"]/*'/>
   public void ConvertFromZipExtraField(ZipExtraField ef) {
    if ( ef.Id != HEADER_ID ) {
      throw new ZipException("Extra Field Type Mismatch.");
    }
    name = ZipConstants.ConvertToUnicodeString(ef.Data);
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.ConvertToExtraField()"]/*'/>
   public ZipExtraField ConvertToExtraField() {
    byte[] data = ZipConstants.ConvertUnicodeToArray(name);

    return new ZipExtraField(HEADER_ID, data);
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.GetASCIITempName(bool)"]/*'/>
   public static string GetASCIITempName(bool fileName) {
    // The temp file that GetTempFileName creates is deleted at once, so only its generated name is
    // kept.
    string f = Path.GetTempFileName();
    string s = null;
    File.Delete(f);
    // True keeps the extension for a file name; false drops it for a directory name.
    if ( fileName ) {
      s = Path.GetFileName(f);
    } else {
      s = Path.GetFileNameWithoutExtension(f);
    }
    
    return s;
   }

   /// <include file='include.xml' path='docs/method[@name="Zip.ZipUnicodeName.GetASCIIPath(string)"]/*'/>
   public static string GetASCIIPath(string name) {
    string p = name;
    string s = null;
    string f;
    // Components are found from the last one back to the root, so the stack returns them
    // root-first.
    Stack elements = new Stack(16);

    // Only the last non-empty component is the file, so only it gets a temp name with an
    // extension.
    bool isFilename = true;
    while ( p != null && p.Length > 0 ) {
      f = Path.GetFileName(p);
      p = Path.GetDirectoryName(p);
      // Empty components are not pushed. The result is null when name is null, empty or has no
      // components.
      if ( f != null && f.Length > 0 ) {
        if ( ZipConstants.IsUnicodeString(f) ) {
          elements.Push(GetASCIITempName(isFilename));
        } else {
          elements.Push(f);
        }
        isFilename = false;
      }
    }
    while ( elements.Count > 0 ) {
      s = s + elements.Pop();
      // Separators go only between components, never leading or trailing.
      if ( elements.Count > 0 ) {
        s = s + Path.DirectorySeparatorChar;
      }
    }
    return s;
   }
  }
}
