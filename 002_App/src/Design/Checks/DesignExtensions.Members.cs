using System;
using System.Collections.Generic;
using System.Linq;
using App.ValueBlocks;
using Fentetor.Lib2023.Extensions.Maintenance;
using Geometry.Binding;
using Geometry.Shapes;

namespace Design.Checks
{
    // The members of DesignExtensions that the other parts of the class call: the shared limits of
    // the checks, the missing-input reports, the dispatchers and the cut-area helpers.
    public static partial class DesignExtensions
    {
        /// <summary>
        /// The least distance a bend or an offset keeps from the ends of the legs it is measured
        /// against: 50 mm.
        /// </summary>
        private static double GetClearance(BaseTrackSpec k) => 0.05;

        /// <summary>True, after logging, when the specification is missing.</summary>
        private static bool IsMissing(BaseTrackSpec k, string context, string method)
        {
            if (k != null) return false;
            Logger.LogError(method + ": " + nameof(BaseTrackSpec) + " " + context);
            return true;
        }

        /// <summary>True, after logging, when the span or its specification is missing.</summary>
        private static bool IsMissing(Span k, string context, string method)
        {
            if (k == null)
            {
                Logger.LogError(method + ": " + nameof(Span) + " " + context);
                return true;
            }
            return IsMissing(k.Spec, context, method);
        }

        private static bool IsNull(Section k, string context, string text)
        {
            if (k != null) return false;
            Logger.LogError(context + text);
            return true;
        }

        /// <summary>
        /// The kind of a specification: the last segment of its type's namespace. A missing
        /// specification gives the context text.
        /// </summary>
        private static string GetKind(BaseTrackSpec k)
        {
            if (IsMissing(k, Messages.F(), nameof(GetKind))) return Messages.F();
            string name = k.GetType().Namespace ?? string.Empty;
            return name.Substring(name.LastIndexOf('.') + 1);
        }

        /// <summary>
        /// The least bend radius of the specification's kind: twice the thickness below 0.02 and
        /// 3.5 times it from there on. Any other kind logs an error and gives 0.
        /// </summary>
        private static double GetMinimumWidth(BaseTrackSpec k)
        {
            if (IsMissing(k, Messages.F(), nameof(GetMinimumWidth))) return 0.0;
            if (GetKind(k) == Messages.aKk())
            {
                return k.Thickness < 0.02 ? 2.0 * k.Thickness : 3.5 * k.Thickness;
            }
            Logger.LogError(Messages.aKL());
            return 0.0;
        }

        /// <summary>A length in metres in the host's internal unit (feet).</summary>
        private static double ToInternalUnits(double metres) => metres / 0.3048;

        /// <summary>The area of the strip an element covers: its course length times its width.</summary>
        private static double ComputeArea(ElementData k) => DynamicBindingCache.GetDimension(k.Line) * k.Width;

        /// <summary>
        /// True when every element's point, seen square to the section's plane, lies inside the
        /// section's boundary or within the tolerance of it.
        /// </summary>
        private static bool AreElementsValid(Section k, List<Element> l, double m)
        {
            if (IsNull(k, Messages.Context(), Messages.NoInput())) return false;
            if (ListOps.IsNullOrEmpty(l, Messages.Context(), Messages.NoInput())) return false;
            if (k.Boundary == null || k.Boundary.Count < 3)
            {
                Logger.LogError(nameof(AreElementsValid) + ": " + nameof(Section.Boundary));
                return false;
            }
            Transform plane = OffsetSolver.FitPlane(k.Boundary, m);
            Vector3 u = CurveBuilder.Cross(Math.Abs(plane.Normal.X) < 0.9 ? Vector3.UnitX : Vector3.UnitY, plane.Normal);
            u = u / Math.Sqrt(u * u);
            Vector3 v = CurveBuilder.Cross(plane.Normal, u);
            List<double[]> outline = k.Boundary.Select(p => new[] { (p - plane.Origin) * u, (p - plane.Origin) * v }).ToList();
            foreach (Element element in l)
            {
                if (element.Point == null || !IsInside(outline, (element.Point - plane.Origin) * u, (element.Point - plane.Origin) * v, m))
                {
                    Logger.LogError(nameof(AreElementsValid) + ": " + nameof(Element.Point));
                    return false;
                }
            }
            return true;
        }

