/*
 * Holds a double Tension, which starts at zero, and a HoldingSet Mode, which starts at its type's
 * default. Both are plain settable properties with no checks.
 */
using App.Core;
using App.Portfolio;
using App.Shapes;

namespace Charting.Panels
{
    public class CurveSettings : EntityBase, DataSource, IValued
    {
        private double _extraSlackFactor;
        public virtual double Tension { get => _extraSlackFactor; set => _extraSlackFactor = value; }

        private HoldingSet _ProjectPoint;
        public virtual HoldingSet Mode { get => _ProjectPoint; set => _ProjectPoint = value; }
    }
}
