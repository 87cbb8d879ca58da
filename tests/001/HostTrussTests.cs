using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Structure;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A truss's outline (ElementExtensions.BoundingBoxes GetTrussOutline) on a stand-in truss.</summary>
    public class Part001HostTrussTests
    {
        [Fact]
        public void A_trusss_closed_chords_give_the_plane_of_its_outline_and_an_open_truss_none()
        {
            var document = new Document();
            var truss = document.AddElement(new Truss(document));
            XYZ a = XYZ.Zero, b = new XYZ(10, 0, 0), c = new XYZ(5, 0, 3);
            truss.Curves.Append(Line.CreateBound(a, b));
            truss.Curves.Append(Line.CreateBound(b, c));

            Assert.Null(truss.GetTrussOutline());

            truss.Curves.Append(Line.CreateBound(c, a));
            var pose = truss.GetTrussOutline();

            // The truss stands in the XZ plane: the outline's normal is the Y axis.
            Assert.NotNull(pose);
            Assert.Equal(1, System.Math.Abs(pose.Normal.Y), 6);
            Assert.Equal(0, pose.Location.Y, 6);
        }
    }
}
