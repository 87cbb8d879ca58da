// Stand-in for the host's document files and a few model elements (Autodesk.Revit.DB): model
// paths, opening a document file, saving and synchronizing, link types and their reload, design
// options, view family types, line patterns, filters and graphics styles. The stand-in has no
// project files on disk: a document file is one the session already knows by its path.
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public partial class ModelPath
    {
        internal ModelPath(string path, bool isCloud) { Path = path ?? string.Empty; CloudPath = isCloud; }
        internal string Path { get; }
        public bool CloudPath { get; }
        public bool Empty => Path.Length == 0;
        public override string ToString() => Path;
    }

    public static class ModelPathUtils
    {
        public static ModelPath ConvertUserVisiblePathToModelPath(string strPath) => new ModelPath(strPath, false);
        public static string ConvertModelPathToUserVisiblePath(ModelPath path) => path.Path;
    }

    public class OpenOptions
    {
        public bool Audit { get; set; }
    }

    public class TransactWithCentralOptions { }

    public class SynchronizeWithCentralOptions
    {
        public string Comment { get; set; } = string.Empty;
    }

    public partial class Document
    {
        /// <summary>The project's path in the cloud; the stand-in names it after the document's title.</summary>
        public ModelPath GetCloudModelPath() => IsModelInCloud ? new ModelPath("cloud://" + Title, true)
            : throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not a cloud model.");

        public void Save()
        {
            if (string.IsNullOrEmpty(PathName)) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document has never been saved.");
            if (IsModifiable) throw new Autodesk.Revit.Exceptions.InvalidOperationException("A transaction is open.");
            IsModified = false;
        }

        public void SynchronizeWithCentral(TransactWithCentralOptions transactOptions, SynchronizeWithCentralOptions syncOptions)
        {
            if (!IsWorkshared && !IsModelInCloud) throw new Autodesk.Revit.Exceptions.InvalidOperationException("The document is not workshared.");
            IsModified = false;
        }

        /// <summary>The documents this one links, by their link instances.</summary>
        internal IEnumerable<Document> LinkedDocuments => Elements.OfType<RevitLinkInstance>().Select(l => l.GetLinkDocument()).Where(d => d != null);
    }

    public partial class Element
    {
        public DesignOption DesignOption { get; set; }
    }

    public class DesignOption : Element
    {
        public DesignOption(Document document) : base(document) { }
        public bool IsPrimary { get; set; }
    }

    /// <summary>Passes elements of one design option; the invalid id passes elements in no option.</summary>
    public class ElementDesignOptionFilter : ElementFilter
    {
        private readonly ElementId designOptionId;
        private readonly bool inverted;
        public ElementDesignOptionFilter(ElementId designOptionId, bool inverted = false) { this.designOptionId = designOptionId; this.inverted = inverted; }
        public override bool PassesElement(Element element) => ((element.DesignOption?.Id ?? ElementId.InvalidElementId) == designOptionId) != inverted;
    }

    public enum LinkLoadResultType { LinkLoaded = 0, LinkNotFound = 1, LinkOpenedButUnloaded = 2 }

    public class LinkLoadResult
    {
        public LinkLoadResult(LinkLoadResultType loadResult) { LoadResult = loadResult; }
        public LinkLoadResultType LoadResult { get; }
    }

    /// <summary>The type of a linked model: reloading reads the linked document again (here: finds it still in the session).</summary>
    public partial class RevitLinkType : ElementType
    {
        public RevitLinkType(Document document) : base(document) { }
        /// <summary>Loaded while an instance of the type reaches its linked document.</summary>
        public LinkedFileStatus GetLinkedFileStatus() => Document.Elements.OfType<RevitLinkInstance>().Any(l => l.GetTypeId() == Id && l.GetLinkDocument() != null) ? LinkedFileStatus.Loaded : LinkedFileStatus.Unloaded;
        /// <summary>Each phase of the host document mapped to the linked document's phase of the same name.</summary>
        public IDictionary<ElementId, ElementId> GetPhaseMap()
        {
            var linked = Document.Elements.OfType<RevitLinkInstance>().FirstOrDefault(l => l.GetTypeId() == Id)?.GetLinkDocument();
            var map = new Dictionary<ElementId, ElementId>();
            if (linked == null) return map;
            foreach (var phase in Document.Phases)
            {
                var match = linked.Phases.FirstOrDefault(p => p.Name == phase.Name);
                if (match != null) map[phase.Id] = match.Id;
            }
            return map;
        }

        public LinkLoadResult Reload()
        {
            bool found = Document.Elements.OfType<RevitLinkInstance>().Any(l => l.GetTypeId() == Id && l.GetLinkDocument() != null);
            return new LinkLoadResult(found ? LinkLoadResultType.LinkLoaded : LinkLoadResultType.LinkNotFound);
        }
    }

    public class ViewFamilyType : ElementType
    {
        public ViewFamilyType(Document document) : base(document) { }
        public ViewFamily ViewFamily { get; set; }
    }

    public class LinePatternElement : Element
    {
        public LinePatternElement(Document document) : base(document) { }
        public LinePattern LinePattern { get; set; }
        public LinePattern GetLinePattern() => LinePattern;
        public static LinePattern GetLinePattern(Document document, ElementId id) => (document?.GetElement(id) as LinePatternElement)?.GetLinePattern();
    }

    public class ParameterFilterElement : Element
    {
        public ParameterFilterElement(Document document) : base(document) { }
        public ElementFilter ElementFilter { get; set; }
        public ElementFilter GetElementFilter() => ElementFilter;
    }

    public class GraphicsStyle : Element
    {
        public GraphicsStyle(Document document) : base(document) { }
        public Category GraphicsStyleCategory { get; set; }
        public GraphicsStyleType GraphicsStyleType { get; set; } = GraphicsStyleType.Projection;
    }
}

namespace Autodesk.Revit.ApplicationServices
{
    using Autodesk.Revit.DB;

    public partial class Application
    {
        /// <summary>Opens a document file: the stand-in returns the document of the session (an opened
        /// document or one they link) with that path, and throws for any other path.</summary>
        public Document OpenDocumentFile(ModelPath modelPath, OpenOptions openOptions)
        {
            Document active = UiState.ActiveDocument?.Document;
            IEnumerable<Document> known = active == null ? Enumerable.Empty<Document>() : new[] { active }.Concat(active.LinkedDocuments);
            Document found = known.FirstOrDefault(d => (modelPath.CloudPath ? "cloud://" + d.Title : d.PathName) == modelPath.Path);
            return found ?? throw new Autodesk.Revit.Exceptions.FileNotFoundException("The file does not exist: " + modelPath.Path);
        }
    }
}

namespace Autodesk.Revit.Exceptions
{
    public class FileNotFoundException : ApplicationException
    {
        public FileNotFoundException(string message) : base(message) { }
    }
}
