/*
 * Holds one amount as an attribute; it defaults to zero.
 */
using App.Contracts3;

namespace App.Values
{
    public class AmountHolder : Attribute2, IRecord
    {
        public virtual double Amount { get; set; } = 0;
    }
}
