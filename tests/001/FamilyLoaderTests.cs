using System;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Loading;
using RevitExtensions;
using RuleTree;
using Xunit;

namespace Tests.Part001
{
    /// <summary>A rule on something other than an element (a parameter condition, say).</summary>
    internal class Condition : RuleNode { }

    /// <summary>Part 007's family loader as 001 builds it (RevitExtensions.FamilyLoaderExtensions).</summary>
    public class Part001FamilyLoaderTests : IDisposable
    {
        private readonly string folder = Path.Combine(Path.GetTempPath(), "family-library-" + Guid.NewGuid().ToString("N"));

        public Part001FamilyLoaderTests()
        {
            // A stand-in library: one subfolder per category, a family file lists its types.
            Directory.CreateDirectory(Path.Combine(folder, "Windows"));
            File.WriteAllLines(Path.Combine(folder, "Windows", "Casement.rfa"), new[] { "600 x 900", "900 x 1200" });
        }

        public void Dispose() => Directory.Delete(folder, true);

        [Fact]
        public void A_family_and_one_of_its_types_load_from_the_library_folder()
        {
            var document = new Document();
            var library = new FamilyLibrary { Folder = folder };
            using (var transaction = new Transaction(document, "load"))
            {
                transaction.Start();
                Assert.Null(library.LoadFamilyByName(document, "Casement", "Doors"));

                Family family = library.LoadFamilyByName(document, "Casement", "Windows");
                Assert.Equal("Casement", family.Name);
                Assert.Equal(new[] { "600 x 900", "900 x 1200" }, family.GetFamilySymbolIds().Select(id => document.GetElement(id).Name).OrderBy(name => name));

                // Loaded again (the library overwrites): the same family's type comes back, activated.
                FamilySymbol symbol = library.LoadFamilySymbolByName(document, "Casement", null, "900 x 1200");
                Assert.Same(family, symbol.Family);
                Assert.True(symbol.IsActive);
                Assert.Single(document.Elements.OfType<Family>());
                transaction.Commit();
            }
        }

        [Fact]
        public void A_library_that_does_not_overwrite_declines_reloading_a_family_already_loaded()
        {
            var document = new Document();
            // The library's reload flag is the device state's IsOnline, read by RevitExtensions.FamilyLoadOptions.
            var library = new FamilyLibrary { Folder = folder, IsOnline = false };
            using (var transaction = new Transaction(document, "load"))
            {
                transaction.Start();
                Assert.NotNull(library.LoadFamilyByName(document, "Casement", "Windows"));
                Assert.Null(library.LoadFamilyByName(document, "Casement", "Windows"));
                transaction.Commit();
            }
        }

        [Fact]
        public void Rule_branches_map_to_the_elements_they_name_and_a_branch_naming_two_is_refused()
        {
            var document = new Document();
            var first = document.AddElement(new Wall(document) { Name = "W1" });
            var second = document.AddElement(new Wall(document) { Name = "W2" });
            var condition = new Condition();

            // (W1 and condition) or W2: each branch is stored under its element, without the element rule.
            var rule = new OrRule();
            rule.Children.Add(new AndRule { Children = { new ElementRule { Name = "W1" }, condition } });
            rule.Children.Add(new AndRule { Children = { new ElementRule { Name = "W2" }, new NotRule { Operand = new Condition() } } });
            var map = rule.BuildDependencyMap(document);
            Assert.Equal(2, map.Count);
            Assert.Same(condition, map[first.Id]);
            Assert.IsType<NotRule>(map[second.Id]);

            // One branch naming two elements cannot map to one element.
            var both = new AndRule { Children = { new ElementRule { Name = "W1" }, new ElementRule { Name = "W2" } } };
            Assert.Null(both.BuildDependencyMap(document));
        }
    }
}
