/*
 * Checks the project loader against small project files written to disk: which of two definitions
 * of a property is kept, how item includes are unescaped, item metadata, and what missing
 * properties and items give. Each test gets a fresh instance and so its own temporary folder,
 * which Dispose removes with everything in it.
 */
using System;
using System.IO;
using System.IO.Abstractions;
using System.Linq;
using Microsoft.Build.Evaluation;
using Xunit;

namespace Tests.BuildEvaluation
{
    using Project = Microsoft.Build.Evaluation.Project;

    public class ProjectTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance means no two tests ever share or overwrite the same
        /// App.csproj.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "project-" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // The delete is recursive because Load has put App.csproj in the folder; xUnit calls
            // this after each test.
            Directory.Delete(folder, true);
        }

        private Project Load(string xml)
        {
            Directory.CreateDirectory(folder);
            var fileName = Path.Combine(folder, "App.csproj");
            File.WriteAllText(fileName, xml);
            return new Project(new FileSystem(), fileName);
        }

        [Fact]
        public void ReadsPropertiesAndItemsWithMetadata()
        {
            var project = Load(
                "<Project xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">" +
                "<PropertyGroup><AssemblyName>App</AssemblyName></PropertyGroup>" +
                "<PropertyGroup><AssemblyName>Other</AssemblyName></PropertyGroup>" +
                "<ItemGroup><Compile Include=\"Main%20Form.cs\"><SubType>Form</SubType></Compile>" +
                "<Compile Include=\"Program.cs\" /><None Include=\"App.config\" /></ItemGroup>" +
                "</Project>");

            Assert.Equal(folder, project.DirectoryPath);
            // AssemblyName is set in two property groups, and the expected "App" means the first
            // definition is the one kept.
            Assert.Equal("App", project.GetPropertyValue("AssemblyName"));
            var items = project.GetItems("Compile").ToList();
            // The %20 in the Include is unescaped to a space, and the None item is not among the
            // Compile items.
            Assert.Equal(new[] { "Main Form.cs", "Program.cs" }, items.Select(i => i.EvaluatedInclude));
            Assert.True(items[0].HasMetadata("SubType"));
            Assert.Equal("Form", items[0].GetMetadataValue("SubType"));
            Assert.False(items[1].HasMetadata("SubType"));
        }

        [Fact]
        public void ProjectWithoutNamespace_MissingValues()
        {
            var project = Load(
                "<Project><PropertyGroup><OutputType>Exe</OutputType></PropertyGroup>" +
                "<ItemGroup><Compile Remove=\"Old.cs\" /></ItemGroup></Project>");

            Assert.Equal("Exe", project.GetPropertyValue("OutputType"));
            // An undefined property reads as the empty string, not null.
            Assert.Equal("", project.GetPropertyValue("AssemblyName"));
            // A Compile element with only Remove still yields one item, and its EvaluatedInclude
            // is null rather than empty.
            Assert.Null(project.GetItems("Compile").Single().EvaluatedInclude);
            Assert.Empty(project.GetItems("Reference"));
        }
    }
}
