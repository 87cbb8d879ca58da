/*
 * Holds one holding's data, with each property a plain get and set over its private field and no
 * checks on assigned values. New instances start with Origin null, Weight and Score at zero,
 * Quantity at 1 and the four text properties at StringTable.GetString1().
 */
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace Portfolio
{
    /// <summary>
    /// A single holding with its origin, weight, score, quantity and descriptive texts.
    /// </summary>
    public class Holding : EntityBase
    {
        private FeatureCollection _origin;
        private double _weight;
        private double _score;

        public virtual string Name4 { get => _name4; set => _name4 = value; }

        public virtual FeatureCollection Origin { get => _origin; set => _origin = value; }

        public virtual double Weight { get => _weight; set => _weight = value; }

        public virtual double Score { get => _score; set => _score = value; }

        public virtual int Quantity { get => _quantity; set => _quantity = value; }

        public virtual string Unit { get => _unit; set => _unit = value; }

        public virtual string Note { get => _note; set => _note = value; }

        public virtual string Code { get => _code; set => _code = value; }

        private string _name4 = StringTable.GetString1();
        /// <summary>
        /// Quantity starts at 1 rather than the default 0, so a holding whose quantity is never set
        /// counts as one unit.
        /// </summary>
        private int _quantity = 1;
        private string _unit = StringTable.GetString1();
        private string _note = StringTable.GetString1();
        private string _code = StringTable.GetString1();
    }
}
