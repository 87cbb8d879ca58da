// Shipment.Shape: ElementConverters.ConvertOpening sets it to the opening's
// shape (ElementExtensions.GetOpeningShape). Nothing reads it under another name.
using Geometry;

namespace App.Models4
{
    public partial class Shipment
    {
        /// <summary>The outline of the opening the record is made from, as one closed curve.</summary>
        public virtual Curve2 Shape { get; set; } = null;
    }
}
