/*
 * Describable contract that holds one settable double ratio.
 */
namespace App.Ratios
{
    public interface IRatioValue : Core.IDescribable
    {
        double Ratio
        {
            get;
            set;
        }
    }
}
