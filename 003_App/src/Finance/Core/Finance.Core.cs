/*
 * Defines Payment, an attribute-info record that holds a numeric amount and a discount shape, each
 * exposed through overridable pass-through properties with no validation.
 */
using App.Parameters;

namespace Finance.Core
{
    public class Payment : App.Core.AttributeInfo, App.Core.IValued
    {
        private double amount;
        private BaseShape discount;

        [Annotations4.RankIndexLabelRecord]
        public virtual double Amount
        {
            get => amount;
            set => amount = value;
        }

        public virtual BaseShape Discount
        {
            get => discount;
            set => discount = value;
        }
    }

}
