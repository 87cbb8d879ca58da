/*
 * Holds the settings of a rate table as plain settable state with no logic of its own: a title,
 * thirteen doubles and four Vector3 colour values, each property carrying one attribute from
 * Geometry.Metadata. Nothing ties the values together, so any combination a caller stores is kept
 * and read back unchanged. Every property is virtual, so a subclass can override any of them.
 */
using Geometry.Shapes;

namespace App.Charting
{
    public class RateTable :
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
        public override string             Title    { get; set; }

		/// <summary>
		/// Minimum and Maximum are independent setters; nothing keeps Minimum at or below Maximum,
		/// so storing 10 and then 5 reads back as 10 and 5.
		/// </summary>
		[Geometry.Metadata.OmicronDescriptor]
        public virtual double       Minimum              { get; set; }

		[Geometry.Metadata.OmicronDescriptor]
        public virtual double       Maximum                    { get; set; }

		/// <summary>
		/// Interval is not checked against zero or against the Minimum to Maximum span.
		/// </summary>
		[Geometry.Metadata.ValueSet25]
        public virtual double       Interval                      { get; set; }

		/// <summary>
		/// The four colour vectors use four different attributes, but StartColor shares
		/// DepthAttribute with Opacity, Tolerance and Threshold.
		/// </summary>
		[Geometry.Metadata.DepthAttribute]
        public virtual Geometry.Shapes.Vector3 StartColor                      { get; set; }

		[Geometry.Metadata.ValueSet28]
        public virtual Geometry.Shapes.Vector3 EndColor                      { get; set; }

		[Geometry.Metadata.ValueSet25]
        public virtual Geometry.Shapes.Vector3 MidColor                      { get; set; }

		[Geometry.Metadata.ValueSet34]
        public virtual Geometry.Shapes.Vector3 BorderColor                       { get; set; }

		/// <summary>
		/// Opacity is not clamped, so a value such as 1.5 or -1 is stored as is.
		/// </summary>
		[Geometry.Metadata.DepthAttribute]
        public virtual double       Opacity             { get; set; }

		[Geometry.Metadata.DepthAttribute]
        public virtual double       Tolerance                      { get; set; }

		[Geometry.Metadata.DepthAttribute]
        public virtual double       Threshold                     { get; set; }

		[Geometry.Metadata.ValueSet28]
        public virtual double       Offset              { get; set; }

		/// <summary>
		/// Padding through Height share ValueSet32; Width and Height accept zero or negative
		/// values.
		/// </summary>
		[Geometry.Metadata.ValueSet32]
        public virtual double       Padding                  { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Margin               { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Spacing             { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Gap                  { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Width                { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Height            { get; set; }

		/// <summary>
		/// The constructor adds nothing: Title starts null and every double 0.
		/// </summary>
		public RateTable()
        {
        }
    }
}
