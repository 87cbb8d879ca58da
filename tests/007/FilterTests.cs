using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using RevitElementFilters;
using Xunit;

/// <summary>Filter specifications turned into host element filters, and row sources exported as tables.</summary>
public class Part007FilterTests
{
    public class DuctRow : RowItem
    {
        public string Name { get; set; }
        public double Length { get; set; }
    }

    [Fact]
    public void CategorySpecsFilterByTheDocumentsCategoriesAndUnknownOnesMatchNothing()
    {
        var doc = new Document();
        var duct = doc.AddElement(new Element(doc) { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_DuctCurves) });
        doc.AddElement(new Element(doc) { Category = doc.Settings.Categories.get_Item(BuiltInCategory.OST_PipeCurves) });

        ElementFilter ducts = new CategoryIdsFilterSpec { CategoryIds = new List<int> { (int)BuiltInCategory.OST_DuctCurves } }.ToElementFilter(doc);
        ElementFilter unknown = new CategoryIdsFilterSpec { CategoryIds = new List<int> { 12345 } }.ToElementFilter(doc);

        Assert.Equal(new[] { duct.Id }, new FilteredElementCollector(doc).WherePasses(ducts).ToElementIds());
        Assert.Empty(new FilteredElementCollector(doc).WherePasses(unknown).ToElementIds());
    }

    [Fact]
    public void ATypeSpecFiltersTypesOrInstancesAsAsked()
    {
        var doc = new Document();
        var type = doc.AddElement(new ElementType(doc));
        var instance = doc.AddElement(new Element(doc));

        ElementFilter types = new ElementTypeFilterSpec { IncludeTypes = true, IncludeInstances = false }.ToElementFilter(doc);
        ElementFilter instances = new ElementTypeFilterSpec().ToElementFilter(doc);

        Assert.Equal(new[] { type.Id }, new FilteredElementCollector(doc).WherePasses(types).ToElementIds());
        Assert.Equal(new[] { instance.Id }, new FilteredElementCollector(doc).WherePasses(instances).ToElementIds());
    }

    [Fact]
    public void ARowSourceBecomesATableWithTypedColumnsAndPlaceholdersForNulls()
    {
        var source = new RowSource<RowItem> { Name = "Ducts", Items = new List<DuctRow> { new DuctRow { Name = null, Length = 2.5 } } };

        TableExportResult result = source.ToDataTable();

        Assert.Equal("Ducts", result.Name);
        Assert.Equal(typeof(double), result.Table.Columns["Length"].DataType);
        Assert.Equal(2.5, result.Table.Rows[0]["Length"]);
        Assert.Equal("TextEntry10", result.Table.Rows[0]["Name"]);
    }
}
