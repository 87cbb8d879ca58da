/*
 * Holds a caption and seven doubles as plain settable state, each double carrying one attribute
 * from Geometry.Metadata. It implements IQuoteSource, not the chart-series and order-book
 * interfaces of the other chart tables.
 */
namespace App.Charting
{
    public class ShortRecord :
    ModelBases.DataEntityBase,
    IQuoteSource,
    IMarker,
    ModelBases.EntityBase,
    ModelBases.IIdentified,
    App.Portfolio.IDisplayable,
    ModelBases.IDescribed,
    x1fdc9f931fe6afce.IChangeNotifier,
    App.Portfolio.INotifyChanged
    {
        /// <inheritdoc/>
        public override string             Caption    { get; set; }

		[Geometry.Metadata.OmicronDescriptor]
        public virtual double       Scale              { get; set; }

		[Geometry.Metadata.ValueSet25]
        public virtual double       Weight               { get; set; }

		/// <summary>
		/// Radius and Weight share ValueSet25; neither is range-checked, so a negative radius is
		/// stored.
		/// </summary>
		[Geometry.Metadata.ValueSet25]
        public virtual double       Radius         { get; set; }

		[Geometry.Metadata.DepthAttribute]
        public virtual double       Ratio                  { get; set; }

		[Geometry.Metadata.ValueSet34]
        public virtual double       Angle                  { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Depth                  { get; set; }

		[Geometry.Metadata.ValueSet32]
        public virtual double       Limit                  { get; set; }

		/// <summary>
		/// The constructor does nothing more, so Caption is null and every double reads 0 until
		/// set.
		/// </summary>
		public ShortRecord()
        {
        }

	}
}
