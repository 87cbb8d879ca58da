using System.Linq;
using Autodesk.Revit.DB;

namespace Model
{
    /// <summary>The roof test of a batch and the steps the placement pipeline applies to rows and banks.</summary>
    public static class LayerExtensions
    {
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
