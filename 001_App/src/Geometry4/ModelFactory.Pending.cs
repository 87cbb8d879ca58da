using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Layouts;
using App.Models3;
using App.Portfolio;
using App.Profiles2;
using App.Quoting;
using App.Ranges;
using App.Rates;
using App.Styling;
using App.Graph2;
using Annotations3;
using Diagnostics;
using Drawing;
using Forces;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Ledger.Scaling;
using Loading;
using Mechanics;
using Model;
using Model.Nodes;
using Models;
using Models5;
using Pricing;
using Records4;
using Resources;
using Transforms;
using Valuation;
using Curve2 = Geometry.Curve2;
using Label2 = App.Profiles2.Label2;
using Region = App.Models3.Region;
using Node = App.Graph2.Node;
using Element2 = App.Graph2.Element2;
using RateSet = App.Quoting.RateSet;
using RangeRecord = Pricing.RangeRecord;
using Series = App.Profiles2.Series;
using FillStyle = App.Models3.FillStyle;
using Placement = Drawing.Placement;
namespace Geometry4
{
    public static partial class ModelFactory
    {





        public static OrderRecord CreateSurfaceModel(Catalog2 region)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.CachedString4169())) return null;

            IEdgeReference details = region.Info;
            EntryList boundary = null;
            if (details == null) Logger.Warning(StringTable.CachedString4170());
            else boundary = DynamicBindingHelpers.ToBoundary(region.Info);

            CompositeCurve outline = GeometryFactory.CreateLoop(region.Entries.Select(x => x.Anchor));
            List<CompositeCurve> openings = region.Children
                .Select(x => GeometryFactory.CreateLoop(x.Items.Select(y => y.Anchor)))
                .ToList();

            OrderRecord surface = ShapeFactory.CreateSurface(boundary, (Curve2)outline, openings);
            string name = region.Description ?? StringTable.Text010();
            surface.Description = name;

            // The region is still built; grouping or scale attributes only raise a warning.
            if (Cloner.FindAttribute<ElementGroup>(region, null) != null || Cloner.FindAttribute<ScalarFactors>(region.Info, null) != null)
            {
                Logger.Warning(StringTable.CachedString4171());
            }

            return surface;
        }

        public static IPivotBinding CreateMemberModel(DataRecord member, FillRole role = FillRole.Auto)
        {
            if (DynamicBindingHelpers.Validate(member, StringTable.Text010(), StringTable.CachedString4172())) return null;

            IAnalysisMetrics section = member.Schedule;
            PriceQuote model = null;
            if (section == null) Logger.Warning(StringTable.CachedString4173());
            else model = CreateAnalysisModel(member.Schedule, member.Weight, StringTable.Text010());

            LineSegment line = DynamicBindingHelpers.GetEndpointPair(member);
            string name = member.Description ?? StringTable.Text010();

            IPivotBinding element;
            switch (role)
            {
                case FillRole.Bar:
                    element = ShapeFactory.CreateBar((Curve2)line, (AbstractTypeRule)model, name);
                    break;
                case FillRole.Cable:
                    element = ShapeFactory.CreateCable(line, model, name);
                    break;
                case FillRole.Column:
                    element = ShapeFactory.CreateColumn(line, model, name);
                    break;
                case FillRole.Tie:
                    element = ShapeFactory.CreateTie(line, model, name);
                    break;
                case FillRole.Beam:
                default:
                    element = ShapeFactory.CreateBeam(line, model, name);
                    break;
            }

            // Loads are attached only when at least one entry is built; an empty list adds no
            // group.
            if (DynamicBindingHelpers.HasLoads(member))
            {
                List<IShaped> loads = DynamicBindingHelpers.BuildLoadEntries(member);
                if (loads.Count != 0)
                {
                    element.Origin.Add(new PositionGroup() { Holdings = loads });
                }
            }

            return element;
        }

        public static PaymentRecord CreateShellModel(Catalog2 region)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.CachedString1487())) return null;

            IEdgeReference details = region.Info;
            EntryList boundary = null;
            if (details == null) Logger.Warning(StringTable.CachedString4170());
            else boundary = DynamicBindingHelpers.ToBoundary(region.Info);

            CompositeCurve outline = GeometryFactory.CreateLoop(region.Entries.Select(x => x.Anchor));
            List<CompositeCurve> openings = region.Children
                .Select(x => GeometryFactory.CreateLoop(x.Items.Select(y => y.Anchor)))
                .ToList();

            PaymentRecord shell = ShapeFactory.CreateShell((ConvertedValue)boundary, (Curve2)outline, openings);
            string name = region.Description ?? StringTable.Text010();
            shell.Description = name;

            if (Cloner.FindAttribute<ElementGroup>(region, null) != null || Cloner.FindAttribute<ScalarFactors>(region.Info, null) != null)
            {
                Logger.Warning(StringTable.CachedString4171());
            }

            return shell;
        }








        public static IBindingSet CreateModelForRegion(Catalog2 region, FillStyle style = FillStyle.Auto)
        {
            if (DynamicBindingHelpers.Validate(region, StringTable.Text010(), StringTable.GetCachedText765())) return null;

            // An explicit style wins; Auto reads a style from the region details when one is
            // stored there and otherwise falls back to the orientation test below.
            if (style == FillStyle.Auto)
            {
                IEdgeReference details = region.Info;
                object value = details == null ? null : Cloner.GetPropertyValue(details, StringTable.CachedString4174());
                if (value is FillStyle)
                {
                    style = (FillStyle)value;
                }
            }

            switch (style)
            {
                case FillStyle.Wall:
                    return CreateShellModel(region);
                case FillStyle.Slab:
                case FillStyle.Plate:
                case FillStyle.Membrane:
                    return CreateSurfaceModel(region);
            }

            // A region whose direction is within 1e-6 of vertical, by dot product with Z, becomes
            // a surface model, and one within 1e-6 of horizontal becomes a shell. Anything
            // between, for example a 45 degree tilt with a dot product of about 0.707, is
            // rejected.
            double alignment = GeometryExtensions3.Dot(ShapeExtensions.GetDirection(region), Vector3.UnitZ);
            if (1 - Math.Abs(alignment) <= 1e-06) return CreateSurfaceModel(region);
            else if (Math.Abs(alignment) <= 1e-06) return CreateShellModel(region);
            else
            {
                Logger.Error(StringTable.CachedString4175());
                return null;
            }
        }








}
}
