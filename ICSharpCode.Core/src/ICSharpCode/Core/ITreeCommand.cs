namespace ICSharpCode.Core
{
    /// <summary>
    /// 树节点命令接口
    /// </summary>
    public interface ITreeCommand : ICommand
    {
        /// <summary>
        /// 获取或设置 是否可用除权限之外的功能设置，可用为true,不可用为False
        /// </summary>
        bool IsEnabled { get; set; }
    }
}
