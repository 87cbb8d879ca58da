/*
 * Keyed, describable and displayable contract that carries a settable width and height as doubles.
 */
namespace App.Dimensions
{
    public interface IDimensionPair : Core.IHasKey, Core.IDescribable, App.Bounds.IDisplayable, Core.IProperties
    {
        double Width
        {
            get;
            set;
        }
        double Height
        {
            get;
            set;
        }
    }
}
