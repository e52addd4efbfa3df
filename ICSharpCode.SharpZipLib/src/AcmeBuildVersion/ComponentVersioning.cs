namespace AcmeBuildVersion 
{
	/// <summary> 
	/// Summary description for ComponentVersioning. 
	/// </summary> 
	public sealed class ComponentVersioning 
	{ 
		/// <summary> 
		/// See comments for "ComponentMaintenanceVersion"  
		/// </summary> 
		public const string ComponentVersion = "0009"; 
   
		/// <summary> 
		/// Immediately below is the build "maintenance number" which is the number of times  
		/// this component has been built on its own since it's last "reset". Reset? Since a  
		/// components last build, was there a build where the components build "number" was not  
		/// increment (eg. binary was rt-branched but not built)? If so, reset this number to zero.  
		/// </summary> 
		public const string ComponentMaintenanceVersion = "0002";   

		/// <summary> 
		/// Your component name needs to be in one place, and that one place is here. However, the component name must match precisely what you wish as your managed component 
		/// name in automation. ie. the component name you put in Galaxy. For unmanaged this needn't (cannot) happen -- not for our purposes anyway. 
		/// </summary> 
		public const string ComponentName = "aaZipFile"; 

		/// <summary>
		/// The private constructor stops instances being created, so the class only serves as a
		/// holder for its constants.
		/// </summary>
		private ComponentVersioning() 
		{ 
		} 
	} 
} 
