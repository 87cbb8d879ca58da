/*
 * The top-level binding: a kind, a root element, a converted placement and a list of parent
 * bindings. It is also conversion input and is persistable, describable and editable.
 */
using System.Collections.Generic;
using Geometry;
using Models;
using Conversion;
using App.Contracts3;
using Records4;

namespace Model
{
  public interface IBindingSet : IEntity, IRecord, ConversionInput, IPersistable, IDescribable, IEditable
  {
    BindingKind Kind { get; set; }
    List<IParentBinding> Children { get; set; }
    ConvertedValue Placement { get; set; }
    Element2 Root { get; set; }
  }
}
