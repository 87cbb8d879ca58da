// Written from their callers (App/Tracking/*; StatusKind also from App/Metrics, CategoryGroup also from the left-out
// RevitElementFactory/DocumentGeometryExtensions.cs): the contracts the tracked records implement, the
// parts of a tracked document, the owner and host-type source of a node, and the kinds (the order of
// their names is not in the source; Default is the zero value). No caller reads a member of them.
namespace App.Tracking
{
    public interface IReferenceSource { }

    public interface IReferenceTarget { }

    public interface IReferenceCollection<T> { }

    public interface IReferenceGroup<TMember, TNode> { }

    public interface IItemChangeNotifier { }

    public interface IReferenceChangeNotifier { }

    public interface IHierarchyChangeNotifier { }

    public class SectionInfo { }

    public class NoteInfo { }

    public class FigureInfo { }

    public class TableInfo { }

    public class AnnotationInfo { }

    public class AppendixInfo { }

    public class FooterInfo { }

    public class MarginInfo { }

    public class LayoutInfo { }

    public class OwnerShape { }

    public class HostTypeSource { }

    public enum StatusKind { None }

    public enum FormatKind { Default }

    public enum UnitKind { Default }

    public enum CategoryGroup { Default, Ceilings, Floors, Roofs, Walls }
}
