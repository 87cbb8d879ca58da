/*
 * Coordinates holds latitude and longitude as plain doubles; the setters check no range, and both
 * start at zero.
 */
using App.Core;
using App.Entities;

namespace App.Reporting
{
  public class Coordinates : EntityBase, IVector, Entity, IResettable, IValued
  {
    private double _Latitude;
    private double _Longitude;

    public virtual double Latitude { get => _Latitude; set => _Latitude = value; }

    public virtual double Longitude { get => _Longitude; set => _Longitude = value; }

    public Coordinates()
    {
    }
  }
}
