using System;
using System.IO;
using ICSharpCode.Core;

namespace ICSharpCode.SharpDevelop.Project.Commands
{
    /// <summary>
    /// Adds a new page made from the template <see cref="fileTempName"/> to the folder
    /// <see cref="foldName"/> of the current project: the template's files
    /// (templates\&lt;fileTempName&gt;*.tpl beside the program, e.g. FormAdvert.cs.tpl and
    /// FormAdvert.Designer.cs.tpl) are written as &lt;fileTempName&gt;&lt;n&gt;.cs ... with the first free n,
    /// ${ClassName} and ${Namespace} replaced, added to the project file and shown in the project
    /// browser.
    /// </summary>
    public abstract class AddNewItemsToProject : AbstractMenuCommand
    {
        protected string fileTempName;
        protected string foldName;

        public override void Run()
        {
            IProject project = ProjectService.CurrentProject;
            if (project == null)
            {
                return;
            }
            string templateDir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "templates");
            string[] templates = Directory.GetFiles(templateDir, fileTempName + ".*.tpl");
            string folder = Path.Combine(project.Directory, foldName);
            Directory.CreateDirectory(folder);
            int n = 1;
            while (File.Exists(Path.Combine(folder, fileTempName + n + ".cs")))
            {
                n++;
            }
            string className = fileTempName + n;
            string mainFile = Path.Combine(foldName, className + ".cs");
            Array.Sort(templates, (x, y) => x.Length - y.Length);
            foreach (string template in templates)
            {
                // FormAdvert.Designer.cs.tpl -> FormAdvert3.Designer.cs
                string name = className + Path.GetFileNameWithoutExtension(template).Substring(fileTempName.Length);
                string text = File.ReadAllText(template).Replace("${ClassName}", className).Replace("${Namespace}", project.RootNamespace);
                File.WriteAllText(Path.Combine(folder, name), text);
                string include = Path.Combine(foldName, name).Replace(Path.DirectorySeparatorChar, '\\');
                project.AddCompileItem(include, include == mainFile.Replace(Path.DirectorySeparatorChar, '\\') ? null : className + ".cs");
            }
            if (ProjectBrowserPad.Instance != null)
            {
                ProjectBrowserPad.Instance.ProjectBrowserControl.RefreshProject(project, Path.Combine(project.Directory, mainFile));
                ProjectBrowserPad.Instance.BringToFront();
            }
        }
    }
}