        /// <summary>Even-odd test of a point against a polygon; a point within m of an edge is inside.</summary>
        private static bool IsInside(List<double[]> polygon, double x, double y, double m)
        {
            bool inside = false;
            for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
            {
                double[] a = polygon[i], b = polygon[j];
                double dx = b[0] - a[0], dy = b[1] - a[1];
                double t = Math.Max(0, Math.Min(1, ((x - a[0]) * dx + (y - a[1]) * dy) / Math.Max(dx * dx + dy * dy, double.Epsilon)));
                if (Math.Sqrt(Math.Pow(x - a[0] - t * dx, 2) + Math.Pow(y - a[1] - t * dy, 2)) <= m) return true;
                if ((a[1] > y) != (b[1] > y) && x < a[0] + (y - a[1]) * dx / dy) inside = !inside;
            }
            return inside;
        }

        /// <summary>The summaries of an assembly's parts.</summary>
        public static List<PairGroup> GetSummaries(this Assembly k) => k.SelectSummaries();

        /// <summary>The summaries of a group's parts.</summary>
        public static List<PairGroup> GetSummaries(this Group k) => k.SelectGroupSummaries();

        /// <summary>
        /// The points along a shape's course, filed under the kind: a segment gives its two ends,
        /// an arc or a circle 26 points, a path the points of its shapes in order.
        /// </summary>
        private static PairGroup ToPairGroup(this Detail k, MaintenanceScheduleElementKind kind)
        {
            List<Point2D> points = new List<Point2D>();
            AddPoints(k, points);
            return new PairGroup { Points = points, Kind = kind };
        }

        private static void AddPoints(Detail k, List<Point2D> points)
        {
            switch (k)
            {
                case Segment segment:
                    points.Add(segment.First);
                    points.Add(segment.Second);
                    break;
                case Circle _:
                case Ray _:
                    points.AddRange(k.SampleCurve(25, 0.0).Points);
                    break;
                case PairGroup group:
                    points.AddRange(group.Points);
                    break;
                case CompositePath path:
                    foreach (Detail item in path.Items) AddPoints(item, points);
                    break;
            }
        }

        /// <summary>
        /// The outline of a specification, built by the builder of its type. A type with no
        /// builder logs and gives null. The dimensions are not checked here: IsLoadValid does that
        /// for the types it knows.
        /// </summary>
        public static Detail BuildProfile(this BaseTrackSpec k)
        {
            if (IsMissing(k, Messages.F(), nameof(BuildProfile))) return null;
            switch (k)
            {
                case ClearanceInput clearance: return clearance.BuildTaperedJointPath();
                case PythagoreanInput pythagorean: return pythagorean.BuildRoundedEndPathA();
                case RoundedEndSpecB roundedEnd: return roundedEnd.BuildRoundedEndPathB();
                case ConsistencyInput consistency: return consistency.BuildSkewedCornerPath();
                case StepProfileSpec stepProfile: return stepProfile.BuildStepProfilePath();
                case FourSidesInput fourSides: return fourSides.BuildMirroredStepPath();
                case FiveValues fiveValues: return fiveValues.BuildRecessPath();
                case EightValues eightValues: return eightValues.BuildArcTransitionPath();
                case EightSlots eightSlots: return eightSlots.BuildArcTransitionMirrorPath();
                case EightLevels eightLevels: return eightLevels.BuildHookPath();
                case SevenValues sevenValues: return sevenValues.BuildSwitchProfile();
                case SevenLevels sevenLevels: return sevenLevels.BuildCrossingProfile();
                case EightSteps eightSteps: return eightSteps.BuildCurveProfile();
                case SixValues sixValues: return sixValues.BuildTurnoutProfile();
                case SixLevels sixLevels: return sixLevels.BuildCurvedTurnoutProfile();
                case SixSteps sixSteps: return sixSteps.BuildScissorsProfile();
                case SixValueBlock sixValueBlock: return sixValueBlock.BuildDoubleCurveProfile();
                case EightValueBlock eightValueBlock: return eightValueBlock.BuildCurvedJointProfile();
                case SixValueRecord sixValueRecord: return sixValueRecord.BuildStraightJointProfile();
                case EightValueRecord eightValueRecord: return eightValueRecord.BuildLoopJointProfile();
                case SixValuePair sixValuePair: return sixValuePair.BuildTaperJointProfile();
                case FourValueBlock fourValueBlock: return fourValueBlock.BuildCircularArcProfile();
                case FiveValueBlock fiveValueBlock: return fiveValueBlock.BuildSpacedLoopProfile();
                case SixValueTuple sixValueTuple: return sixValueTuple.BuildStepProfile();
                case TaggedValueBlock taggedValueBlock: return taggedValueBlock.GetStoredProfile();
                default: return BuildEmptyProfile(k);
            }
        }
    }
}
