using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using Microsoft.Practices.Prism.Events;
using SpecDesigner.Infrastructure.Model;
using SpecDesignerCommon;

namespace SpecDesigner.Infrastructure
{
    /// <summary>
    /// Holds the open programs, one per package key.
    /// </summary>
    public class ResourceController
    {
        private static readonly ResourceController instance = new ResourceController();
        private readonly Dictionary<PackageKey, ProgramInfo> programs = new Dictionary<PackageKey, ProgramInfo>();

        public static ResourceController GetInstance()
        {
            return instance;
        }

        public void AddProgramInfo(ProgramInfo info)
        {
            programs[info.Key] = info;
        }

        /// <summary>
        /// Null when no program with this key is open.
        /// </summary>
        public ProgramInfo GetProgramInfo(PackageKey key)
        {
            ProgramInfo info;
            if (key != null && programs.TryGetValue(key, out info))
                return info;
            return null;
        }
    }

    /// <summary>
    /// One open program: its add-points and sections.
    /// </summary>
    public class ProgramInfo
    {
        public ProgramInfo(PackageKey key, bool isStandard)
        {
            this.Key = key;
            this.IsStandard = isStandard;
            this.AddPoints = new List<AddPointModel>();
            this.Sections = new List<SectionModel>();
        }

        public PackageKey Key { get; private set; }
        public bool IsStandard { get; private set; }
        public List<AddPointModel> AddPoints { get; private set; }
        public List<SectionModel> Sections { get; private set; }

        /// <summary>
        /// A section can be edited when it belongs to this program.
        /// </summary>
        public bool IsSectionEditable(Guid id)
        {
            return Sections.Any(s => s.ID == id);
        }

        /// <summary>
        /// An add-point can be edited when this program owns it; add-points cited from another
        /// program are locked.
        /// </summary>
        public bool IsADPEditable(Guid id)
        {
            return AddPoints.Any(a => a.ID == id && Equals(a.ProgramKey, Key));
        }
    }

    /// <summary>
    /// The application-wide event aggregator of the infrastructure.
    /// </summary>
    public class EventController : EventAggregator
    {
        private static readonly EventController instance = new EventController();

        public static EventController GetInstance()
        {
            return instance;
        }
    }
}

namespace SpecDesigner.Infrastructure.Model
{
    public enum YesNo
    {
        No,
        Yes
    }

    public class AddPointModel
    {
        public Guid ID { get; set; }
        public bool IsSelfDefinition { get; set; }
        public bool IsModified { get; set; }
        public PackageKey ProgramKey { get; set; }
        public YesNo CiteSetting { get; set; }
        public string SRC { get; set; }
    }

    public class SectionModel
    {
        public Guid ID { get; set; }
        public bool IsModified { get; set; }
        public XElement Source { get; set; }
    }

    /// <summary>
    /// A line that differs in a compare view.
    /// </summary>
    public class DiffColor
    {
        public DiffColor(int lineNumber)
        {
            this.LineNumber = lineNumber;
        }

        public int LineNumber { get; set; }
    }

    /// <summary>
    /// Kinds of completion entries; the values follow the editor's completion data kinds.
    /// </summary>
    public enum IntellisenseEnum
    {
        None, Keyword, DataType, GlobalVar, LocalVar, API, Function, DUT, ARRAY, LD, ST, SFC, FB, Method, Namespace, CFC
    }
}

namespace SpecDesigner.Infrastructure.Service
{
    // Namespace named by the completion window's usings.
    internal static class ServiceNamespace { }
}

namespace SpecDesigner.Infrastructure.Helper
{
    // Namespace named by the completion window's usings.
    internal static class HelperNamespace { }
}

namespace SpecDesigner.Infrastructure.Event
{
    public class RemoveFunctionInformation
    {
        public RemoveFunctionInformation(Guid id)
        {
            this.ID = id;
        }

        public Guid ID { get; private set; }
    }

    public class ModifyFunctionInformation
    {
        public Guid ID { get; set; }
        public string RemoveContent { get; set; }
        public string InsertContent { get; set; }
        public int Offset { get; set; }
        public string Text { get; set; }
    }

    public class CreateFunctionInformation
    {
        public CreateFunctionInformation(string text, int offset)
        {
            this.Text = text;
            this.Offset = offset;
        }

        public string Text { get; private set; }
        public int Offset { get; private set; }
    }

    public class RemoveFunctionModelEvent : CompositePresentationEvent<RemoveFunctionInformation> { }
    public class ModifyFunctionModelEvent : CompositePresentationEvent<ModifyFunctionInformation> { }
    public class CreateFunctionModelEvent : CompositePresentationEvent<CreateFunctionInformation> { }
}
