// The rows and results of a workbook read or write (Categories.ExcelConverter).
using System.Collections.Generic;

namespace Models
{
    /// <summary>One row of cells, or one record's values in column order.</summary>
    public class MixedDataCollection : Core.RecordBase
    {
        public virtual List<object> Items { get; set; } = new List<object>();
    }

    /// <summary>Asks for the names of a workbook's sheets, those containing NameFilter when it is set.</summary>
    public class SheetListRequest : DataModel.ElementCriterion, Core.IDescribable
    {
        public virtual string NameFilter { get; set; }
    }

    /// <summary>The name of one sheet of a workbook.</summary>
    public class WorksheetData : Core.RecordBase
    {
        public virtual string SheetName { get; set; }
    }

    /// <summary>The records read for one criterion of a group.</summary>
    public class SheetReadResult : Core.RecordBase
    {
        public virtual List<Core.IProperties> Records { get; set; }

        public virtual DataModel.ElementCriterion Criterion { get; set; }
    }
}
