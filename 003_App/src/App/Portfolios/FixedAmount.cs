/*
 * Holds one double fixed at construction and exposes it read-only through the virtual Amount
 * property.
 */
namespace App.Portfolios
{
    public class FixedAmount : App.Core.EntityBase, StyleKind, App.Core.IResettable, App.Core.IValued, App.Core.IAmount
    {
        readonly double amount;
        [Annotations4.IndexLabelTag]
        public virtual double Amount { get => amount;  }
        public FixedAmount(double amount) { this.amount = amount; }
    }
}
