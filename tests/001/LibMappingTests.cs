using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Records;
using Geo.AngleUnits;
using Model.Groups;
using Mapping;
using Reflection.Documentation;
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

        [Fact]
        public void ItemsAreFormattedWithThePrecisionRuleOfTheirPath()
        {
            var options = new ProcessingOptions { Weight = double.MinValue };
            options.Handlers.Add(new App.Contracts3.PrecisionOptions { Label = "len", Epsilon = 0.5 });
            var item = new KeyValueItem("Length", 3.26, null, null, false);

            Assert.Equal(3.5.ToString(), item.FormatItem("len", options));
            // No rule for the path: the number stays as it is.
            Assert.Equal(3.26.ToString(), item.FormatItem("width", options));
            // A name on the include list is left out.
            options.IncludePaths.Add("Length");
            Assert.Null(item.FormatItem("len", options));
        }

        static int One() => 1;
        static int Two() => 2;
        static int Sum() => One() + Two() + One();
        abstract class Shape { public abstract double Area(); }

        [Fact]
        public void CalledMethodsAreReadOffTheIlOnceEach()
        {
            const BindingFlags any = BindingFlags.NonPublic | BindingFlags.Static;
            var called = typeof(Part001LibMappingTests).GetMethod(nameof(Sum), any).GetCalledMethods();

            Assert.Equal(new[] { nameof(One), nameof(Two) }, called.Select(m => m.Name));
            // A method with no body calls nothing.
            Assert.Empty(typeof(Shape).GetMethod(nameof(Shape.Area)).GetCalledMethods());
        }

        public class Label { public string Name { get; set; } = "door"; public string Mark { get; set; } = "D1"; public int Count { get; set; } = 3; }

        [Fact]
        public void FlatteningByAValueTypeGivesTheValuesOfThatType()
        {
            var flat = ReflectionHelpers.FlattenToDictionary(new Label(), typeof(string));

            Assert.Equal(new object[] { "D1", "door" }, flat.Values.OrderBy(v => v));
        }

        [Fact]
        public void UnrelatedTypesAtDifferentDepthsShareObjectAsTheirBase()
        {
            Assert.Equal(typeof(object), new List<System.Type> { typeof(System.ArgumentException), typeof(string) }.FindCommonBaseType());
            Assert.Equal(typeof(System.SystemException), new List<System.Type> { typeof(System.ArgumentException), typeof(System.InvalidOperationException) }.FindCommonBaseType());
        }

        class Chain<T, U> where T : Chain<T, U> { }
        static void Index<T>(T map) where T : IDictionary<T, int> { }

        [Fact]
        public void OpenTypesBoundBackToThemselvesAreMadeConcrete()
        {
            var key = typeof(Part001LibMappingTests).GetMethod(nameof(Index), BindingFlags.NonPublic | BindingFlags.Static).GetGenericArguments()[0];

            // An interface of two arguments bound back by a parameter is closed over object throughout.
            Assert.Equal(typeof(IDictionary<object, object>), key.ToConcreteType());
            // A class whose own argument must derive from it cannot be closed, so object stands for it.
            Assert.Equal(typeof(object), typeof(Chain<,>).ToConcreteType());
        }
    }
}
