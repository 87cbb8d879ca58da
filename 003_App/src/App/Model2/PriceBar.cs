/*
 * Describes one named price bar. Open, High and Low are TradeStatus values, while Close, Volume
 * and Spread are doubles carrying the RankOffsetLabelTag attribute.
 */
namespace App.Model2
{
    public class PriceBar : App.Core.EntityBase, x1fdc9f931fe6afce.IRecord, App.Core.IValued
    {
        private string _name;
        public override string Name
        {
            get => _name;
            set => _name = value;
        }
        /// <summary>
        /// The three TradeStatus members are set independently of the doubles below.
        /// </summary>
        private TradeStatus _open;
        public virtual TradeStatus Open
        {
            get => _open;
            set => _open = value;
        }
        private TradeStatus _high;
        public virtual TradeStatus High
        {
            get => _high;
            set => _high = value;
        }
        private TradeStatus _low;
        public virtual TradeStatus Low
        {
            get => _low;
            set => _low = value;
        }
        /// <summary>
        /// Every property stores exactly what is assigned. Nothing compares High with Low or
        /// derives Spread from the other values, so callers must supply consistent figures.
        /// </summary>
        private double _close;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Close
        {
            get => _close;
            set => _close = value;
        }
        private double _volume;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Volume
        {
            get => _volume;
            set => _volume = value;
        }
        private double _spread;

        [Annotations4.RankOffsetLabelTag]
        public virtual double Spread
        {
            get => _spread;
            set => _spread = value;
        }
    }
}
