/*
 * Groups a Config2 Style, a Holding Anchor and a double Offset as plain settable properties. Style
 * and Anchor start at their types' defaults, and Offset starts at zero.
 */
using App.Contracts;
using App.Core;
using App.Portfolio;

namespace Charting.Layout
{
    public class PlacementInfo : EntityBase, Measure, IResettable, IValued
    {
        private Config2 _enumDetailingWords;
        public virtual Config2 Style { get => _enumDetailingWords; set => _enumDetailingWords = value; }

        private Holding _pdBase;
        public virtual Holding Anchor { get => _pdBase; set => _pdBase = value; }

        private double _tangentalOffsetAngleRad;
        public virtual double Offset { get => _tangentalOffsetAngleRad; set => _tangentalOffsetAngleRad = value; }
    }
}
