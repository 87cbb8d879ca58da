/*
 * Holds one profile's values as flat, virtual auto-properties: a label, thirty double metrics and
 * four Vector3 modes, with no logic of its own. Each setter only stores its value, so a read
 * returns what was last written. Attributes sort the members into groups, and SecondaryProfile
 * mirrors this layout with two fewer depth metrics.
 */
using App.Portfolio;
using Geometry.Metadata;
using Geometry.Shapes;

namespace App.Charting
{
    /// <summary>
    /// Every member is virtual, so a derived type can override any getter or setter.
    /// </summary>
    public class PrimaryProfile : DataEntityBase, IChartSeries, IOrderBookSide, IMarker, EntityBase, IIdentified, IDisplayable, IDescribed, x1fdc9f931fe6afce.IChangeNotifier, INotifyChanged
    {
        /// <summary>
        /// Overrides the base Label with a plain auto-property backed by its own field, so it is
        /// null until assigned.
        /// </summary>
        public override string Label { get; set; }

        [OmicronDescriptor]
        public virtual double Metric01 { get; set; }

        [OmicronDescriptor]
        public virtual double Metric02 { get; set; }

        [ValueSet25]
        public virtual double Metric03 { get; set; }

        /// <summary>
        /// Each mode shares an attribute with some metric: PrimaryMode with Metric04–Metric11,
        /// SecondaryMode with Metric12–Metric17, TertiaryMode with Metric03.
        /// </summary>
        [DepthAttribute]
        public virtual Vector3 PrimaryMode { get; set; }

        [ValueSet28]
        public virtual Vector3 SecondaryMode { get; set; }

        [ValueSet25]
        public virtual Vector3 TertiaryMode { get; set; }

        [ValueSet34]
        public virtual Vector3 QuaternaryMode { get; set; }

        /// <summary>
        /// Metric04 through Metric11 form an eight-member DepthAttribute block; SecondaryProfile
        /// has six here, so its later metric numbers run two lower.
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

        [DepthAttribute]
        public virtual double Metric10 { get; set; }

        [DepthAttribute]
        public virtual double Metric11 { get; set; }

        [ValueSet28]
        public virtual double Metric12 { get; set; }

        [ValueSet28]
        public virtual double Metric13 { get; set; }

        [ValueSet28]
        public virtual double Metric14 { get; set; }

        [ValueSet28]
        public virtual double Metric15 { get; set; }

        [ValueSet28]
        public virtual double Metric16 { get; set; }

        [ValueSet28]
        public virtual double Metric17 { get; set; }

        [ValueSet32]
        public virtual double Metric18 { get; set; }

        [ValueSet32]
        public virtual double Metric19 { get; set; }

        [ValueSet32]
        public virtual double Metric20 { get; set; }

        /// <summary>
        /// This is the only metric with no attribute. It splits the ValueSet32 members into three
        /// before and nine after, and lines up with Metric19 in SecondaryProfile.
        /// </summary>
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

        [ValueSet32]
        public virtual double Metric28 { get; set; }

        [ValueSet32]
        public virtual double Metric29 { get; set; }

        /// <summary>
        /// This is the last of thirty metrics; like every double here it holds 0 until assigned.
        /// </summary>
        [ValueSet32]
        public virtual double Metric30 { get; set; }
    }
}
