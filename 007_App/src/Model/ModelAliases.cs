using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;

namespace Model
{
    /// <summary>The layout model's members under the second names the tagging code reads them by,
    /// and the steps the placement pipeline applies to rows and banks.</summary>
    public static class ModelAliases
    {
        extension(TagRecordCache record)
        {
            /// <summary>The graph item of the record (its Parent).</summary>
            public GraphItem cOL { get => record.Parent; set => record.Parent = value; }
        }

        extension(Stats stats)
        {
            /// <summary>Reasons a tag was not placed: no free position, covered by other tags, outside the view,
            /// no tag type, element too small.</summary>
            public double cuk { get => stats.Width; set => stats.Width = value; }
            public double cuL { get => stats.Height; set => stats.Height = value; }
            public double cuJ { get => stats.Depth; set => stats.Depth = value; }
            public double cuj { get => stats.Weight; set => stats.Weight = value; }
            public double cuK { get => stats.Speed; set => stats.Speed = value; }
            /// <summary>The records in the way of the tag.</summary>
            public HashSet<TagRecordCache> cuN => stats.Inventory;
            /// <summary>The graph items of the host elements, ducts and pipes near the tag.</summary>
            public HashSet<GraphItem> cul => stats.Tags;
            public HashSet<GraphItem> cuM => stats.Flags;
            public HashSet<GraphItem> cum => stats.Keys;
        }

        extension(Batch batch)
        {
            /// <summary>Whether the batch comes from the roof category.</summary>
            public bool IsRoof => batch.Source?.Value != null && batch.Source.Value.CategoryId == (int)BuiltInCategory.OST_Roofs;
        }

        /// <summary>Keeps the enabled samples of the row.</summary>
        public static void Apply(this Row row) => row.Samples = row.Samples.Where(s => s.IsEnabled).ToList();

        /// <summary>Keeps the enabled samples of each row of the bank.</summary>
        public static void Apply(this Bank bank) => bank.Rows = bank.Rows.Select(r => r.Where(s => s.IsEnabled).ToList()).ToList();
    }
}
