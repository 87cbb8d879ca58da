/*
 * Holds a fixed, read-only list of Revit category types taken from the sequence given to the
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
public class CategoryTypeList : ValueListBase, IDescribed, IRecord
{
    public virtual ReadOnlyCollection<CategoryType> CategoryTypes { get; }
    public CategoryTypeList(IEnumerable<CategoryType> categoryTypes)
    {
        // ToList copies the source now, so later changes to that sequence do not show here; a null
        // sequence throws.
        CategoryTypes = new(categoryTypes.ToList());
    }
}
