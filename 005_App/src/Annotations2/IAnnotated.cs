/*
 * Declares IAnnotated, an IAnnotatable whose settable Annotation holds a FilterRule.
 */
using Core;
using Items;

namespace Annotations2
{
    public interface IAnnotated : IAnnotatable, IDescribable
    {
        FilterRule Annotation { get; set; }
    }
}
