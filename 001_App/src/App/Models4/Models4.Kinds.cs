// Order and shipment kinds that Analysis' filters (GeometryExtensions.Filters.cs: FilterGroupByName,
// FilterByScore, FilterByName2) test for; nothing creates them. A named one is filed under the
// entity's own Name, a levelled order carries the one elevation the filter compares.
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
