using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts2;
using App.Measurements;
using App.Ordering;
using Mapping;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibRecordTests
    {
        // Constructor order is primary, quaternary, tertiary, secondary; comparison order is
        // primary, secondary, tertiary, quaternary.
        static MeasurementRecord R(string primary, string quaternary, string tertiary, string secondary) =>
            new MeasurementRecord(primary, quaternary, tertiary, secondary, new List<double> { 1 });

        [Fact]
        public void OrderedRecordsSortByPrimarySecondaryTertiaryQuaternaryAndGroupsSortApartByTypeName()
        {
            var byQuaternary = R("a", "2", "x", "s");
            var bySecondary = R("a", "1", "x", "t");
            var byTertiary = R("a", "1", "y", "s");
            var first = R("a", "1", "x", "s");
            var group = new OrderedGroup("g", "h", new[] { first });
            var items = new List<IOrderable> { byTertiary, group, bySecondary, byQuaternary, first };

            items.Sort((a, b) => ((IComparable<IOrderable>)a).CompareTo(b));

            Assert.Equal(new IOrderable[] { first, byQuaternary, byTertiary, bySecondary, group }, items);
        }

        class Linked : App.Contracts3.EntityBase, Models.ConvertedValue { }

        [Fact]
        public void ResolvingTheLinkedObjectOfAGroupOrShipmentDispatchesToItsOwnOverload()
        {
            var owner = new Linked();
            var receiver = new Linked();
            var group = new App.Network.Group2 { Extent = owner };
            var shipment = new App.Models4.Shipment { Sender = new Linked(), Receiver = receiver };

            Assert.Same(owner, group.ResolveDataObject());
            Assert.Same(receiver, shipment.ResolveDataObject());
        }
    }
}
