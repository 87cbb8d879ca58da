using System.Collections.Generic;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using FireProtection.Placement;
using Xunit;

namespace Tests.Part005
{
    public class Part005SpaceToolTests
    {
        /// <summary>
        /// Reference level (ElementQueries.4.cs, as the dispatcher calls it): without a level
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
    }
}
