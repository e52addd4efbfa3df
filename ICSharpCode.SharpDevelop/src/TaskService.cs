using ICSharpCode.SharpDevelop.Gui;

namespace ICSharpCode.SharpDevelop
{
    /// <summary>
    /// The message categories of the program; the build's is shown in the build message pad.
    /// </summary>
    public static class TaskService
    {
        static readonly MessageViewCategory buildMessageViewCategory = new MessageViewCategory();

        public static MessageViewCategory BuildMessageViewCategory
        {
            get { return buildMessageViewCategory; }
        }
    }
}
