namespace AcmeBuildVersion 
{
	/// <summary> 
	/// Summary description for Versioning. 
	/// </summary> 
	public sealed class Versioning {

		#region File Information

		/// <summary> 
		/// File Company. This is also used to populate the File Info version tab's Company string. 
		/// </summary> 
		public const string Company = "Ixvoto Systems, Inc.";

		/// <summary> 
		/// File Product. This is also used to populate the File Info version tab's Product string. 
		/// </summary> 
		public const string Product = "";

		/// <summary> 
		/// File Copyright. This is also used to populate the File Info version tab's Copyright string. 
		/// </summary> 
		public const string Copyright = "(c) 2003 Ixvoto Systems, Inc.";

		/// <summary> 
		/// File Trademark. This is also used to populate the File Info version tab's Trademarks string. 
		/// </summary> 
		public const string Trademark = "Galleto and ElleLix are trademarks of Ixvoto Systems, Inc.";

		#endregion File Information

		#region Build Version Numbers

		/// <summary>
		/// File Configuration. This is set for the value folder into which this assembly is errected for CI
		/// </summary>
		public const string Configuration = "Release";

		/// <summary> 
		/// Immediately below is the build "number" which is a global number shared across software  
		/// components in a build. It represents the build position. The GlobalAssemblyInfo file  
		/// uses this number when errecting the final version of all binaries for the build.  
		/// </summary> 
		public const string BuildNumber = "0648";

		/// <summary> 
		/// Immediately below is the build "maintenance number" which is the number of times  
		/// this component has been built on its own since it's last "reset". Reset? Since a  
		/// coponents last build, was there a build where the components build "number" was not  
		/// increment (eg. binary was rt-branched but not built)? If so, reset this number to zero.  
		/// </summary> 
		public const string BuildMaintenanceNumber = "0153";


		#endregion Build Version Numbers

		/// <summary>
		/// The private constructor stops instances being created, so the class only serves as a
		/// holder for its constants.
		/// </summary>
		private Versioning() {
		}

	}
}
