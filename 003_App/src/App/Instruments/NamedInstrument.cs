/*
 * Pairs a changeable name with a single curve leg, and both can be set after construction.
 */
using App.Core;
using Contouring.Text;
using Geometry.Model;

namespace App.Instruments
{
    public class NamedInstrument : EntityBase, Coordinate, IGeometryItem, IValued
    {
        public NamedInstrument()
        {
        }

        /// <summary>
        /// The default name comes from StringTable.GetString1.
        /// </summary>
        public override string Name { get; set; } = StringTable.GetString1();

        /// <summary>
        /// Leg is null until a caller assigns it.
        /// </summary>
        public virtual Curve3 Leg { get; set; }
    }
}
