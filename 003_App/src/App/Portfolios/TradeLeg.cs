/*
 * Records one trade leg: a quantity, an instrument vector, a price and a side.
 */
using Annotations4;
using App.Core;
using Geometry.Model;

namespace App.Portfolios
{
    public class TradeLeg : EntityBase, ISampleContainer, IResettable, IValued, IAmount
    {
        /// <summary>
        /// Instrument and Price are fixed once set here, while Quantity and Side keep public
        /// setters and can change later.
        /// </summary>
        public TradeLeg(int quantity, Vector instrument, double price, TradeSide side)
        {
            Quantity = quantity;
            Instrument = instrument;
            Price = price;
            Side = side;
        }

        /// <summary>
        /// An int, so it holds whole units only.
        /// </summary>
        public virtual int Quantity { get; set; }

        public virtual Vector Instrument { get; }

        [IndexLabelTag]
        public virtual double Price { get; }

        public virtual TradeSide Side { get; set; }
    }
}
