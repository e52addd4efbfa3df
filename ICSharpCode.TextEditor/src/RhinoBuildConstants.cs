using System;

internal static class RhinoBuildConstants
{
  public const string VERSION_STRING = "9.3.26326.06001";
  public const string MAJOR_MINOR_VERSION_STRING = "9.3";

  public const string MAJOR_VERSION_STRING = "9";
  public const int MAJOR_VERSION = 9;
  public const int MINOR_VERSION = 3;

  public const int YEAR = 2026;
  public const int MONTH = 11;
  public const int DAY_OF_MONTH = 22;
  public const int HOUR = 6;
  public const int MINUTE = 0;

  public const bool PRE_RELEASE = false;
  public const bool USE_COMMERCIAL_LICENSE = true;

  public const string GoogleAnalyticsRhinoTrackingID = "YOUR_TRACKING_ID";

  public static string RegistryRoot
  {
    get
    {
      // Only the major version goes into the key, so every 9.x release shares one settings path
      // ending in "Rhinoceros\9.0".
      return string.Format("Software\\TelteRa\\Rhinoceros\\{0}.0", MAJOR_VERSION);
    }
  }

  public static readonly Guid LICENSE_GUID_V7_COMMERCIAL = new Guid(0x59ff75c9, 0x9c71, 0x4ef8, 0xa2, 0x90, 0x6b, 0x59, 0xf, 0x3f, 0xc6, 0x3a);
  public static readonly Guid LICENSE_GUID_V8_COMMERCIAL = new Guid(0x868c63f5, 0x3760, 0x4a45, 0x86, 0x00, 0x53, 0x99, 0xcc, 0x57, 0xb4, 0x7c);
  public static readonly Guid LICENSE_GUID_V9_COMMERCIAL = new Guid(0x953a29b7, 0x895d, 0x4389, 0x93, 0x74, 0xf5, 0x10, 0x6f, 0x10, 0xd1, 0x7d);
  public static readonly Guid LICENSE_GUID_V6_WIP = new Guid(0x6bb1079, 0x5a56, 0x47a1, 0xad, 0x6d, 0xb, 0x45, 0x18, 0x3d, 0x89, 0x4b);

  /// <summary>
  /// Static initializers run in textual order. These two fields must stay below the GUIDs they
  /// copy, or they would read Guid.Empty.
  /// </summary>
  public static readonly Guid LICENSE_GUID_THIS_VERSION = LICENSE_GUID_V9_COMMERCIAL;

  public static readonly Guid LICENSE_GUID_PREV_VERSION = LICENSE_GUID_V8_COMMERCIAL;

}
