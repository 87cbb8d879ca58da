/*
 * An entity with one settable double Magnitude.
 */
using App.Contracts3;

namespace App.Model.Basic
{
  public interface IScalable : IEntity, IRecord
  {
    double Magnitude { get; set; }
  }
}
