/*
 * Offset contracts: settings that combine a curve origin, a Position2 anchor and X and Y offsets,
 * and a read-only range with near and far ends.
 */
namespace App.Offsets
{
    public interface IOffsetSettings :Core.IProperties, Core.IDescribable
    {
        global::Geometry.Curve2 Origin
        {
            get;
            set;
        }
        /// <summary>
        /// OffsetX and OffsetY are the only members here that carry the Exposed tag.
        /// </summary>
        [PropertyTags.ExposedAttribute]
        double OffsetX
        {
            get;
            set;
        }
        App.Bounds.Position2 Anchor
        {
            get;
            set;
        }
        [PropertyTags.ExposedAttribute]
        double OffsetY
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Both ends are get-only, and nothing requires Near to be less than Far.
    /// </summary>
    public interface IOffsetRange :Core.IProperties, Core.IDescribable
    {
        double Near
        {
            get;
        }
        double Far
        {
            get;
        }
    }
}
