/*
 * Builds pipe-network elements from cross-section data. Triad-based factories read area and
 * perimeter for the primary section and for any secondary or tertiary section present. They then
 * pass those values into a Segment, Frame, Panel2 or Bracket and attach holdings and a name.
 * Axis-based factories copy an axis's start and end nodes into a section object that points back
 * at a Frame, Panel2 or Bracket. Two helpers assemble the Triad itself, deriving inner and outer
 * offset sections from a base shape and two thicknesses. Each factory that takes a triad or axis
 * logs and returns null when it is missing.
 */
using App.Layouts;
using App.Contracts;
using App.Portfolio;
using App.Segments;
using Chains;
using Diagnostics2;
using Contouring.Text;

namespace Hydraulics.Extensions
{
    public static class ProfileFactory
    {
        /// <summary>
        /// Only the primary section's area and perimeter are used, so a triad's secondary and
        /// tertiary sections have no effect on the resulting Segment.
        /// </summary>
        public static Segment CreateLinearSegment(Holding holding, Triad triad, string name = "")
        {
            if (triad == null)
            {
                Logger.LogError(StringTable.LinearSegmentTriadMissing());
                return null;
            }

            double area = NodeAccess.Area(triad.Primary);
            double perimeter = NodeAccess.Perimeter(triad.Primary);
            // Name is assigned after construction, so the default empty string replaces whatever
            // name the Segment constructor may set.
            Segment result = new Segment(holding, triad, area, perimeter);
            result.Name = name;
            return result;
        }

        public static ConnectorSection CreateBoundedSegment(
            Geometry.Model.Segment axis,
            double offset = 0,
            Frame frame = null,
            double roughness = 0)
        {
            if (axis == null)
            {
                Logger.LogError(StringTable.BoundedSegmentAxisMissing());
                return null;
            }

            // Start and end nodes come straight from the axis, and the given frame and roughness
            // are stored unchanged. A null frame yields a section with no Pipe.
            return new ConnectorSection
            {
                StartNode = axis.Start,
                EndNode = axis.End,
                Pipe = frame,
                Roughness = roughness
            };
        }

        /// <summary>
        /// The triad must already be built, for example by CreateRectangularOffsets or
        /// CreateCircularOffsets. Base, cap and core holdings are optional and are stored as given.
        /// </summary>
        public static Frame CreateCompositeSegment(
            Triad triad,
            Holding baseHolding = null,
            Holding capHolding = null,
            Holding coreHolding = null,
            string name = "")
        {
            if (triad == null)
            {
                Logger.LogError(StringTable.CompositeSegmentTriadMissing());
                return null;
            }

            double primaryArea = NodeAccess.Area(triad.Primary);
            double primaryPerimeter = NodeAccess.Perimeter(triad.Primary);
            // An absent secondary or tertiary section leaves area 0 and perimeter NaN. Consumers
            // must test perimeters with double.IsNaN, not against zero.
            double secondaryArea = 0;
            double secondaryPerimeter = double.NaN;
            double tertiaryArea = 0;
            double tertiaryPerimeter = double.NaN;
            if (triad.Secondary != null)
            {
                secondaryArea = NodeAccess.Area(triad.Secondary);
                secondaryPerimeter = NodeAccess.Perimeter(triad.Secondary);
            }

            if (triad.Tertiary != null)
            {
                tertiaryArea = NodeAccess.Area(triad.Tertiary);
                tertiaryPerimeter = NodeAccess.Perimeter(triad.Tertiary);
            }

            double number = PipeExtensions.ToNumber(triad.Primary);
            // The loop coefficient receives the secondary perimeter even when it is still NaN
            // because no secondary section exists. Its result for that case depends on
            // PipeExtensions.
            double loopCoefficient = PipeExtensions.ComputeLoopCoefficient(triad.Primary, secondaryPerimeter);
            Frame result = new Frame(triad, primaryArea, secondaryArea, tertiaryArea, primaryPerimeter, secondaryPerimeter, tertiaryPerimeter, loopCoefficient, number)
            {
                Base = baseHolding,
                Cap = capHolding,
                Core = coreHolding,
                Name = name
            };
            return result;
        }

        /// <summary>
        /// Works like CreateBoundedSegment, but links a Panel2 and sets no roughness.
        /// </summary>
        public static ValveSection CreateBoundedPoint(
            Geometry.Model.Segment axis,
            double offset = 0,
            Panel2 panel = null)
        {
            if (axis == null)
            {
                Logger.LogError(StringTable.BoundedPointAxisMissing());
                return null;
            }

            return new ValveSection
            {
                StartNode = axis.Start,
                EndNode = axis.End,
                Pipe = panel
            };
        }

