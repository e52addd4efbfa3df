using System;
using System.Linq;
using ICSharpCode.AvalonEdit;
using ICSharpCode.AvalonEdit.Document;
using SpecDesigner.Infrastructure;
using SpecDesigner.Infrastructure.Event;
using SpecDesigner.Infrastructure.Model;
using SpecDesignerCommon;
using Xunit;

namespace Tests.AvalonEdit
{
    public class SectionTests
    {
        /// <summary>
        /// A new id for every test instance gives each its own program key in the
        /// ResourceController, which is one shared instance.
        /// </summary>
        readonly Guid id = Guid.NewGuid();
        readonly TextDocument document = new TextDocument("l1\nl2\nl3\nl4\nl5\nl6");

        public SectionTests()
        {
            var key = new PackageKey("section tests " + id, PackageType.Product);
            var info = new ProgramInfo(key, false);
            info.AddPoints.Add(new AddPointModel { ID = id, ProgramKey = key });
            ResourceController.GetInstance().AddProgramInfo(info);
            document.Type = ContentType.ADP;
            document.SectionProvider.AddDeletableSegments(3, new EditObject(key, id) { Length = 2 });
        }

        int LineOffset(int line)
        {
            return document.GetLineByNumber(line).Offset;
        }

        [Fact]
        public void OnlyTheAddPointCanBeEdited()
        {
            var provider = document.SectionProvider;
            // Lines start at 0, 3, 6, 9 and 12; offset 10, inside l4, may take an insert, while
            // the starts of l1 and l5 may not.
            Assert.False(provider.CanInsert(LineOffset(1)));
            Assert.True(provider.CanInsert(LineOffset(4) + 1));
            Assert.False(provider.CanInsert(LineOffset(5)));
            Assert.Empty(provider.GetDeletableSegments(new SimpleSegment(LineOffset(2), 4)));
            Assert.Single(provider.GetDeletableSegments(new SimpleSegment(LineOffset(3), 4)));
        }

        [Fact]
        public void AddPointGrowsWithInsertedLinesAndReportsEdits()
        {
            ModifyFunctionInformation modified = null;
            // The handler keeps only this test's event, since the event controller is shared.
            EventController.GetInstance().GetEvent<ModifyFunctionModelEvent>().Subscribe(i => { if (i.ID == id) modified = i; });

            document.Replace(LineOffset(3), 2, "L3");
            // The event carries the whole add point's text, not only the replaced line.
            Assert.Equal("L3\nl4", modified.Text);

            document.Insert(LineOffset(4), "new\n");
            var addPoint = document.SectionProvider.Find(ContentType.ADP, 5);
            Assert.Equal(id, addPoint.ID);
            Assert.Equal(3, addPoint.Length);
            Assert.Equal("L3\nnew\nl4", document.SectionProvider.GetText(id));
            Assert.False(document.SectionProvider.CanInsert(LineOffset(6)));
        }
    }
}
