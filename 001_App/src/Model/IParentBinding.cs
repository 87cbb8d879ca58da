/*
 * A persistable, describable conversion-input binding that points to one parent element;
 * IBindingSet lists these as its children.
 */
using Geometry;
using Conversion;
using App.Contracts3;
using Records4;

namespace Model
{
  public interface IParentBinding : IEntity, IRecord, ConversionInput, IPersistable, IDescribable
  {
    Element2 Parent { get; set; }
  }
}
