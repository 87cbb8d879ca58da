using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Model;
using ShapeModels;
using Xunit;

/// <summary>The placement pipeline's sorting run over a layer: the floor and crossing items are resolved
/// by the point items inside their boxes, and only resolved items come back.</summary>
public class Part007PipelineTests
{
    private static Anchor Box(double x0, double y0, double x1, double y1)
        => new Anchor { Min = new Caption { X = x0, Y = y0 }, Max = new Caption { X = x1, Y = y1 } };

    [Fact]
    public void RunReturnsTheItemsThatHoldAPoint()
    {
        var floor = new PlainGraphItem { Parent = Box(0, 0, 10, 10) };
        var crossing = new DefaultGraphItem { Parent = Box(20, 20, 21, 21) };
        var point = new RangedItem { Parent = Box(4, 4, 5, 5) };
        var layer = new Layer { Lights = { floor }, Sprites = { crossing }, Cameras = { point } };

        var results = Pipeline.DataLoader.Run(layer).GetAwaiter().GetResult();

        Assert.Equal(new GraphItem[] { floor }, results.Keys.ToArray());
        Assert.Equal(1.0, results[floor].Value);
    }

    [Fact]
    public void ExportKeepsTheResolvedItemsOfTheRunBefore()
    {
        var floor = new PlainGraphItem { Parent = Box(0, 0, 10, 10) };
        var point = new RangedItem { Parent = Box(4, 4, 5, 5) };
        Pipeline.DataLoader.Run(new Layer { Lights = { floor }, Cameras = { point } }).GetAwaiter().GetResult();

        // Unlike Run, Export does not start from an empty result, so the floor of the run before stays.
        var other = new PlainGraphItem { Parent = Box(50, 50, 60, 60) };
        var results = Pipeline.DataLoader.Export(new Layer { Lights = { other } }).GetAwaiter().GetResult();

        Assert.Equal(new GraphItem[] { floor }, results.Keys.ToArray());
    }

    /// <summary>A layer whose crossings the point-items step gets only once the points step has
    /// written its result for the given point, so the point-items step finishes last.</summary>
    private class LateCrossingsLayer : Layer
    {
        public GraphItem WrittenFirst;

        public override List<DefaultGraphItem> Sprites
        {
            get
            {
                SpinWait.SpinUntil(() => WrittenFirst != null && Pipeline.DataLoader.Taxonomies.ContainsKey(WrittenFirst), 10000);
                return base.Sprites;
            }
        }
    }

    [Fact]
    public void ExportKeepsAPointResolvedWhenTheStepThatFindsNoOverlapFinishesLast()
    {
        var point = new RangedItem { Parent = Box(4, 4, 5, 5) };
        var samePlace = new RangedItem { Parent = Box(4, 4, 5, 5) };
        var layer = new LateCrossingsLayer { WrittenFirst = point, Cameras = { point, samePlace } };

        var results = Pipeline.DataLoader.Export(layer).GetAwaiter().GetResult();

        Assert.True(results.ContainsKey(point));
        Assert.Equal(1.0, results[point].Value);
    }
}
