/*
 * Describable contract for bounds: a minimum X, a maximum X and a maximum Y as doubles, plus an
 * App.Models.IBeam origin.
 */
namespace App.Geometry
{
    public interface IBoundsSettings : Core.IProperties, Core.IDescribable
    {
        /// <summary>
        /// Only MinX carries the Exposed tag, and the other bounds are untagged.
        /// </summary>
        [PropertyTags.ExposedAttribute]
        double MinX
        {
            get;
            set;
        }
        App.Models.IBeam Origin
        {
            get;
            set;
        }
        double MaxX
        {
            get;
            set;
        }
        double MaxY
        {
            get;
            set;
        }
    }
}