        /// <summary>
        /// Uses the same area and perimeter gathering as CreateCompositeSegment, but computes no
        /// number or loop coefficient. Head and tail holdings take the place of base, cap and core.
        /// </summary>
        public static Panel2 CreateArcSegment(
            Triad triad,
            Holding head = null,
            Holding tail = null,
            string name = "")
        {
            if (triad == null)
            {
                Logger.LogError(StringTable.ArcSegmentTriadMissing());
                return null;
            }

            double primaryArea = NodeAccess.Area(triad.Primary);
            double primaryPerimeter = NodeAccess.Perimeter(triad.Primary);
            double secondaryArea = 0;
            double secondaryPerimeter = double.NaN;
            double tertiaryArea = 0;
            double tertiaryPerimeter = double.NaN;
            if (triad.Secondary != null)
            {
                secondaryArea = NodeAccess.Area(triad.Secondary);
                secondaryPerimeter = NodeAccess.Perimeter(triad.Secondary);
            }

            if (triad.Tertiary != null)
            {
                tertiaryArea = NodeAccess.Area(triad.Tertiary);
                tertiaryPerimeter = NodeAccess.Perimeter(triad.Tertiary);
            }

            Panel2 result = new Panel2(triad, primaryArea, secondaryArea, tertiaryArea, primaryPerimeter, secondaryPerimeter, tertiaryPerimeter)
            {
                Head = head,
                Tail = tail,
                Name = name
            };
            return result;
        }

        /// <summary>
        /// A positive thickness adds a channel section on that side, while zero or a negative value
        /// leaves it null. The inner section shrinks both outer dimensions by twice Value3, so
        /// Value1 100, Value2 50 and Value3 5 give 90 by 40. The outer section grows them by twice
        /// its own thickness, so thickness 3 gives 106 by 56. Value4 and Value5 are passed in
        /// swapped order for the outer section.
        /// </summary>
        public static Triad CreateRectangularOffsets(FivePointSeries series, double innerThickness, double outerThickness)
        {
            Config2 inner = null;
            if (innerThickness > 0)
            {
                inner = SectionFactory.CreateChannelSection(
                    series.Value1 - series.Value3 * 2,
                    series.Value2 - series.Value3 * 2,
                    innerThickness,
                    series.Value4,
                    series.Value5);
            }

            Config2 outer = null;
            if (outerThickness > 0)
            {
                outer = SectionFactory.CreateChannelSection(
                    series.Value1 + outerThickness * 2,
                    series.Value2 + outerThickness * 2,
                    outerThickness,
                    series.Value5,
                    series.Value4);
            }

            return new Triad(series, inner, outer);
        }

        /// <summary>
        /// The inner diameter is (Strike / 2 − Spot) × 2, which is Strike − 2 × Spot, so Strike 100
        /// and Spot 5 give 90. The outer diameter is Strike plus twice the outer thickness, so
        /// thickness 3 gives 106. A thickness of zero or less leaves that side null.
        /// </summary>
        public static Triad CreateCircularOffsets(SimpleOption option, double innerThickness, double outerThickness)
        {
            Config2 inner = null;
            if (innerThickness > 0)
            {
                inner = SectionFactory.CreateLineSection((option.Strike / 2 - option.Spot) * 2, innerThickness);
            }

            Config2 outer = null;
            if (outerThickness > 0)
            {
                outer = SectionFactory.CreateLineSection(option.Strike + outerThickness * 2, outerThickness);
            }

            return new Triad(option, inner, outer);
        }

        /// <summary>
        /// Follows the same pattern as CreateArcSegment, with source and sink holdings stored on a
        /// Bracket.
        /// </summary>
        public static Bracket CreateSpanSegment(
            Triad triad,
            Holding source = null,
            Holding sink = null,
            string name = "")
        {
            if (triad == null)
            {
                Logger.LogError(StringTable.SpanSegmentTriadMissing());
                return null;
            }

            double primaryArea = NodeAccess.Area(triad.Primary);
            double primaryPerimeter = NodeAccess.Perimeter(triad.Primary);
            double secondaryArea = 0;
            double secondaryPerimeter = double.NaN;
            double tertiaryArea = 0;
            double tertiaryPerimeter = double.NaN;
            if (triad.Secondary != null)
            {
                secondaryArea = NodeAccess.Area(triad.Secondary);
                secondaryPerimeter = NodeAccess.Perimeter(triad.Secondary);
            }

            if (triad.Tertiary != null)
            {
                tertiaryArea = NodeAccess.Area(triad.Tertiary);
                tertiaryPerimeter = NodeAccess.Perimeter(triad.Tertiary);
            }

            Bracket result = new Bracket(triad, primaryArea, secondaryArea, tertiaryArea, primaryPerimeter, secondaryPerimeter, tertiaryPerimeter)
            {
                Source = source,
                Sink = sink,
                Name = name
            };
            return result;
        }

        public static Layout2 CreateOffsetSegment(
            Geometry.Model.Segment axis,
            double offset = 0,
            Bracket bracket = null)
        {
            if (axis == null)
            {
                Logger.LogError(StringTable.OffsetSegmentAxisMissing());
                return null;
            }

            // Origin and Target take the axis's start and end. The bracket becomes Orientation and
            // may be null.
            return new Layout2
            {
                Origin = axis.Start,
                Target = axis.End,
                Orientation = bracket
            };
        }
    }
}
