/*
 * Records one trade with its quantity, price, fee, instrument vector, multiplier and side.
 */
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Portfolios
{
    public class TradeRecord : EntityBase, ISampleContainer, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Only Instrument and Multiplier have no setter; Quantity, Price, Fee and Side can still
        /// be reassigned after construction.
        /// </summary>
        public TradeRecord(int quantity, double price, double fee, Vector instrument, double multiplier, TradeSide side)
        {
            Quantity = quantity;
            Price = price;
            Fee = fee;
            Instrument = instrument;
            Multiplier = multiplier;
            Side = side;
        }

        public virtual int Quantity { get; set; }

        [IndexLabelTag]
        public virtual double Price { get; set; }

        [IndexLabelTag]
        public virtual double Fee { get; set; }

        public virtual Vector Instrument { get; }

        /// <summary>
        /// Multiplier is tagged like Price and Fee, but it has no setter, so it stays as given to
        /// the constructor.
        /// </summary>
        [IndexLabelTag]
        public virtual double Multiplier { get; }

        public virtual TradeSide Side { get; set; }
    }
}
