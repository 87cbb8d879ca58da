using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using RevitTagging;
using Xunit;

/// <summary>
/// The auto-tagging tool's dimension commands (columns to grids, grids in views) on a stand-in plan view. The column dimension command on a stand-in plan view: each selected structural
/// column is dimensioned to the grids of its nearest grid intersection, with the dimension type the
/// tool's options name. It runs behind the licence check, on the host objects the check binds.
/// </summary>
[Collection("Licence server")]
public class Part006DimensionTests
{
    private readonly Host.HostSession session = new Host.HostSession();
    private readonly Document doc;
    private readonly ViewPlan view;

    public Part006DimensionTests()
    {
        Record.Exception(() => new Fentetor.App().OnStartup(session.ControlledApplication));
        doc = session.OpenStandInDocument();
        view = doc.AddElement(new ViewPlan(doc) { Scale = 100 });
        doc.ActiveView = view;
        // What RunLicensedCommand binds once the check lets a command through.
        Fentetor.App.cFe.Application = session.UIApplication.Application;
        Fentetor.App.cFe.Document = doc;
        Fentetor.App.cFe.UiDocument = new UIDocument(doc);
    }

    private FamilyInstance AddColumn(XYZ point, string materialClass)
    {
        var material = doc.AddElement(new Material(doc) { MaterialClass = materialClass });
        var column = doc.AddElement(new FamilyInstance(doc)
        {
            Category = Category.GetCategory(doc, BuiltInCategory.OST_StructuralColumns),
            Location = new LocationPoint(point),
            StructuralMaterialId = material.Id,
        });
        var centre = Point.Create(point);
        centre.Reference = new Reference(column);
        column.Geometry = new GeometryElement(new GeometryObject[] { centre });
        return column;
    }

