// A reference to a table on a sheet (sheet name and cell range), and the same with the type its
// rows are read into. The factories set and the Excel reader reads SheetName, Range and TargetType.
namespace Models
{
    public class TableReference : SheetReference { }

    public class TypedReference : TableReference
    {
        public virtual System.Type TargetType { get; set; }
    }
}

namespace Containers
{
    /// <summary>The options of a read or a lookup in a container (table, scope, filter settings).</summary>
    public abstract class TableModelBase : Core.RecordBase { }
}
