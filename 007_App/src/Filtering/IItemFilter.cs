/*
 * Declares a view-model contract that maps a sequence of ElementFilterItem values to another
 * sequence of that type.
 */
using Fentetor.Lib;

namespace Filtering
{
    public interface IItemFilter : IViewModel
    {
        System.Collections.Generic.IEnumerable<Fentetor.Models.PropertyConstraint.ElementFilterItem> Filter(System.Collections.Generic.IEnumerable<Fentetor.Models.PropertyConstraint.ElementFilterItem> filters);
    }
}
