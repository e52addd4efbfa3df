/// <summary>
/// Version class for Product and Assembly information
/// </summary>
static class VersionClass
{
    /// <summary>
    /// Company Name
    /// </summary>
    public const string Company = "Example Engineering Limited";

    /// <summary>
    /// Short Company Name
    /// </summary>
    public const string ShortCompany = "Example Engineering";

    /// <summary>
    /// Address Line 1
    /// </summary>
    public const string AddressLine1 = "1 Sample Business Park";

    /// <summary>
    /// Address Line 2
    /// </summary>
    public const string AddressLine2 = "Sample Road";

    /// <summary>
    /// Address Line 3
    /// </summary>
    public const string AddressLine3 = "Sampletown, Exampleland";

    /// <summary>
    /// Address (constructed from Line 1, 2, and 3)
    /// </summary>
    public const string Address = AddressLine1 + ", " + AddressLine2 + ", " + AddressLine3;
    
    /// <summary>
    /// Company URL
    /// </summary>
    public const string URL = "https://www.exampleeng.example";

    /// <summary>
    /// Product URL
    /// </summary>
    public const string ProductURL = "http://www.exampleeng.example/flexcom";

    /// <summary>
    /// Company Email
    /// </summary>
    public const string Email = "support@exampleeng.example";

    /// <summary>
    /// Support Email
    /// </summary>
    public const string SupportEmail = "support@exampleeng.example";

    /// <summary>
    /// Company Phone
    /// </summary>
    public const string Phone = "+1 555 0100";

    /// <summary>
    /// Company Fax
    /// </summary>
    public const string Fax = "+1 555 0101";

    /// <summary>
    /// Product Name
    /// </summary>
    public const string Product = "Flexcom";

    /// <summary>
    ///  Copyright Text
    /// </summary>
    public const string Copyright = "Copyright © 2018, " + VersionClass.Company;

	/// <summary>
    /// Trademark
    /// </summary>
    public const string Trademark = VersionClass.Product + " ™";

    /// <summary>
    /// Major Version
    /// </summary>
    public const string Major = "8";

    /// <summary>
    /// Minor Version
    /// </summary>
    public const string Minor = "6";

    /// <summary>
    /// Build Number
    /// </summary>
    public const string Build = "4";

    /// <summary>
    /// Revision Number
    /// </summary>
    public const string Revision = "4686";

    /// <summary>
    /// Configuration Type
    /// </summary>
    public const string Configuration = "";

    /// <summary>
    /// Version Number [OBSOLETE]
    /// </summary>
    [System.Obsolete("Use FullVersion instead")]
    public const string Version = VersionClass.Major + "." +
                                  VersionClass.Minor + "." +
                                  VersionClass.Build + "." +
                                  VersionClass.Revision;

    /// <summary>
    /// Version Number
    /// </summary>
    public const string FullVersion = VersionClass.Major + "." +
                                  VersionClass.Minor + "." +
                                  VersionClass.Build + "." +
                                  VersionClass.Revision;

    /// <summary>
    /// Short Version Number
    /// </summary>
    public const string ShortVersion = VersionClass.Major + "." +
                                       VersionClass.Minor + "." +
                                       VersionClass.Build;

    /// <summary>
    /// Release Version Indicator
    /// </summary>
    public static bool IsReleaseBuild
    {
        get
        {
            // Both sides are literals, so this is constant: the first is the build-type name baked
            // into this file, compared with "Release". Changing the build type means changing that
            // left-hand literal in every indicator together.
            return "Release" == "Release";
        }
    }

    /// <summary>
    /// Development Version Indicator
    /// </summary>
    public static bool IsDevelopmentBuild
    {
        get
        {
            // Always false here, since "Development" never equals "Release"; only the left-hand
            // literal decides the result.
            return "Development" == "Release";
        }
    }

    /// <summary>
    /// Untested Version Indicator
    /// </summary>
    public static bool IsUntestedBuild
    {
        get
        {
            // Always false here; only the left-hand literal decides the result.
            return "Untested" == "Release";
        }
    }

    /// <summary>
    /// Demo Version Indicator
    /// </summary>
    public static bool IsDemoVersion
    {
        get
        {
            // The left side matches Configuration, which is empty, so this is false; it becomes
            // true only when that literal reads "Demo".
            return "" == "Demo";
        }
    }

    /// <summary>
    /// Flexcom Version as an Integer - computed from Major, Minor and Build
    /// </summary>
    public static int AsInt
    {
        get
        {
            // Stays 0 when the joined text won't parse, such as a non-digit part or a value past
            // int.MaxValue, so callers see 0 rather than an exception.
            int version = 0;
            // Concatenates the parts as text, not numbers: "8"+"6"+"4" gives "864", so 864.
            // Because the parts aren't padded, Minor "1" Build "10" and Minor "11" Build "0" both
            // give the same digits, and the result only orders correctly while each part stays one
            // digit.
            int.TryParse(VersionClass.Major + VersionClass.Minor + VersionClass.Build, out version);
            return version;
        }
    }
}
