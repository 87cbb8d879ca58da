/*
 * Contract for a displayable, describable object that carries a settable numeric Limit marked with
 * the Key tag.
 */
namespace App.Bounds
{
    public interface IBoundsLimit : IDisplayable, Core.IProperties, Core.IDescribable
    {
        [PropertyTags.KeyAttribute]
        double Limit
        {
            get;
            set;
        }
    }
}
