extern alias part004;

using System;
using System.Linq;
using part004::App.Charting;
using part004::App.Items;
using part004::Components.Extensions;
using part004::Filters;
using part004::Metadata;
using part004::x0656fa0a0eba7c1b;
using part004::ModelBases;
using part004::ElementCriteria;
using part004::FilterRules;
using Xunit;

/// <summary>Part 004's component attachment, location factory, filter defaults and item kinds.</summary>
public class Part004ModelTests
{
    /// <summary>A component kind a caller attaches; the part creates it from its type.</summary>
    public class NoteComponent : IComponent
    {
        public object Data { get; set; }
    }

    private static SpanSeries Host() => part004::CoordinateMath.CreateSpan(0, 1, 0);

    [Fact]
    public void Attach_creates_the_component_from_its_type_or_attaches_the_given_one()
    {
        ComponentHost host = Host();
        host.Attach(typeof(NoteComponent), "note");
        var created = Assert.IsType<NoteComponent>(Assert.Single(host.AttachedComponents));
        Assert.Equal("note", created.Data);
        // Data of exactly the component type is attached as it is.
        var given = new NoteComponent();
        host.Attach(typeof(NoteComponent), given);
        Assert.Same(given, host.AttachedComponents[1]);
        // A type that is no component, or a missing host, attaches nothing.
        host.Attach(typeof(string), "x");
        ((ComponentHost)null).Attach(typeof(NoteComponent), "x");
        host.Attach(new NoteComponent());
        Assert.Equal(3, host.AttachedComponents.Count);
    }

    [Fact]
    public void CreateLocation_sets_the_extent_on_the_terrain()
    {
        var terrain = new part004::Terrain();
        var span = part004::LocationFactory.CreateLocation(terrain, 2, 5, 0.5);
        Assert.Same(terrain, span.Terrain);
        var series = Assert.IsType<SpanSeries>(span.Extent);
        Assert.Equal(new[] { 2.0, 5.0, 0.0 }, new[] { series.Start, series.End, series.Step });
        Assert.Equal(0.5, span.Value);
        var single = part004::LocationFactory.CreateLocation(terrain, 3, 1);
        Assert.Equal(3, Assert.IsType<SingleTerms>(single.Extent).Alpha);
    }

    [Fact]
    public void Filter_defaults_select_the_categories_of_pipes_ducts_walls_and_floors()
    {
        // The ids are those of the project's own host category table (part 002).
        long Id(App.Categories.ElementCategory c) => (long)c;
        var primary = (FilterCriteria)new PrimaryFilter().Criteria;
        Assert.IsType<MatchAllRule>(primary.Rules[0]);
        Assert.Equal(new[] { Id(App.Categories.ElementCategory.Pipes) }, primary.Rules.OfType<ElementIdRule>().Single().Ids);
        var fallback = (FilterCriteria)new PrimaryFilter().FallbackCriteria;
        Assert.NotNull(fallback.Matcher);
        Assert.Equal(new[] { Id(App.Categories.ElementCategory.Walls), Id(App.Categories.ElementCategory.Floors) }, fallback.Rules.OfType<ElementIdRule>().Single().Ids.OrderByDescending(i => i));
        var secondary = (FilterCriteria)new SecondaryFilter().Filter;
        Assert.Equal(new[] { Id(App.Categories.ElementCategory.Ducts) }, secondary.Rules.OfType<ElementIdRule>().Single().Ids);
        Assert.Empty(new FilterGroup().Members);
    }

    [Fact]
    public void Item_kinds_mark_the_properties_and_describe_them()
    {
        var start = typeof(SpanSeries).GetProperty(nameof(SpanSeries.Start));
        var kind = Assert.IsType<SingleOrderAttribute>(Assert.Single(start.GetCustomAttributes(typeof(ItemBase), true)));
        Assert.Equal(new[] { 1, 0, 0 }, new[] { kind.Level, kind.Index, kind.Offset });
        Assert.Equal("aBn", kind.Title);
        var described = start.CreateDescriptor(Host());
        Assert.True(described.HasValue);
        Assert.Equal(0.0, described.Value);
        Assert.Equal(typeof(object), TypeDescriptorExtensions.CreateDescriptor("free").Type);
        Assert.Equal(4.5, ((part004::App.Readings.Reading<ItemOne>)4.5).Amount);
    }

    [Fact]
    public void PositionSet_from_a_basket_weights_each_position_by_its_ratio()
    {
        var first = new part004::Portfolio.Position { Weight = 4 };
        var basket = new part004::Portfolio.WeightedBasket(new[] { first }, new[] { 0.5 });
        basket.Tags.Add("a");
        var set = (part004::Portfolio.PositionSet)basket;
        var entry = Assert.Single(set.Items);
        Assert.Equal(2.0, entry.Amount);
        Assert.Same(first, entry.Position);
        Assert.Equal(basket.Id, set.Id);
        Assert.NotSame(basket.Tags, set.Tags);
        Assert.Null((part004::Portfolio.PositionSet)(part004::Portfolio.WeightedBasket)null);
    }
}
