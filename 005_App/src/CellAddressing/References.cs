// Missing own types written from their callers: a reference to a table on a sheet (sheet name and
// cell range), and the same with the type its rows are read into. The factories set them under the
// short names DeL/Del and DeM/Dem/DeN; the Excel reader reads SheetName, Range and TargetType.
namespace Models
{
    public class TableReference : SheetReference
    {
        public string DeL { get => SheetName; set => SheetName = value; }

        public CellRange Del { get => Range; set => Range = value; }
    }

    public class TypedReference : TableReference
    {
        public virtual System.Type TargetType { get; set; }

        public string DeM { get => SheetName; set => SheetName = value; }

        public CellRange Dem { get => Range; set => Range = value; }

        public System.Type DeN { get => TargetType; set => TargetType = value; }
    }
}

namespace Containers
{
    /// <summary>The options of a read or a lookup in a container (table, scope, filter settings).</summary>
    public abstract class TableModelBase : Core.RecordBase { }
}
