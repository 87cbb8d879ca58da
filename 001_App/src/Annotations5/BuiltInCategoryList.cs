/*
 * Holds a fixed, read-only list of Revit built-in categories taken from the sequence given to the
 * constructor.
 */
using Annotations5;
using App.Options2;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Autodesk.Revit.DB;
using App.Contracts3;
namespace Annotations5;
public class BuiltInCategoryList : ValueListBase, IDescribed, IRecord
{
    public virtual ReadOnlyCollection<BuiltInCategory> Categories { get; }
    public BuiltInCategoryList(IEnumerable<BuiltInCategory> categories)
    {
        // ToList copies the source now, so later changes to that sequence do not show here; a null
        // sequence throws.
        Categories = new(categories.ToList());
    }
}
