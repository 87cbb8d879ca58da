/*
 * An editable conversion-input binding that holds a settable list of Element3 members.
 */
using System.Collections.Generic;
using Geometry;
using Conversion;
using App.Contracts3;
using Records4;

namespace Model
{
  public interface IMemberBinding : IEntity, IRecord, ConversionInput, IEditable
  {
    List<Element3> Members { get; set; }
  }
}
