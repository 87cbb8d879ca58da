// The contracts the tracked records (App/Tracking) implement, the parts of a tracked document, the
// owner and host-type source of a node, and the kinds (StatusKind is also read by App/Metrics;
// CategoryGroup also names the cut loops' categories). Nothing reads a member of them.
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
