using Autodesk.Revit.DB;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A title block type's outline from the lines of its family's preview view (ElementExtensions.GetSymbolOutline, .References) on stand-in documents.</summary>
    public class Part001HostTitleBlockOutlineTests
    {
        [Fact]
        public void The_family_documents_of_nested_instances_in_the_preview_are_closed_after_reading_their_lines()
        {
            var document = new Document();
            var familyDocument = new Document("Title block") { IsFamilyDocument = true };
            var family = document.AddElement(new Family(document) { Name = "Title block", FamilyDocument = familyDocument });
            var symbol = document.AddElement(new FamilySymbol(document) { Name = "A1", Family = family });
            var preview = familyDocument.AddElement(new ViewPlan(familyDocument));
            familyDocument.GetDocumentPreviewSettings().PreviewViewId = preview.Id;
            var corners = new[] { new XYZ(0, 0, 0), new XYZ(2, 0, 0), new XYZ(2, 1, 0), new XYZ(0, 1, 0) };
            for (int i = 0; i < 4; i++)
                familyDocument.AddElement(new DetailLine(familyDocument) { OwnerViewId = preview.Id, GeometryCurve = Line.CreateBound(corners[i], corners[(i + 1) % 4]),
                    Category = Category.GetCategory(familyDocument, BuiltInCategory.OST_Lines) });
            var nestedDocument = new Document("Logo") { IsFamilyDocument = true };
            var nested = familyDocument.AddElement(new Family(familyDocument) { Name = "Logo", FamilyDocument = nestedDocument });
            var nestedSymbol = familyDocument.AddElement(new FamilySymbol(familyDocument) { Name = "Logo", Family = nested });
            familyDocument.AddElement(new FamilyInstance(familyDocument) { Symbol = nestedSymbol, OwnerViewId = preview.Id });

            symbol.GetSymbolOutline();

            Assert.False(familyDocument.IsValidObject);
            Assert.False(nestedDocument.IsValidObject);
        }
    }
}
