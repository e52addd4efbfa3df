// Stands in for the form of the commercial WinForms wizard library
// (not served by any package registry here): a dialog showing one page above a row of Back, Next
// and Finish buttons.
using System;
using System.Drawing;
using System.Windows.Forms;
using Ranorex.Core.Instrumentation;

namespace Ranorex.Controls
{
	/// <summary>
	/// A wizard dialog over a single page. The page sits in a frame 12 pixels in from the top left
	/// and keeps its own size; the frame follows it when it resizes. Finish is enabled when the page
	/// says it can finish, and closes the form with DialogResult.OK; closing it otherwise leaves
	/// DialogResult.Cancel. With one page there is nothing to go back or on to, so Back and Next stay
	/// disabled (and are left out altogether when the options hide them).
	/// </summary>
	public class WizardForm : Form
	{
		const int PageMargin = 12;

		readonly WizardPageControl mPage;
		readonly Panel mPageFrame = new Panel();
		readonly Button mPrevButton = new Button();
		readonly Button mNextButton = new Button();
		readonly Button mFinishButton = new Button();

		public WizardForm(string title, WizardPageControl page, CommonOptions options)
		{
			mPage = page;
			Text = title;
			TopMost = options.TopMost;
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterScreen;

			mPageFrame.Location = new Point(PageMargin, PageMargin);
			mPageFrame.Size = page.Size;
			page.Location = Point.Empty;
			mPageFrame.Controls.Add(page);
			page.SizeChanged += Page_SizeChanged;
			Controls.Add(mPageFrame);
			// sized before the buttons are anchored, so they keep to the bottom right corner
			ClientSize = new Size(mPageFrame.Right + PageMargin, mPageFrame.Bottom + PageMargin + 25 + PageMargin);

			// buttons from the right: Finish, then Next, then Back
			int x = mPageFrame.Right;
			foreach (Button button in new Button[] { mFinishButton, mNextButton, mPrevButton })
			{
				if ((button == mNextButton && options.HiddenNextButton) || (button == mPrevButton && options.HiddenPrevButton))
					continue;
				button.Size = new Size(80, 25);
				x -= button.Width;
				button.Location = new Point(x, mPageFrame.Bottom + PageMargin);
				button.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
				x -= 6;
				Controls.Add(button);
			}
			mPrevButton.Text = "< Back";
			mPrevButton.Enabled = false;
			mNextButton.Text = "Next >";
			mNextButton.Enabled = false;
			mFinishButton.Text = options.FinishButtonText;
			mFinishButton.Click += FinishButton_Click;
			AcceptButton = mFinishButton;
		}

		protected override void OnLoad(EventArgs e)
		{
			mFinishButton.Enabled = mPage.CanFinish;
			base.OnLoad(e);
		}

		void Page_SizeChanged(object sender, EventArgs e)
		{
			mPageFrame.Size = mPage.Size;
		}

		void FinishButton_Click(object sender, EventArgs e)
		{
			DialogResult = DialogResult.OK;
			Close();
		}
	}
}
