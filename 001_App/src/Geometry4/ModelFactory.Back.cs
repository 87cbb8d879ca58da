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
using DynamicBinding;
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
        public static ParameterSet CreateDiscreteSectionFromValue(double diameter, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundBar(diameter), material, name, group);
        }

        public static ParameterSet CreateDiscreteSectionFromPoints(List<Curve2> curves, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5014())))
                return CreateDiscreteSection(SectionFactory.AnalyzeProfile(curves, true), material, name, group);
            else
                return null;
        }

        public static ParameterSet CreateDiscreteSectionFromRange(double width, double height, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateRoundedRectangle(width, height, 0), material, name, group);
        }

        public static ParameterSet CreateDiscreteSectionFromParams(double width, double height, double thickness, double cap, ScoreRecord material = null, string name = "", GroupNode group = null)
        {
            return CreateDiscreteSection(SectionFactory.CreateCappedSection(width, thickness, height, cap, 0, 0, false), material, name, group);
        }


        public static StyledShape CreateCircularSection(double width, double height, double thickness, double wall, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRectangleSection(width, thickness, height, wall, radius, offset, false, false), material, name);
        }

        public static StyledShape CreateHollowSection(double width, double height, double thickness, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateChannelSection(width, height, thickness, offset, radius), material, name);
        }

        public static StyledShape CreateUniformSection(double diameter, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundBar(diameter), material, name);
        }

        public static StyledShape CreateTaperedSection(double height, double flangeWidth, double webThickness, double flangeThickness, double bottomWidth, double bottomThickness,
            double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateIBeamSection(height, webThickness, bottomWidth, flangeWidth, flangeThickness, bottomThickness, radius), material, name);
        }

        public static StyledShape CreateSectionFromPoints(List<Curve2> curves, ShapeSummary material = null, string name = null)
        {
            if (curves.Count != 0 && !curves.Any(x => GeometryExtensions3.ReportIfNull(x, StringTable.Text010(), StringTable.CachedString5015())))
                return CreateSectionCore(SectionFactory.AnalyzeProfile(curves, true), material, name);
            else
                return null;
        }

        public static StyledShape CreateChannelSection(double height, double width, double thickness, double lip, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateBoxTube(height, thickness, width, lip, radius, offset), material, name);
        }

        public static StyledShape CreateAngleSection(double width, double height, double radius = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }

        public static StyledShape CreateIsoSectionCore(double width, double height, double thickness, double cap, double radius = 0, double offset = 0, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateCappedSection(width, thickness, height, cap, radius, offset, false), material, name);
        }

        public static StyledShape CreateAxialSection(double diameter, double thickness, ShapeSummary material = null, string name = null)
        {
            return CreateSectionCore(SectionFactory.CreateHalfCircle(diameter, thickness), material, name);
        }

        public static PlainShape CreateBarSection(double width, double height, double radius = 0, IAnalysisWeighted material = null, string name = "")
        {
            return CreateTrussMemberSection(SectionFactory.CreateRoundedRectangle(width, height, radius), material, name);
        }
        private static GreeksSnapshot BuildCompositeSection(App.Curves.Curve2 composite, StepBandSet box, ILoadRange range, StepBandSet band, ShapeSummary material, string name = "")
        {
            Dictionary<string, double> properties = SectionCalculator.ComputeDirectionalMetrics(composite.Levels.ToList<Curve2>(), 1e-09, false);
            Dictionary<string, double> boxProperties = SectionCalculator.ComputeDirectionalMetrics(box.Points.ToList<Curve2>(), 1e-09, false);

            properties[StringTable.CachedString4190()] = DynamicBindingHelpers.GetTorsionConstantDynamic(composite);
            properties[StringTable.CachedString4191()] = DynamicBindingHelpers.GetSectionValue(composite);
            // Overwrites the computed entry with a value built from the composite's own rates, so
            // the calculator's value for this key is discarded.
            properties[StringTable.CachedString4085()] = composite.RateE * (composite.RateA - composite.RateB - 2 * composite.RateF);
            properties[StringTable.CachedString4084()] = 2 * composite.RateD * composite.RateF;

            double minLoad = range.MinLoad;
            double maxLoad = range.MaxLoad;
            // Blends the box value and the composite value by the load ratio. When minLoad equals
            // maxLoad this reduces to the box value; a minLoad of zero divides by zero and yields
            // an infinite or NaN property.
            properties[StringTable.CachedString4072()] = (maxLoad * boxProperties[StringTable.CachedString4072()] + (minLoad - maxLoad) * properties[StringTable.CachedString4072()]) / minLoad;
            properties[StringTable.CachedString4076()] = (maxLoad * boxProperties[StringTable.CachedString4076()] + (minLoad - maxLoad) * properties[StringTable.CachedString4076()]) / minLoad;

            GreeksSnapshot section = new GreeksSnapshot(composite, box, range, band,
                properties[StringTable.CachedString2010()], properties[StringTable.CachedString4076()], properties[StringTable.CachedString4077()],
                properties[StringTable.CachedString4190()], properties[StringTable.CachedString4072()], properties[StringTable.CachedString4073()],
                properties[StringTable.CachedString4191()], properties[StringTable.CachedString4083()], properties[StringTable.CachedString4082()],
                properties[StringTable.CachedString4074()], properties[StringTable.CachedString4075()], properties[StringTable.CachedString4068()],
                properties[StringTable.CachedString4069()], properties[StringTable.CachedString4080()], properties[StringTable.CachedString4081()],
                properties[StringTable.CachedString4078()], properties[StringTable.CachedString4079()], properties[StringTable.CachedString4084()],
                properties[StringTable.CachedString4085()]);

            return ApplyMaterial(section, name, material, CoreRole.Role1);
        }

        public static Track CreateSection(double width, double height, MarkerStyle style = null, Frame2 frame = null, double length = 0)
        {
            // The outline is built at the origin and moved only when a frame is supplied; the
            // frame itself is not stored.
            CompositeCurve outline = GeometryExtensions.MergeCloseChains(SectionFactory.CreateRoundedRectangle(height, width, 0).Edges.ToList<Curve2>(), 1e-06)[0];

            if (frame == null) frame = new Frame2();
            else GeometryExtensions2.TransformToInterval(outline, new Frame2(), frame);

            return CreateSection(outline, (IEdgeReference)style, length);
        }

        public static PriceQuote CreateAnalysisModel(IAnalysisMetrics section, double rotation = 0, string name = "")
        {
            if (DynamicBindingHelpers.Validate(section, StringTable.Text010(), StringTable.CachedString4166())) return null;

            INodeInfo shape = null;
            // A section that is not an analysis record still yields a model, but with no shape.
            if (section is IAnalysisRecord) shape = (section as IAnalysisRecord).Result;
            else Logger.Warning(StringTable.CachedString4167());

            Node material = null;
            if (section.Baseline != null)
            {
                string materialName = section.Baseline.Name ?? StringTable.Text010();
                material = ShapeFactory.CreateMaterial(materialName, new List<Element2> { (Element2)section.Baseline }, double.NaN, (Configuration3.ParameterSet)null);
            }
            else
            {
                Logger.Warning(StringTable.CachedString4168());
            }

            // An empty name falls back to the section's own name.
            name = string.IsNullOrEmpty(name) ? section.Name : name;
            return ShapeFactory.CreatePriceQuote(shape, material, rotation, name);
        }

        public static ITagCollections CreateOptionsForType(Type type, IEnumerable<object> tagsA = null, IEnumerable<object> tagsB = null, int depth = 5)
        {
            ITagCollections options = null;
            if (typeof(OrderedRecord2).IsAssignableFrom(type))
            {
                Spacing spacing = Spacing.Small;
                if (type == typeof(SpanRecord)) spacing = Spacing.Small;
                else if (type == typeof(RangeRecordA)) spacing = Spacing.Medium;
                else if (type == typeof(ScoredRecord)) spacing = Spacing.Large;
                else if (type == typeof(WideRecord)) spacing = Spacing.XLarge;
                else if (type == typeof(RangeRecordB)) spacing = Spacing.Auto;
                else if (type == typeof(GapRecord)) spacing = Spacing.Compact;
                else Logger.Warning(StringTable.CachedString4188() + spacing.ToString());

                options = new RenderSettings() { Depth = depth, Layout = Orientation.Horizontal, Kind = spacing };
            }
            else if (typeof(App.Ranges.Node).IsAssignableFrom(type) || typeof(OrderedRecord).IsAssignableFrom(type))
            {
                ShapeRole role = ShapeRole.Role0;
                if (type == typeof(DetailedRecord2)) role = ShapeRole.Role0;
                else if (type == typeof(RangedNode)) role = ShapeRole.Role1;
                else if (type == typeof(WeightedNode)) role = ShapeRole.Role3;
                else if (type == typeof(TimedRecord)) role = ShapeRole.Role2;
                else if (type == typeof(CalibratedRecord)) role = ShapeRole.Role4;
                else Logger.Warning(StringTable.CachedString4188() + role.ToString());

                options = new ShapeOptions() { Shape = role };
            }
            else if (typeof(SortableRecord).IsAssignableFrom(type))
            {
                Sizing sizing = Sizing.Fill;
                if (type == typeof(PairedRecord)) sizing = Sizing.Fill;
                else if (type == typeof(MetricsRecord)) sizing = Sizing.Fit;
                else Logger.Warning(StringTable.CachedString4188() + sizing.ToString());

                options = new StyleOptions() { Mode = sizing };
            }
            else if (typeof(BaseNode).IsAssignableFrom(type))
            {
                Anchor anchor = Anchor.Left;
                if (type == typeof(ScaledNode)) anchor = Anchor.Left;
                else if (type == typeof(ExtentNode)) anchor = Anchor.Right;
                else if (type == typeof(MeasuredNode)) anchor = Anchor.Bottom;
                else if (type == typeof(SampleStats)) anchor = Anchor.Top;
                else if (type == typeof(PointNode)) anchor = Anchor.Center;
                else if (type == typeof(PairedNode)) anchor = Anchor.Start;
                else Logger.Warning(StringTable.CachedString4188() + anchor.ToString());

                options = new TextOptions() { Alignment = anchor };
            }
            else
            {
                return null;
            }

            if (tagsA != null) options.TagsA = tagsA.ToList();
            if (tagsB != null) options.TagsB = tagsB.ToList();
            return options;
        }

        public static Region CreateLoop(List<Plan> segments, double radius = 0, MarkerStyle style = null, double length = 0)
        {
            List<Vector3D> points = new List<Vector3D>();
            foreach (Plan segment in segments)
            {
                points.Add(segment.Head.Source);
            }

            List<Vector3D> ordered = GeometryExtensions.OrderPoints(points, 1e-06);
            // The first point is appended again to close the outline.
            ordered.Add(ordered[0]);

            CompositeCurve outline = (CompositeCurve)GeometryExtensions2.xb1a1e8e3cf7c522e(GeometryFactory.CreatePointChain(ordered), radius, (Vector3)null, false, 1e-06, 1e-06);
            return CreateLoop(CreateSection(outline, (IEdgeReference)style, length), segments);
        }
    }
}
