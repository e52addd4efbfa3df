// Stands in for the string resources of the commercial WinForms wizard library
// (not served by any package registry here).
namespace Ranorex.Controls.Properties
{
	/// <summary>
	/// The library's texts.
	/// </summary>
	public class Resources
	{
		/// <summary>
		/// Title of the source-control wizard.
		/// </summary>
		public static string SourceControlWizardText
		{
			get { return "Source Control"; }
		}

		/// <summary>
		/// Label of the button that takes the selection.
		/// </summary>
		public static string SelectText
		{
			get { return "Select"; }
		}
	}
}
