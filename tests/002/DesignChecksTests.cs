using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.ValueBlocks;
using Design.Checks;
using Fentetor.Lib2023.Extensions.Maintenance;
using Geometry.Binding;
using Geometry.Metadata;
using Geometry.Shapes;
using TypeDescriptors;
using DynamicInputs;
using ShapeSpecs;
using Xunit;

/// <summary>
/// Part 002's shape-specification checks, outline builders and summaries, run on a switch shape of
/// seven values (legs 0.5 to 0.9 m, thickness 12 mm, bend radius 50 mm).
/// </summary>
public class Part002DesignChecksTests
{
    private static SevenValues Switch(double bendRadius = 0.05) => new SevenValues(0.5, 0.6, 0.7, 0.8, 0.9, 0.012, bendRadius);

    private static (Point2D Start, Point2D End) Ends(Detail d) => d is Segment s
        ? (s.First, s.Second)
        : (DynamicBindingCache.PointAt(d, 0), DynamicBindingCache.PointAt(d, 2 * Math.PI));

    [Fact]
    public void IsLoadValid_applies_the_rule_of_the_spec_type()
    {
        Assert.True(Switch().IsLoadValid());
        // The bend radius may not exceed a leg less the 50 mm clearance.
        Assert.False(Switch(bendRadius: 0.46).IsLoadValid());
        // No thickness fails before any type rule.
        Assert.False(new SevenValues(0.5, 0.6, 0.7, 0.8, 0.9, 0, 0.05).IsLoadValid());
        // A spec type with no rule is not supported.
        Assert.Throws<NotSupportedException>(() => new SixValues(0.5, 0.6, 0.7, 0.8, 0.012, 0.05).IsLoadValid());
        // The right-angle rule compares squares: 5² = 3² + 4².
        var hook = new PythagoreanInput { First = 0.5, Second = 0.6, Third = 0.7, Fourth = 0.3 + 0.012, Fifth = 0.4, Sixth = 0.012, Seventh = 0.05 };
        Assert.True(hook.IsLoadValid());
        hook.Fifth = 0.45;
        Assert.False(hook.IsLoadValid());
        // The shifted corner's rule fails a difference of squares above 0.001 either way.
        var corner = new ConsistencyInput { First = 0.5, Second = 0.562, Third = 0.7, Fourth = 0.512, Fifth = 0.3, Sixth = 0.012, Seventh = 0.05 };
        Assert.True(corner.IsLoadValid());
        corner.Fifth = 0.45;
        Assert.False(corner.IsLoadValid());
    }

    [Fact]
    public void GetRoundedLoad_gives_zero_for_a_kind_whose_key_is_hidden()
    {
        // The supported kind is named by a hidden string, so no spec matches it here.
        Assert.Equal(0.0, Switch().GetRoundedLoad());
        Assert.Equal(0.0, new Span { Spec = Switch() }.ResolveSpan());
        Assert.False(new Span().IsSpanValid());
    }

    [Fact]
    public void BuildProfile_gives_a_continuous_outline_of_the_spec()
    {
        var path = Assert.IsType<CompositePath>(Switch().BuildProfile());
        Assert.Equal(9, path.Items.Count);
        Assert.IsType<Circle>(path.Items[1]);
        var ends = path.Items.Select(Ends).ToList();
        Assert.Equal(0.0, DynamicBindingCache.Distance(ends[0].Start, new Point2D()), 9);
        for (int i = 1; i < ends.Count; i++)
            Assert.Equal(0.0, DynamicBindingCache.Distance(ends[i - 1].End, ends[i].Start), 9);
        // Each corner is a quarter turn of radius bend radius + half the thickness.
        var corner = (Circle)path.Items[1];
        Assert.Equal(0.056, corner.Parameter, 9);
        Assert.Equal(Math.PI / 2, corner.EndAngle - corner.StartAngle, 9);
        // The first leg ends one corner short of First (toward -X).
        Assert.Equal(-0.5 + 0.056 + 0.006, ends[0].End.X, 9);
    }

