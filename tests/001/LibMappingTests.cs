using System.Collections.Generic;
using System.Linq;
using App.Records;
using Mapping;
using Options;
using Xunit;

namespace Tests.Part001
{
    public class Part001LibMappingTests
    {
        static TagSet Tags(string code, params string[] tags) => new TagSet { Category = code, Tags4 = new HashSet<string>(tags) };

        [Fact]
        public void MergingTypeEntriesUnitesTheTagsOfRecordsWithTheSameCodeAndKeepsTheInputUnchanged()
        {
            var existing = Tags("A", "x");
            var catalog = new TemplateSettings { Rules = new List<TypeEntries> { new TypeEntries { TargetType = typeof(Autodesk.Revit.DB.Element), Entries = new List<IRecord> { existing } } } };
            var incoming = new TypeEntries { TargetType = typeof(Autodesk.Revit.DB.Element), Entries = new List<IRecord> { Tags("A", "y"), Tags("B", "z") } };

            var merged = catalog.MergeNodes(new[] { incoming });

            var rule = Assert.Single(merged.Rules);
            Assert.Equal(new[] { "A", "B" }, rule.Entries.Select(e => e.Code));
            Assert.Equal(new[] { "x", "y" }, rule.Entries[0].Tags3.OrderBy(t => t));
            Assert.Equal(new[] { "x" }, existing.Tags4);
            Assert.Single(catalog.Rules[0].Entries);
        }
    }
}
