/*
 * Holds a second profile with the same label, four Vector3 modes and attribute pattern as
 * PrimaryProfile, but with twenty-eight double metrics instead of thirty. Members after the
 * shorter depth block shift by two, so Metric10 here matches PrimaryProfile's Metric12, both
 * ValueSet28. Setters only store values, and nothing here converts between the two types.
 */
using App.Portfolio;
using Geometry.Metadata;
using Geometry.Shapes;

namespace App.Charting
{
    public class SecondaryProfile : DataEntityBase, IChartSeries, IOrderBookSide, IMarker, EntityBase, IIdentified, IDisplayable, IDescribed, x1fdc9f931fe6afce.IChangeNotifier, INotifyChanged
    {
        /// <summary>
        /// Overrides the base Label with its own auto-property, so it is null until set.
        /// </summary>
        public override string Label { get; set; }

        [OmicronDescriptor]
        public virtual double Metric01 {  get; set; }

        [OmicronDescriptor]
        public virtual double Metric02 {  get; set; }

        [ValueSet25]
        public virtual double Metric03 { get; set; }

        [DepthAttribute]
        public virtual Vector3 PrimaryMode { get; set; }

        [ValueSet28]
        public virtual Vector3 SecondaryMode { get; set; }

        [ValueSet25]
        public virtual Vector3 TertiaryMode { get; set; }

        [ValueSet34]
        public virtual Vector3 QuaternaryMode { get; set; }

        /// <summary>
        /// Metric04 through Metric09 are the six DepthAttribute members, two fewer than
        /// PrimaryProfile's block, which is why every later metric number here is two lower.
        /// </summary>
        [DepthAttribute]
        public virtual double Metric04 { get; set; }

        [DepthAttribute]
        public virtual double Metric05 { get; set; }

        [DepthAttribute]
        public virtual double Metric06 { get; set; }

        [DepthAttribute]
        public virtual double Metric07 { get; set; }

        [DepthAttribute]
        public virtual double Metric08 { get; set; }

        [DepthAttribute]
        public virtual double Metric09 { get; set; }

        /// <summary>
        /// Metric10–Metric15 are the ValueSet28 group, matching PrimaryProfile's Metric12–Metric17
        /// one for one.
        /// </summary>
        [ValueSet28]
        public virtual double Metric10 { get; set; }

        [ValueSet28]
        public virtual double Metric11 { get; set; }

        [ValueSet28]
        public virtual double Metric12 { get; set; }

        [ValueSet28]
        public virtual double Metric13 { get; set; }

        [ValueSet28]
        public virtual double Metric14 { get; set; }

        [ValueSet28]
        public virtual double Metric15 { get; set; }

        [ValueSet32]
        public virtual double Metric16 { get; set; }

        [ValueSet32]
        public virtual double Metric17 { get; set; }

        [ValueSet32]
        public virtual double Metric18 { get; set; }

        /// <summary>
        /// This is the only metric with no attribute; like PrimaryProfile's Metric21, it has three
        /// ValueSet32 members before it and nine after.
        /// </summary>
        public virtual double Metric19 { get; set; }

        [ValueSet32]
        public virtual double Metric20 { get; set; }

        [ValueSet32]
        public virtual double Metric21 { get; set; }

        [ValueSet32]
        public virtual double Metric22 { get; set; }

        [ValueSet32]
        public virtual double Metric23 { get; set; }

        [ValueSet32]
        public virtual double Metric24 { get; set; }

        [ValueSet32]
        public virtual double Metric25 { get; set; }

        [ValueSet32]
        public virtual double Metric26 { get; set; }

        [ValueSet32]
        public virtual double Metric27 { get; set; }

        /// <summary>
        /// This is the last metric, ending the nine-member ValueSet32 tail; like every double here
        /// it holds 0 until assigned.
        /// </summary>
        [ValueSet32]
        public virtual double Metric28 { get; set; }
    }
}
