/*
 * Exposes a read-only flag with three states, true, false or null, so readers must handle null.
 */
namespace App.Conditions2
{
    public interface IOptionalFlag : App.Contracts3.IDescribed, App.Contracts3.IRecord
    {
        System.Nullable<bool> IsSet
        {
            get;
        }
    }
}
