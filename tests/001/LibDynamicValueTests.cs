using System.Collections.Generic;
using System.Linq;
using App.Models3;
using App.Styling;
using Geometry;
using Geometry4;
using Pricing;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibDynamicValueTests
    {
        [Fact]
        public void AFilledCollectionIsItsMeshAreaTimesTheValueOfItsOutlineRecord()
        {
            // Three entries and one triangle over them: area 0.5; the outline is a profile record
            // valued Scale x Ratio = 6.
            var collection = new RecordCollection
            {
                Entries = new List<Route>
                {
                    new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                    new Route { Source = new Vector3D { X = 1, Y = 0, Z = 0 } },
                    new Route { Source = new Vector3D { X = 0, Y = 1, Z = 0 } },
                },
                Lines = new List<SampleBatch> { new SampleBatch { Samples = new List<int> { 0, 1, 2 } } },
                Summary = new ProfileRecord { Scale = 2, Ratio = 3 },
            };
            Assert.Equal(0.5, collection.ToDouble(), 6);
            Assert.Equal(3.0, ((IFilled)collection).Integrate(), 6);
        }

        [Fact]
        public void ARotatedMemberRecordMovesItsEndsAndKeepsItsRollAboutItsLine()
        {
            var member = new DataRecord
            {
                PrimaryKey = new Route { Source = new Vector3D { X = 0, Y = 0, Z = 0 } },
                SecondaryKey = new Route { Source = new Vector3D { X = 2, Y = 0, Z = 0 } },
                Weight = 0.3,
            };
            var quarterTurn = App.Geometry.GeometryFactory.RotationAboutAxis(new Vector3D(), Vector3.UnitZ, System.Math.PI / 2);
            var turned = member.Transform(quarterTurn);
            Assert.Equal(0, turned.SecondaryKey.Source.X, 6);
            Assert.Equal(2, turned.SecondaryKey.Source.Y, 6);
            Assert.Equal(0.3, turned.Weight, 6);
            Assert.Equal(2, member.SecondaryKey.Source.X, 6);
        }

        [Fact]
        public void AStyleRecordReachesItsOwnReportAndShowsItsNumbersOnlyWhenAnyIsSet()
        {
            Presentation.IDescribed plain = new Panel2();
            Presentation.IDescribed set = new Panel2 { Opacity = 0.5 };
            string plainText = plain.ToDynamicString();
            string setText = set.ToDynamicString();
            // The string table returns each entry's own name here (placeholders).
            Assert.NotEqual("Text010", plainText);
            Assert.Equal(plainText + "PanelFormat", setText);
        }

        [Fact]
        public void ACatalogIsASlabOfItsOutlineAsThickAsItsLayer()
        {
            // A 4 x 3 outline in four links, no openings, a layer 2 thick: two caps 2 apart and a
            // side per link.
            var corners = new[] { new Vector3D { X = 0, Y = 0 }, new Vector3D { X = 4, Y = 0 }, new Vector3D { X = 4, Y = 3 }, new Vector3D { X = 0, Y = 3 } };
            var catalog = new Catalog2
            {
                Entries = System.Linq.Enumerable.Range(0, 4).Select(i => new RecordLink { Anchor = new LineSegment { First = corners[i], Second = corners[(i + 1) % 4] } }).ToList(),
                Children = new List<Group2>(),
                Info = new MarkerStyle { Size = 2 },
            };
            var slab = (ShapeGroup)catalog.ToComponent();
            Assert.Equal(6, slab.Members.Count);
            Assert.Equal(4, slab.Members.OfType<ConstraintSample>().Count());
            var caps = slab.Members.OfType<ConstraintGroup>().Select(cap => App.Geometry.GeometryExtensions3.DynamicBounds(cap.Parent)).ToList();
            Assert.Equal(new[] { 1.0, -1.0 }, caps.Select(box => box.Max.Z).ToArray());
            Assert.Equal(4, caps[0].Max.X - caps[0].Min.X, 9);
        }
    }
}
