// Order and shipment kinds that Analysis' filters (GeometryExtensions.2.cs: FilterGroupByName,
// FilterByScore, FilterByName2) test for; held by no file of parts 001-007 and created by none, so
// written from those callers (r22val, guess): a named one is filed under the entity's own Name, a
// levelled order carries the one elevation the filter compares.
namespace App.Models4
{
    public class NamedOrder : Order
    {
    }

    public class LevelledOrder : Order
    {
        public virtual double Elevation { get; set; }
    }

    public class NamedShipment : Shipment
    {
    }
}