    [Fact]
    public void A_selected_steel_column_is_dimensioned_left_to_the_crossing_grid_and_up_to_the_other()
    {
        var alongX = Grid.Create(doc, Line.CreateBound(new XYZ(-10, 0, 0), new XYZ(10, 0, 0)));
        var alongY = Grid.Create(doc, Line.CreateBound(new XYZ(0, -10, 0), new XYZ(0, 10, 0)));
        var column = AddColumn(new XYZ(2, 3, 0), "Steel");
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        var unselected = AddColumn(new XYZ(-4, 5, 0), "Steel");
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });
        var saved = Fentetor.App.DimensionSettings;
        Fentetor.App.DimensionSettings = new SettingsModels.DimensionOptions { Prefix = type.Name };
        try
        {
            TagExtensions2.DimensionSelectedGrids(doc);
        }
        finally
        {
            Fentetor.App.DimensionSettings = saved;
        }

        // Default options: the left side (to the grid running along Y) and the top side (to the
        // grid running along X), in that order.
        var dimensions = doc.Elements.OfType<Dimension>().ToList();
        Assert.Equal(2, dimensions.Count);
        Assert.All(dimensions, d => Assert.Same(type, d.DimensionType));
        Assert.All(dimensions, d => Assert.Equal(view.Id, d.OwnerViewId));
        var left = dimensions[0];
        var top = dimensions[1];
        Assert.Equal(new[] { alongY.Id, column.Id }, left.References.Cast<Reference>().Select(r => r.ElementId));
        Assert.Equal(new[] { alongX.Id, column.Id }, top.References.Cast<Reference>().Select(r => r.ElementId));
        // The left dimension runs along X, left of the column; the top one along Y, above it.
        var leftLine = (Line)((LocationCurve)left.Location).Curve;
        var topLine = (Line)((LocationCurve)top.Location).Curve;
        Assert.Equal(0, leftLine.Direction.Y, 6);
        Assert.True(leftLine.GetEndPoint(0).X < 2);
        Assert.Equal(0, topLine.Direction.X, 6);
        Assert.True(topLine.GetEndPoint(0).Y > 3);
    }

    [Fact]
    public void Without_the_named_dimension_type_or_a_plan_view_nothing_is_dimensioned()
    {
        Grid.Create(doc, Line.CreateBound(new XYZ(-10, 0, 0), new XYZ(10, 0, 0)));
        Grid.Create(doc, Line.CreateBound(new XYZ(0, -10, 0), new XYZ(0, 10, 0)));
        var column = AddColumn(new XYZ(2, 3, 0), "Steel");
        doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });

        // No type chosen in the options: the tool stops with a message.
        TagExtensions2.DimensionSelectedGrids(doc);
        Assert.Empty(doc.Elements.OfType<Dimension>());

        doc.ActiveView = doc.AddElement(new ViewDrafting(doc));
        var saved = Fentetor.App.DimensionSettings;
        Fentetor.App.DimensionSettings = new SettingsModels.DimensionOptions { Prefix = "Grid dimension" };
        try
        {
            TagExtensions2.DimensionSelectedGrids(doc);
        }
        finally
        {
            Fentetor.App.DimensionSettings = saved;
        }
        Assert.Empty(doc.Elements.OfType<Dimension>());
    }

    [Fact]
    public void Selected_parallel_grids_get_one_dimension_across_their_top_ends()
    {
        var first = Grid.Create(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 30, 0)));
        var second = Grid.Create(doc, Line.CreateBound(new XYZ(10, 0, 0), new XYZ(10, 30, 0)));
        var third = Grid.Create(doc, Line.CreateBound(new XYZ(20, 0, 0), new XYZ(20, 30, 0)));
        Grid.Create(doc, Line.CreateBound(new XYZ(30, 0, 0), new XYZ(30, 30, 0)));
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        // The grid options of this document, as the dimension window leaves them.
        Fentetor.App.Settings.GetOrCreate(doc, () => new SettingsModels.GridOptions()).GridLabel = type.Name;
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { first.Id, second.Id, third.Id });

        TagExtensions2.DimensionViews(doc);

        // Default options: labels (top) on, the rest off; the line runs across the grids at the end
        // of the first one, and the unselected grid is not measured.
        var dimension = Assert.Single(doc.Elements.OfType<Dimension>());
        Assert.Same(type, dimension.DimensionType);
        Assert.Equal(new[] { first.Id, second.Id, third.Id }, dimension.References.Cast<Reference>().Select(r => r.ElementId));
        var line = (Line)((LocationCurve)dimension.Location).Curve;
        Assert.Equal(0, line.Direction.Y, 6);
        Assert.Equal(30, line.GetEndPoint(0).Y, 6);
        Assert.Equal(0, line.GetEndPoint(0).X, 6);
    }

    [Fact]
    public void A_column_on_a_grid_line_is_not_dimensioned_to_that_grid()
    {
        var alongX = Grid.Create(doc, Line.CreateBound(new XYZ(-10, 0, 0), new XYZ(10, 0, 0)));
        Grid.Create(doc, Line.CreateBound(new XYZ(0, -10, 0), new XYZ(0, 10, 0)));
        var column = AddColumn(new XYZ(0, 3, 0), "Steel");
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });
        var saved = Fentetor.App.DimensionSettings;
        Fentetor.App.DimensionSettings = new SettingsModels.DimensionOptions { Prefix = type.Name };
        try
        {
            TagExtensions2.DimensionSelectedGrids(doc);
        }
        finally
        {
            Fentetor.App.DimensionSettings = saved;
        }

        // The left side would measure from the grid along Y to itself: only the top one is made.
        var dimension = Assert.Single(doc.Elements.OfType<Dimension>());
        Assert.Equal(new[] { alongX.Id, column.Id }, dimension.References.Cast<Reference>().Select(r => r.ElementId));
    }

    [Fact]
    public void A_column_whose_point_sits_in_its_family_geometry_is_dimensioned_to_that_point()
    {
        Grid.Create(doc, Line.CreateBound(new XYZ(-10, 0, 0), new XYZ(10, 0, 0)));
        Grid.Create(doc, Line.CreateBound(new XYZ(0, -10, 0), new XYZ(0, 10, 0)));
        var column = AddColumn(new XYZ(2, 3, 0), "Steel");
        // The host returns an ordinary family instance's geometry wrapped as instance geometry.
        column.Geometry = new GeometryElement(new GeometryObject[] { new GeometryInstance(column.Geometry, Transform.Identity) });
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });
        var saved = Fentetor.App.DimensionSettings;
        Fentetor.App.DimensionSettings = new SettingsModels.DimensionOptions { Prefix = type.Name };
        try
        {
            TagExtensions2.DimensionSelectedGrids(doc);
        }
        finally
        {
            Fentetor.App.DimensionSettings = saved;
        }

        var dimensions = doc.Elements.OfType<Dimension>().ToList();
        Assert.Equal(2, dimensions.Count);
        Assert.All(dimensions, d => Assert.Equal(column.Id, d.References.Cast<Reference>().Last().ElementId));
    }

    [Fact]
    public void Several_views_run_with_progress_and_an_id_that_is_no_view_is_skipped()
    {
        var first = Grid.Create(doc, Line.CreateBound(new XYZ(0, 0, 0), new XYZ(0, 30, 0)));
        var second = Grid.Create(doc, Line.CreateBound(new XYZ(10, 0, 0), new XYZ(10, 30, 0)));
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        Fentetor.App.Settings.GetOrCreate(doc, () => new SettingsModels.GridOptions()).GridLabel = type.Name;
        var other = doc.AddElement(new ViewPlan(doc) { Scale = 50 });
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { first.Id, second.Id });

        TagExtensions2.DimensionViews(doc, new System.Collections.Generic.List<ElementId> { view.Id, first.Id, other.Id });

        // One dimension in each plan view; the grid's id is counted as a step and left out.
        Assert.Equal(new[] { view.Id, other.Id }, doc.Elements.OfType<Dimension>().Select(d => d.OwnerViewId));
        Assert.Equal(3, Fentetor.App.GateChecks.Done);
    }

    [Fact]
    public void A_rectangular_concrete_column_is_dimensioned_from_the_grid_to_its_edges_on_each_side()
    {
        var alongX = Grid.Create(doc, Line.CreateBound(new XYZ(-10, 0, 0), new XYZ(10, 0, 0)));
        var alongY = Grid.Create(doc, Line.CreateBound(new XYZ(0, -10, 0), new XYZ(0, 10, 0)));
        var column = AddColumn(new XYZ(2, 3, 0), "Concrete");
        var footprint = CurveLoop.Create(new System.Collections.Generic.List<Curve>
        {
            Line.CreateBound(new XYZ(1.5, 2.5, 0), new XYZ(2.5, 2.5, 0)), Line.CreateBound(new XYZ(2.5, 2.5, 0), new XYZ(2.5, 3.5, 0)),
            Line.CreateBound(new XYZ(2.5, 3.5, 0), new XYZ(1.5, 3.5, 0)), Line.CreateBound(new XYZ(1.5, 3.5, 0), new XYZ(1.5, 2.5, 0)),
        });
        column.Geometry = new GeometryElement(new GeometryObject[] { GeometryCreationUtilities.CreateExtrusionGeometry(new[] { footprint }, XYZ.BasisZ, 10) });
        var type = doc.AddElement(new DimensionType(doc) { Name = "Grid dimension" });
        session.UIApplication.ActiveUIDocument.Selection.SetElementIds(new[] { column.Id });
        var saved = Fentetor.App.DimensionSettings;
        Fentetor.App.DimensionSettings = new SettingsModels.DimensionOptions { Prefix = type.Name };
        try
        {
            TagExtensions2.DimensionSelectedGrids(doc);
        }
        finally
        {
            Fentetor.App.DimensionSettings = saved;
        }

        // The location lies inside the footprint of the vertical edges: the left side measures the
        // grid along Y to the two left edges, the top side the grid along X to the two top edges.
        var dimensions = doc.Elements.OfType<Dimension>().ToList();
        Assert.Equal(2, dimensions.Count);
        Assert.Equal(new[] { alongY.Id, column.Id, column.Id }, dimensions[0].References.Cast<Reference>().Select(r => r.ElementId));
        Assert.Equal(new[] { alongX.Id, column.Id, column.Id }, dimensions[1].References.Cast<Reference>().Select(r => r.ElementId));
    }
}
