using System.Collections.Generic;
using System.IO;
using Autodesk.Revit.DB;
using App.Contracts3;
using RevitExtensions;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A family instance into frame members (ElementConverters.GetFamilyInstanceParts, .Parts) on a stand-in document.</summary>
    public class Part001FamilyInstancePartsTests
    {
        [Fact]
        public void A_column_whose_type_is_a_library_section_becomes_a_member_along_its_analytical_stick_with_a_copy_of_that_section()
        {
            // The section library is a file-index source; its folder and name are hidden strings,
            // here their placeholders (each accessor's name), where the index looks for them.
            string folder = Path.Combine(Diagnostics.Cloner.GetBaseDirectory(), "Text010", "Text010");
            string file = Path.Combine(folder, "SectionLibraryKey.shimmers");
            var library = new App.Quoting.ParameterBuffer { Name = "HEA 200", Weight01 = 0.00538 };
            Directory.CreateDirectory(folder);
            File.WriteAllText(file, App.Serialization.BsonExtensions.ToJsonString(library));
            App.Catalog.FileIndex.ReloadIndex();
            try
            {
                var document = new Document();
                var family = document.AddElement(new Family(document) { Name = "Steel column" });
                var symbol = document.AddElement(new FamilySymbol(document) { Name = "HEA 200", Family = family });
                var column = document.AddElement(new FamilyInstance(document) { Name = "C1", Symbol = symbol, StructuralType = Autodesk.Revit.DB.Structure.StructuralType.Column,
                    Category = Category.GetCategory(document, BuiltInCategory.OST_StructuralColumns) });
                column.AnalyticalModel = new Autodesk.Revit.DB.Structure.AnalyticalModelStick(document);
                column.AnalyticalModel.Curves.Add(Line.CreateBound(new XYZ(1, 2, 0), new XYZ(1, 2, 10)));
                var cache = new Dictionary<string, List<IEntity>>();

                var member = Assert.Single(column.GetFamilyInstanceParts(null, cache));

                var section = Assert.IsType<App.Quoting.ParameterBuffer>(member.Schedule);
                Assert.NotSame(library, section);
                Assert.Equal(("HEA 200", 0.00538), (section.Name, section.Weight01));
                Assert.Equal("C1", member.Description);
                Assert.Equal(10 * 0.3048, member.SecondaryKey.Source.Z - member.PrimaryKey.Source.Z, 9);
                Assert.Equal(0.3048, member.PrimaryKey.Source.X, 9);
                Assert.Same(member, Assert.Single(column.GetFamilyInstanceParts(null, cache)));
            }
            finally
            {
                File.Delete(file);
                App.Catalog.FileIndex.ReloadIndex();
            }
        }
    }
}
