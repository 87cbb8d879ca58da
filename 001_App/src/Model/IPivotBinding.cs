/*
 * A conversion-input binding with a Curve2 pivot and an AbstractTypeRule extent; it is also a
 * Contact and is describable and editable.
 */
using Loading;
using Geometry;
using Conversion;
using App.Contracts3;
using Records4;

namespace Model
{
  public interface IPivotBinding : IEntity, IRecord, ConversionInput, Contact, IDescribable, IEditable
  {
    Curve2 Pivot { get; set; }

    AbstractTypeRule Extent { get; set; }
  }
}
