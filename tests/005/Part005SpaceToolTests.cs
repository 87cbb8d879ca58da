using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using FireProtection.Placement;
using Xunit;

namespace Tests.Part005
{
    public class Part005SpaceToolTests
    {
        /// <summary>
        /// Reference level (ElementQueries.Elevations.cs, as the dispatcher calls it): without a level
        /// nothing is written and no result comes back. (Each element's checks reach a class with a
        /// WPF field, which does not load under Mono; they are followed through the code.)
        /// </summary>
        [Fact]
        public void ReferenceLevelWithoutLevelWritesNothing()
        {
            var doc = new Document("levels");
            var duct = doc.AddElement(new Duct(doc));
            duct.AddParameter("Height", StorageType.Double, 3.0);

            Assert.Null(new List<Element> { duct }.SetReferenceLevel(null, "Height"));
            Assert.Equal(3.0, duct.LookupParameter("Height").AsDouble());
        }

        /// <summary>
        /// The upward ray of a space (ElementQueries.Elevations.cs) takes the nearest floor above, and of the
        /// ceilings only those below that floor, whatever order the hits come in.
        /// </summary>
        [Fact]
        public void CeilingHitsStopAtTheNearestFloorAbove()
        {
            var link = new Document("link");
            Element Slab(Element element, BuiltInCategory category, double z)
            {
                element.Category = link.Settings.Categories.get_Item(category);
                element.BoundingBox = new BoundingBoxXYZ { Min = new XYZ(-1, -1, z), Max = new XYZ(1, 1, z + 0.5) };
                return link.AddElement(element);
            }
            Slab(new Floor(link), BuiltInCategory.OST_Floors, 20);
            var floorAbove = Slab(new Floor(link), BuiltInCategory.OST_Floors, 10);
            Slab(new Ceiling(link), BuiltInCategory.OST_Ceilings, 18);
            var roomCeiling = Slab(new Ceiling(link), BuiltInCategory.OST_Ceilings, 8);
            var host = new Document("host");
            var instance = host.AddElement(new RevitLinkInstance(host, link, null));
            var intersector = new ReferenceIntersector(host.AddElement(new View3D(host))) { FindReferencesInRevitLinks = true };
            // Made without its constructor, whose style list names a WPF type that Mono cannot load.
            var record = (RoomData.RoomRecord)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(RoomData.RoomRecord));
            record.BottomLimit = Modes.Density.Value1;
            record.Location = XYZ.Zero;

            object hits = typeof(ElementQueries).GetMethod("CollectLinkedCeilingHits", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static)
                .Invoke(null, new object[] { record, intersector, new List<RevitLinkInstance> { instance } });
            object Get(object source, string name) => source.GetType().GetProperty(name).GetValue(source);

            Assert.Same(floorAbove, Get(Get(hits, "DDd"), "Subject"));
            var ceilings = (System.Collections.IList)Get(hits, "DDD");
            Assert.Same(roomCeiling, Get(Assert.Single(ceilings.Cast<object>()), "Subject"));
        }
    }
}
