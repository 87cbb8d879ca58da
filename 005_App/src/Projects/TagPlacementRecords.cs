// The records of the view tag-placement engine (Projects/ExportContexts.cs,
// Projects/ElementBundles.cs, Projects/ProjectContext.cs) name these types as list
// items, bases and keys; no built line reads a member of them, so they hold none (the engine that
// reads them, App/Collections2, is out of the build).
namespace Materials
{
    /// <summary>A legend entry of a view (ElementLists.Entries).</summary>
    public class Entry { }

    /// <summary>A schedule placed on a view (ElementLists.Records/Extras).</summary>
    public class Schedule { }

    /// <summary>The base of an element's level entry (Projects.LevelEntry).</summary>
    public class Boundary { }

    /// <summary>The base of a sheet reference (Projects.SheetRef).</summary>
    public class Identifiable { }

    /// <summary>The result kept per element (DocumentContext.ElementResults).</summary>
    public class ElementResult { }
}

namespace Geometry
{
    /// <summary>A placement constraint of a document context (DocumentContext.Markers).</summary>
    public class Constraint { }
}

namespace Data
{
    /// <summary>A record kept per element id (DocumentContext.ElementRecords).</summary>
    public class Record { }
}

namespace x49477a8d420d3da1
{
    /// <summary>The source record of an element bundle (ElementBundle.Source, ItemBundle.Origin).</summary>
    public class Record { }
}

namespace Projects
{
    /// <summary>The item of a project entry (IProjectItem's constraint).</summary>
    public interface IContainerOwner { }
}
