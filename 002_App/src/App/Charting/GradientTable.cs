/*
 * Holds a set of chart parameters as plain settable state with no logic of its own: a heading, ten
 * doubles and six Vector3 values, each property carrying one attribute from Geometry.Metadata. No
 * member reads, validates or links any other, so values can be set in any order and nothing is
 * recomputed when one changes. Every property is virtual, so a subclass can override any of them.
 */
using Geometry.Shapes;

namespace App.Charting
{
    public class GradientTable :
    ModelBases.DataEntityBase,
    IChartSeries,
    IOrderBookSide,
    IMarker,
    ModelBases.EntityBase,
    ModelBases.IIdentified,
    App.Portfolio.IDisplayable,
    ModelBases.IDescribed,
    x1fdc9f931fe6afce.IChangeNotifier,
    App.Portfolio.INotifyChanged
    {
        /// <inheritdoc/>
        public override string             Heading    { get; set; }

		/// <summary>
		/// Multiplier and Divisor share one attribute; no setter checks its input, so Divisor
		/// stores 0, negatives or NaN exactly as given.
		/// </summary>
		[Geometry.Metadata.OmicronDescriptor]
        public virtual double       Multiplier            { get; set; }

		[Geometry.Metadata.OmicronDescriptor]
        public virtual double       Divisor                 { get; set; }

		[Geometry.Metadata.ValueSet25]
        public virtual double       Exponent                      { get; set; }

		/// <summary>
		/// Origin and Destination share DepthAttribute, while the other four vectors use different
		/// ValueSet attributes.
		/// </summary>
		[Geometry.Metadata.DepthAttribute]
        public virtual Geometry.Shapes.Vector3 Origin  { get; set; }

		[Geometry.Metadata.DepthAttribute]
        public virtual Geometry.Shapes.Vector3 Destination              { get; set; }

		[Geometry.Metadata.ValueSet25]
        public virtual Geometry.Shapes.Vector3 Anchor              { get; set; }

		[Geometry.Metadata.ValueSet34]
        public virtual Geometry.Shapes.Vector3 Pivot    { get; set; }

		[Geometry.Metadata.ValueSet28]
        public virtual Geometry.Shapes.Vector3 Corner          { get; set; }

		[Geometry.Metadata.ValueSet28]
        public virtual Geometry.Shapes.Vector3 Edge { get; set; }

		/// <summary>
		/// The seven doubles from Shift to Focus all share ValueSet32 and, like every double here,
		/// read 0 until assigned.
		/// </summary>
		[Geometry.Metadata.ValueSet32]
        public virtual double       Shift                { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Skew                 { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Tilt                { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Roll                  { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Yaw               { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Zoom             { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Focus                  { get; set; }

		/// <summary>
		/// The constructor does nothing more, so Heading starts null and each Vector3 holds its
		/// type's default until set.
		/// </summary>
		public GradientTable()
        {
        }
    }
}