    [Fact]
    public void BuildProfile_joins_the_sloped_and_stacked_runs_of_the_curve_profiles()
    {
        // The sloped run leaves the first arc along its tangent, square to the arc's radius.
        var curve = Assert.IsType<CompositePath>(new EightSteps(0.5, 0.6, 0.6, 0.4, 0.5, 0.3, 0.012, 0.05).BuildProfile());
        var arc = (Circle)curve.Items[1];
        var run = (Segment)curve.Items[2];
        Assert.Equal(0.0, (run.Second - run.First) * (run.First - arc.Frame.Position), 9);
        // The double curve's lower pass ends on the lower level, one Value5 down.
        var doubleCurve = Assert.IsType<CompositePath>(new SixValueBlock(1, 1, 0.3, 0.4, 0.012, 0.05).BuildProfile());
        Assert.Equal(-0.012, ((Segment)doubleCurve.Items.Last()).Second.Z, 9);
    }

    [Fact]
    public void BuildProfile_gives_helical_profiles_whose_turns_join()
    {
        // Two whole turns of pitch 0.1: each turn drops 0.1 and starts where the last one ended.
        var loop = Assert.IsType<CompositePath>(new FiveValueBlock(1, 0.1, 2, 0.012, 0).BuildProfile());
        var turns = loop.Items.Cast<PairGroup>().ToList();
        Assert.Equal(2, turns.Count);
        Assert.Equal(-0.1, turns[0].Points.Last().Z - turns[0].Points.First().Z, 9);
        Assert.Equal(0.0, DynamicBindingCache.Distance(turns[0].Points.Last(), turns[1].Points.First()), 9);
        // The sampled piece of the circular arc drops Value3 and meets the lowered first piece.
        var arc = Assert.IsType<CompositePath>(new FourValueBlock(1, 1, 0.1, 0).BuildProfile());
        var sampled = (PairGroup)arc.Items[1];
        Assert.Equal(0.0, DynamicBindingCache.Distance(sampled.Points.Last(), Ends(arc.Items[2]).Start), 9);
    }

    [Fact]
    public void Summaries_follow_the_runtime_type_of_the_input()
    {
        var assembly = new Geometry.Binding.Assembly { Details = { Switch(), new SixValueBlock(1, 1, 1, 1, 1, 1) } };
        DynamicInput input = assembly;
        List<PairGroup> summaries = input.ConvertToSummaries();
        Assert.Equal(2, summaries.Count);
        Assert.All(summaries, s => Assert.Equal(MaintenanceScheduleElementKind.Maximumwater, s.Kind));
        Assert.Equal(0.0, summaries[0].Points[0].X, 9);
        // The dynamic dispatcher picks the group overload at run time.
        DynamicInput group = new Group { Details = { Switch() } };
        var groupSummaries = group.GetSummaries();
        Assert.Equal(MaintenanceScheduleElementKind.FdixtureDischarge, Assert.Single(groupSummaries).Kind);
        Assert.Empty(((DynamicInput)null).ConvertToSummaries());
    }

    [Fact]
    public void ComputeCutArea_sums_the_strips_above_the_lowered_plane()
    {
        var section = new Section { Boundary = new List<Point2D> { new Point2D(), new Point2D { X = 10 }, new Point2D { X = 10, Y = 10 }, new Point2D { Y = 10 } } };
        Element Above() => new Element { Point = new Point2D { X = 1, Y = 1, Z = 2 }, Line = new Segment(), Width = 0.5 };
        var below = new Element { Point = new Point2D { X = 2, Y = 2, Z = -1 }, Line = new Segment(), Width = 0.5 };
        var elements = new List<Element> { Above(), below };
        Assert.Equal(1.0, section.ComputeCutArea(elements), 9);
        // The given elements keep their lines; the strips are set on copies.
        Assert.Equal(0.0, elements[0].Line.Second.Z);
        // An offset of 0.3048 m lowers the plane by one internal unit (foot).
        section.Offset = 0.3048;
        Assert.Equal(1.5, section.ComputeCutArea(elements), 9);
        // An element outside the boundary invalidates the cut.
        elements.Add(new Element { Point = new Point2D { X = 20, Y = 1, Z = 2 }, Line = new Segment(), Width = 1 });
        Assert.Equal(0.0, section.ComputeCutArea(elements));
        Assert.Equal(0.0, ((Section)null).ComputeCutArea(elements));
    }
}

