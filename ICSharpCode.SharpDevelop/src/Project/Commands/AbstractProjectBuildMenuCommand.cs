using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Project.Commands
{
    /// <summary>
    /// A menu command that builds a project: <see cref="BeforeBuild"/>, <see cref="StartBuild"/>,
    /// and <see cref="AfterBuild"/> once the build has ended (with <see cref="LastBuildResults"/>).
    /// </summary>
    public abstract class AbstractProjectBuildMenuCommand : AbstractMenuCommand
    {
        protected IProject targetProject;

        /// <summary>
        /// The project given to the command, or else the current project.
        /// </summary>
        public IProject ProjectToBuild
        {
            get { return targetProject ?? ProjectService.CurrentProject; }
        }

        public BuildResults LastBuildResults { get; protected set; }

        public override void Run()
        {
            if (ProjectToBuild == null)
            {
                MessageService.ShowError("对不起，没有打开电子菜谱项目文件！");
                return;
            }
            BeforeBuild();
            StartBuild();
        }

        /// <summary>
        /// Clears the build messages of the last build.
        /// </summary>
        public virtual void BeforeBuild()
        {
            TaskService.BuildMessageViewCategory.ClearText();
        }

        public abstract void StartBuild();

        public virtual void AfterBuild()
        {
        }

        /// <summary>
        /// The build's callback: keeps the results and runs <see cref="AfterBuild"/>.
        /// </summary>
        protected void CallbackMethod(BuildResults results)
        {
            LastBuildResults = results;
            AfterBuild();
        }
    }
}
