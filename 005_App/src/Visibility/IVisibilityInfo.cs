/*
 * Declares IVisibilityInfo, whose IsShown is true, false, or null when unknown.
 */
using Core;

namespace Visibility
{
    public interface IVisibilityInfo : IDescribed2, IDescribable
    {
        bool? IsShown { get; }
    }
}
