using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using App.Slots;
using App.Strings;

namespace RevitTagging
{
    /// <summary>
    /// Deletes the empty-text tags the review window checked (issue 8, job 2): moved unchanged out of
    /// TagExtensions2.5.cs, whose other members need the tagging engine.
    /// </summary>
    public static partial class TagExtensions2
    {
        public static List<ElementId> DeleteElementsAndReport(Document document, List<ElementId> elementIds)
        {
            // With an empty list, nothing is opened or deleted. The user gets a message and an
            // empty list comes back.
            if (!elementIds.Any())
            {
                MessageDialog.Show(StringTable.LazyString315(), StringTable.LazyString316(), MessageBoxImage.Asterisk);
                return new List<ElementId>();
            }

            using (Transaction transaction = new Transaction(document, StringTable.LazyString317()))
            {
                transaction.Start();
                document.Delete(elementIds);
                transaction.Commit();
            }

            // An id counts as deleted when GetElement returns null after the commit. Ids that
            // still resolve are left out of the count and of the returned list.
            var missing = elementIds.Where(id => document.GetElement(id) == null).ToList();
            MessageDialog.Show(string.Format(StringTable.LazyString318(), missing.Count), StringTable.LazyString316(), MessageBoxImage.Asterisk);

            return missing;
        }
    }
}
