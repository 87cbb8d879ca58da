using System.Linq;
using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>Ids of a record type through a rule node (ElementExtensions.ElementIds ResolveElementIds → GetElementIdsOfType) on a stand-in document.</summary>
    public class Part001HostElementIdQueryTests
    {
        [Fact]
        public void A_node_of_the_annotation_style_type_finds_the_views_own_regions_and_located_annotations_but_no_sketch_lines()
        {
            var document = new Document();
            var view = document.AddElement(new ViewPlan(document));
            var region = document.AddElement(new FilledRegion(document) { OwnerViewId = view.Id });
            var line = document.AddElement(new DetailLine(document) { OwnerViewId = view.Id, Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(5, 0, 0))) });
            document.AddElement(new DetailLine(document) { OwnerViewId = view.Id, Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(0, 5, 0))), Category = Category.GetCategory(document, BuiltInCategory.OST_SketchLines) });
            document.AddElement(new Element(document) { OwnerViewId = view.Id });
            document.AddElement(new Wall(document) { Location = new LocationCurve(Line.CreateBound(XYZ.Zero, new XYZ(0, 0, 5))) });
            var node = new Models5.TypedValueNode { ValueType = typeof(Model.Ports.StyleInfo) };

            var ids = node.ResolveElementIds(document);

            Assert.Equal(new[] { region.Id, line.Id }.OrderBy(id => id.Value), ids.OrderBy(id => id.Value));
            // An empty scope finds nothing; a type that is no record is refused with none.
            Assert.Empty(node.ResolveElementIds(document, scope: new ElementId[0]));
            Assert.Empty(new Models5.TypedValueNode { ValueType = typeof(string) }.ResolveElementIds(document));
        }
    }
}