/// <summary>Part 002's shapes, dimension descriptors, member descriptors and category table.</summary>
public class Part002ShapesAndMetadataTests
{
    [Fact]
    public void Shapes_convert_between_full_circles_planes_and_paths()
    {
        var ray = new Ray { Origin = new Point2D { X = 1, Y = 2, Z = 3 }, Direction = new Vector3 { X = 2 }, Scale = 4 };
        var circle = (Circle)ray;
        Assert.Equal(2 * Math.PI, circle.EndAngle);
        Assert.Equal(0.0, circle.Frame.AxisZ * Vector3.UnitX - 1, 12);
        var back = (Ray)circle;
        Assert.Equal(4, back.Scale);
        Assert.Same(ray.Origin, back.Origin);
        // A partial arc is no circle.
        circle.EndAngle = Math.PI;
        Assert.Null((Ray)circle);
        Assert.Null((Ray)new Rectangle { LowerBound = 1, UpperBound = 2 });
        Assert.Equal(3, ((Ray)new CompositePath { Items = { new Rectangle { LowerBound = 3, UpperBound = 3 } } }).Scale);
        Assert.Null((Circle)new CompositePath { Items = { ray, ray } });
        Assert.Null((Segment)new PairGroup { Points = { new Point2D() } });
    }

    [Fact]
    public void Descriptors_carry_the_dimension_of_a_property()
    {
        var descriptor = (DescriptorBase)Assert.Single(typeof(FiveValues).GetProperty(nameof(FiveValues.First)).GetCustomAttributes(typeof(DescriptorBase), true));
        Assert.IsType<ValueSet05>(descriptor);
        Assert.Equal(new[] { 1, 0, 0 }, new[] { descriptor.Order, descriptor.Rank, descriptor.Shift });
        Assert.Equal("aai", descriptor.Text);
        Assert.Equal(1, new AlphaDescriptor().Rank);
    }

    [Fact]
    public void DescriptorFactory_describes_properties_and_parameters()
    {
        var block = new FiveValueBlock(1, 2, 3, 4, 5);
        var read = typeof(FiveValueBlock).GetProperty(nameof(FiveValueBlock.Value3)).CreateDescriptor(block);
        Assert.True(read.HasValue);
        Assert.Equal(3.0, read.Value);
        Assert.True(read.IsReadOnly);
        Assert.False(typeof(FiveValueBlock).GetProperty(nameof(FiveValueBlock.Value3)).CreateDescriptor().HasValue);
        var result = typeof(int).GetMethod(nameof(int.TryParse), new[] { typeof(string), typeof(int).MakeByRefType() }).GetParameters()[1].CreateDescriptor();
        Assert.Equal(typeof(int), result.Type);
        Assert.True(result.IsRequired);
        Assert.Equal(typeof(object), DescriptorFactory.CreateDescriptor("free").Type);
    }

    [Fact]
    public void Category_table_gives_each_host_category_one_kind_and_its_disciplines()
    {
        var fields = typeof(App.Categories.ElementCategory).GetFields(BindingFlags.Public | BindingFlags.Static);
        Assert.All(fields, f =>
        {
            Assert.Single(f.GetCustomAttributes(typeof(App.Attributes.CategoryTypeAttribute), false));
            Assert.Single(f.GetCustomAttributes(typeof(App.Attributes.DisciplinesAttribute), false));
        });
        var rooms = typeof(App.Categories.ElementCategory).GetField(nameof(App.Categories.ElementCategory.Rooms));
        Assert.Equal("Model", rooms.GetCustomAttribute<App.Attributes.CategoryTypeAttribute>().Type);
        Assert.Equal((int)Autodesk.Revit.DB.BuiltInCategory.OST_Rooms, (int)App.Categories.ElementCategory.Rooms);
    }
}

/// <summary>Part 002's portfolio conversions.</summary>
public class Part002PortfolioTests
{
    [Fact]
    public void Basket_weights_each_position_by_its_proportion_and_copies_the_containers()
    {
        var first = new App.Portfolio.Position { Weight = 8 };
        var set = new App.Portfolio.PositionSet(new[] { first, new App.Portfolio.Position() }, new[] { 0.25, 0.5 });
        set.Tags.Add("a");
        var basket = (App.Portfolio.Basket)set;
        Assert.Equal(2.0, basket.Items[0].Weight);
        Assert.True(double.IsNaN(basket.Items[1].Weight));
        Assert.Same(first, basket.Items[0].Position);
        Assert.Equal(set.Id, basket.Id);
        Assert.NotSame(set.Tags, basket.Tags);
        Assert.Contains("a", basket.Tags);
        Assert.Null((App.Portfolio.Basket)(App.Portfolio.PositionSet)null);
        Assert.Equal(new[] { 1.0 }, ((App.Portfolio.PositionSet)first).Weights);
    }
}
