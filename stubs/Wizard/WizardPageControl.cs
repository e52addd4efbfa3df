// Stands in for the page base class of the commercial WinForms wizard library
// (not served by any package registry here).
using System.Windows.Forms;
using Ranorex.Core.Instrumentation;

namespace Ranorex.Controls
{
	/// <summary>
	/// One page of a <see cref="WizardForm"/>; the form asks it whether Finish may be pressed.
	/// </summary>
	public class WizardPageControl : UserControl
	{
		/// <summary>
		/// The form takes its looks from its own options, so a page's options are not read here.
		/// </summary>
		public WizardPageControl(CommonOptions options)
		{
		}

		/// <summary>
		/// True when the wizard may finish on this page.
		/// </summary>
		public virtual bool CanFinish
		{
			get { return false; }
		}
	}
}
