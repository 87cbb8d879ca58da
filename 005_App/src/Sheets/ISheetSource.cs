/*
 * Declares ISheetSource, which joins IProperties with storage, configuration and caching contracts
 * and holds two Point2 positions.
 */
using Configuration;
using Core;
using Geometry;

namespace Sheets
{
    public interface ISheetSource : IProperties, IDescribable, IStorable, IConfigurable, ICacheable
    {
        Point2 Primary { get; set; }

        Point2 Secondary { get; set; }
    }
}
