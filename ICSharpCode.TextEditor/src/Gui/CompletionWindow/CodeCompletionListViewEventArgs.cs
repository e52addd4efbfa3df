using System;

namespace ICSharpCode.TextEditor.Gui.CompletionWindow
{
    /// <summary>
    /// Specific events args for CodeCompletionListView.
    /// </summary>
    public class CodeCompletionListViewEventArgs:EventArgs
    {
        /// <summary>
        /// Null until a caller sets SelectedData.
        /// </summary>
        ICompletionData data;

        public ICompletionData SelectedData
        {
            get { return data; }
            set { data = value; }
        }

        double point_x;
        double point_y;

        /// <summary>
        /// codecompletionwindow x
        /// </summary>
        public double Point_X
        {
            get { return point_x; }
            set { point_x = value; }
        }


        /// <summary>
        /// Point_Y is the y coordinate paired with Point_X. The shown code does not fix the units
        /// or the origin of either value.
        /// </summary>
        public double Point_Y
        {
            get { return point_y; }
            set { point_y = value; }
        }

    }

    /// <summary>
    /// Signature of the events that pass a CodeCompletionListViewEventArgs.
    /// </summary>
    public delegate void CodeCompletionListViewEventHandler(object sender, CodeCompletionListViewEventArgs e);
}
