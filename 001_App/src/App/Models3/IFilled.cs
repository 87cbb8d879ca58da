/*
 * An editable entity with a settable Outline edge reference.
 */
using Pricing;
using App.Contracts3;
using Records4;

namespace App.Models3
{
  public interface IFilled : IEntity, IRecord, IEditable
  {
    IEdgeReference Outline { get; set; }
  }
}
