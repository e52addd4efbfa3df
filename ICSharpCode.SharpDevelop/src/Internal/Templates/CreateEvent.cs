namespace ICSharpCode.SharpDevelop.Internal.Templates
{
    /// <summary>
    /// 注册显示创建的进度条
    /// </summary>
    public class CreateEvent
    {
        /// <summary>
        /// Reports creation progress as current out of total steps.
        /// </summary>
        public delegate void CreateProcess(int current, int total);
    }
}
