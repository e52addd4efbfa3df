// Stands in for the options object of the commercial WinForms wizard library
// (not served by any package registry here): the settings a wizard form is built with.
namespace Ranorex.Core.Instrumentation
{
	/// <summary>
	/// How a wizard form looks: whether it stays on top, which of its buttons are hidden and what
	/// the finish button says.
	/// </summary>
	public class CommonOptions
	{
		/// <summary>
		/// The kinds of application a wizard can instrument.
		/// </summary>
		public enum Technologies
		{
			None
		}

		bool mTopMost;
		bool mHiddenPrevButton;
		bool mHiddenNextButton;
		string mFinishButtonText = "Finish";
		bool mHiddenLabelCommandLine;

		/// <summary>
		/// The stand-in instruments nothing, so the technologies only pick this constructor.
		/// </summary>
		public CommonOptions(Technologies technologies)
		{
		}

		public bool TopMost
		{
			get { return mTopMost; }
			set { mTopMost = value; }
		}

		public bool HiddenPrevButton
		{
			get { return mHiddenPrevButton; }
			set { mHiddenPrevButton = value; }
		}

		public bool HiddenNextButton
		{
			get { return mHiddenNextButton; }
			set { mHiddenNextButton = value; }
		}

		public string FinishButtonText
		{
			get { return mFinishButtonText; }
			set { mFinishButtonText = value; }
		}

		/// <summary>
		/// Hides the wizard's command-line line; the stand-in form has no such line, so it only
		/// keeps the value.
		/// </summary>
		public bool HiddenLabelCommandLine
		{
			get { return mHiddenLabelCommandLine; }
			set { mHiddenLabelCommandLine = value; }
		}
	}
}
