/*
 * Extension methods that turn analysis, node, record and geometry objects into display strings and
 * into drawable components. Several entry points cast their argument to dynamic so that the
 * runtime type picks the most specific private overload of ToReportString, DescribeKind or
 * GetCurves, with an interface-typed overload as the fallback. The geometry builders read a
 * DataRecord's links, a span vector from ComputeSpanDifference and a transform from GetTransform,
 * then emit either transformed segments or an eight-point box. Null input mostly yields a
 * StringTable placeholder, null or an empty collection rather than an exception.
 */
using System.Collections.Generic;
using System.Linq;
using Annotations3;
using App.Contracts3;
using App.Curves;
using App.Geometry;
using App.Models3;
using App.Quoting;
using App.Styling;
using Diagnostics;
using Geometry;
using Geometry.Sections;
using Geometry6;
using Model.Nodes;
using Pricing;
using Records4;
using Resources;
using Curve2 = Geometry.Curve2;
using GraphExtensions = GraphBuilding.GraphExtensions;

namespace Geometry4 {
    public static partial class DynamicBindingHelpers {

        public static string ToDynamicString(this Presentation.IDescribed ad) {
            // The dynamic cast defers overload choice to runtime, so the ToReportString overload
            // matching the object's actual type runs; the cast back to string is needed because a
            // dynamic call returns dynamic. The other ToDynamicString methods follow the same
            // pattern with their own null placeholder.
            return ad == null ? StringTable.aPT() : (string)ToReportString((dynamic)ad);
        }

        public static string ToDynamicString(this IAnalysisMetrics ad) {
            return ad == null ? StringTable.aPP() : (string)ToReportString((dynamic)ad);
        }

        public static string ToDynamicString(this INodeInfo ad) {
            return ad == null ? StringTable.aPG() : (string)ToReportString((dynamic)ad);
        }

        public static string ToDynamicString(this IEdgeReference ad) {
            return ad == null ? StringTable.aPT() : (string)ToReportString((dynamic)ad);
        }


        /// <summary>
        /// Fallback for any IRecord: returns one fixed text whatever the record holds.
        /// </summary>
        private static string ToReportString(IRecord ad) {
            return StringTable.Text010();
        }

        private static string ResolveCaption(IAnalysisBase ad) {
            // A null object and an empty name get different placeholders; a whitespace-only name
            // passes the IsNullOrEmpty test and is returned as is.
            return ad == null ? StringTable.apI() : string.IsNullOrEmpty(ad.Name) ? StringTable.api() : ad.Name;
        }

        private static string FormatSummary(this IAnalysisBounded ad) {
            // Five parts are concatenated in a fixed order: lower bound, strength, mid bound,
            // upper bound, threshold. Each StringTable entry is used as a format string with a
            // single argument.
            return $"{string.Format(StringTable.apJ(), ad.LowerBound)}{string.Format(StringTable.apj(), ad.Strength)}{string.Format(StringTable.apK(), ad.MidBound)}{string.Format(StringTable.apk(), ad.UpperBound)}{string.Format(StringTable.apL(), ad.Threshold)}";
        }

        private static string FormatDetailedSummary(this IAnalysisCore ad) {
            // The three links go through FormatRange; a null link formats as null, which string
            // interpolation inserts as nothing.
            return $"{StringTable.apl()}{ad.PrimaryLink.FormatRange()}{StringTable.Text238()}{string.Format(StringTable.apj(), ad.Strength)}{StringTable.apM()}{ad.SecondaryLink.FormatRange()}{StringTable.apm()}{ad.TertiaryLink.FormatRange()}{StringTable.Text289()}{string.Format(StringTable.apL(), ad.Threshold)}";
        }

        private static string FormatRange(this Vector3 ad) {
            // The format string takes the three coordinates as arguments 0, 1 and 2.
            return ad == null ? null : string.Format(StringTable.apN(), ad.X, ad.Y, ad.Z);
        }

        private static string GetKindLabel(this KeyCode ad) {
            // Fourteen KeyCode values have their own label; any other value, including ones added
            // to the enum later, falls to the default text.
            switch (ad) {
                case KeyCode.aci: return StringTable.apn();
                case KeyCode.acJ: return StringTable.Text233();
                case KeyCode.acj: return StringTable.apO();
                case KeyCode.acK: return StringTable.apo();
                case KeyCode.ack: return StringTable.apP();
                case KeyCode.acL: return StringTable.app();
                case KeyCode.acl: return StringTable.apQ();
                case KeyCode.acM: return StringTable.NX();
                case KeyCode.acm: return StringTable.apq();
                case KeyCode.acN: return StringTable.apR();
                case KeyCode.acn: return StringTable.apr();
                case KeyCode.acO: return StringTable.apS();
                case KeyCode.aco: return StringTable.Nu();
                case KeyCode.acP: return StringTable.aan();
                default: return StringTable.Text214();
            }
        }

        private static string DescribeDynamic(this IAnalysisWeighted ad) {
            // Dynamic dispatch sends ShapeRecord, DetailRecord, MetricSet and MetricSetAlt to
            // their fixed labels; any other runtime type reaches the IAnalysisWeighted overload
            // and is described by its type name.
            return ad == null ? StringTable.ape() : DescribeKind((dynamic)ad);
        }

        private static string DescribeKind(this ShapeRecord ad) {
            return ad == null ? StringTable.ape() : StringTable.aps();
        }


        private static string DescribeKind(this DetailRecord ad) {
            return ad == null ? StringTable.ape() : StringTable.apT();
        }

        private static string DescribeKind(this MetricSet ad) {
            return ad == null ? StringTable.ape() : StringTable.apt();
        }

        private static string DescribeKind(this MetricSetAlt ad) {
            return ad == null ? StringTable.ape() : StringTable.apU();
        }

        private static string DescribeKind(this IAnalysisWeighted ad) {
            // GetType().Name is the short type name, without namespace.
            return ad == null ? StringTable.ape() : ad.GetType().Name;
        }

        public static string GetDisplayName(this Presentation.IDescribed ad) {
            if (ad == null) return StringTable.aPT();

            // A non-IEntity keeps this StringTable default, so ToDynamicString is reached only
            // when the default or the entity's Name is null or whitespace.
            var ef = StringTable.Text010();
            if (ad is IEntity) {
                ef = (ad as IEntity).Name;
            }
            if (string.IsNullOrWhiteSpace(ef)) {
                return ad.ToDynamicString();
            } else {
                return ef;
            }
        }

        public static string GetDisplayName(this INodeInfo ad) {
            // When ad is null, ad?.Name is null, so ToDynamicString is called on null; as an
            // extension method this does not throw and returns the INodeInfo null placeholder.
            if (string.IsNullOrWhiteSpace(ad?.Name)) {
                return ad.ToDynamicString();
            } else {
                return ad.Name;
            }
        }
        #region Revit用Rhinoクラスの計算機能共通化

        /// <summary> 図形の頂点 </summary>
        public static List<Curve2> GetCurves(this Link ad) {
            // A true result from Validate gives null, while a missing Gauge gives an empty list,
            // so callers can tell an invalid link from one with no geometry.
            return Validate(ad, StringTable.Text010(), StringTable.aFj())
                ? null
                : ad.Gauge != null ? GeometryExtensions3.AsLinkList(ad.Gauge) : new List<Curve2>();
        }

        public static IEnumerable<Curve2> GetCurvesDynamic(this IFilled ad) {
            // Catalog2 instances collect their segments; any other IFilled reaches the fallback
            // overload, which logs and returns an empty list.
            return IsMissingAndReport(ad, StringTable.Text010(), nameof(GetCurvesDynamic))
                ? null
                : (IEnumerable<Curve2>)GetCurves((dynamic)ad);
        }

        private static IEnumerable<Curve2> GetCurves(this Catalog2 ad) {
            return ShapeExtensions.CollectSegments((IPersistable)ad, true);
        }

        /// <summary> 図形の頂点 </summary>
        private static IEnumerable<Curve2> GetCurves(this IFilled ad) {
            // The full type name is logged so the unsupported type can be identified; an empty
            // list rather than null lets callers enumerate the result without a check.
            Logger.RecordWarning(StringTable.apv() + ad.GetType().FullName);
            return new List<Curve2>();
        }

        /// <summary> RhinoのBox形式に変換する。 </summary>
        public static double[] ToValueArray(this AxisStyle ad) {
            // The six values come in a fixed order, so consumers read them by position.
            return Validate(ad, StringTable.Text010(), StringTable.apW())
                ? null
                : new[] {
                    ad.Minimum, ad.Maximum, ad.Interval, ad.MinorInterval, ad.MajorInterval, ad.Spacing
                };
        }

        /// <summary> 条件を指定して直線を取得 </summary>
        public static List<IComponent> ToPointList(this Plan ad) {
            // Head comes first and Tail second; an explicit cast throws InvalidCastException if
            // either is not an IComponent.
            return Validate(ad, StringTable.ZQ(), StringTable.Text010())
                ? null
                : new List<IComponent> {
                    (IComponent)ad.Head,
                    (IComponent)ad.Tail
                };
        }

        /// <summary> 線リストに変換する。 </summary>
        public static List<Component> BuildGeometry(this DataRecord ad, bool ae = false) {
            if (Validate(ad, StringTable.Text010(), StringTable.apw())) return null;
            // A missing schedule, or one that is not an IAnalysisRecord, gives an empty list
            // rather than null.
            if (ad.Schedule == null || !(ad.Schedule is IAnalysisRecord)) return new List<Component>();

            var af = (ad.Schedule as IAnalysisRecord).Result;
            var ah = af.Links.ToList();
            // The span vector is used by both builders as the offset (bias) of the output
            // geometry.
            Vector3 ai = ComputeSpanDifference(ad, false);
            Matrix4x4 aj = GetTransform(ad);

            // ae selects a closed box of faces instead of individual segments.
            return ae ? BuildBoxFaces(ah, aj, ai) : BuildSegments(ah, aj, ai);
        }

        /// <summary> 線リストに変換する。 </summary>
        private static List<Component> BuildSegments(List<Curve2> ad, Matrix4x4 ae, Vector3 af) {
            var ah = new List<Component>();
            // Chains whose ends lie within 1e-06 of each other are merged before transforming, so
            // fewer and longer curves are emitted.
            var ai = GeometryExtensions.MergeCloseChains(ad, 1e-06);

            for (int aj = 0; aj < ai.Count; aj++) {
                Curve2 ak = ai[aj];
                ak = GeometryExtensions2.TransformItem(ak, ae);
                // Every segment carries the same span vector as its bias.
                ah.Add(new ConstraintSample { Constraint = ak, Bias = af });
            }

            return ah;
        }

        /// <summary> 箱型リストに変換する。 </summary>
        private static List<Component> BuildBoxFaces(List<Curve2> ad, Matrix4x4 ae, Vector3 af) {
            // With no links there are no bounds, so no box faces are produced.
            if (ad.Count == 0) return new List<Component>();
            // The first link seeds the box and each later link is unioned in with +, so the loop
            // starts at index 1.
            BoundingBox ah = GeometryExtensions3.DynamicBounds(ad.First());
            for (int ak = 1; ak < ad.Count; ak++) {
                ah += GeometryExtensions3.DynamicBounds(ad[ak]);
            }

            // Corners of the XY bounds in ring order; Z is left at its default. Bounds from (0,0)
            // to (2,1) give (0,0), (0,1), (2,1), (2,0).
            var ai = new List<Vector3D> {
                new Vector3D { X = ah.Min.X, Y = ah.Min.Y },
                new Vector3D { X = ah.Min.X, Y = ah.Max.Y },
                new Vector3D { X = ah.Max.X, Y = ah.Max.Y },
                new Vector3D { X = ah.Max.X, Y = ah.Min.Y }
            };

            for (int am = 0; am < ai.Count; am++) {
                // The corners are transformed before the offset is added, so the offset itself is
                // never transformed.
                ai[am] = GeometryExtensions2.TransformByType(ai[am], ae);
            }

            for (int ao = 0; ao < 4; ao++) {
                // Points 4 to 7 are copies of 0 to 3 shifted by af; with af = (0,0,3), point 4 is
                // point 0 raised by 3.
                ai.Add(ai[ao] + af);
            }

            var aj = new PointIndexSet { Positions = ai };
            // Read the four index fields of each range in order: the first range lists base
            // corners 0,1,2,3, the last lists offset corners 4,5,6,7, and the four between join
            // each base edge to its offset copy, for example 1,2,6,5.
            aj.Ranges.Add(new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2, TargetOffset = 3 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 5, TargetOffset = 4 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 1, TargetIndex = 2, SourceOffset = 6, TargetOffset = 5 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 2, TargetIndex = 3, SourceOffset = 7, TargetOffset = 6 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 3, TargetIndex = 0, SourceOffset = 4, TargetOffset = 7 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 4, TargetIndex = 5, SourceOffset = 6, TargetOffset = 7 });

            return new List<Component> { aj };
        }

        /// <summary> 継手の配置情報 </summary>
        public static bool[] GetActiveFlags(this AxisStyle ad) {
            // Each flag is true only when its style equals acJ; the order of the six flags is
            // fixed and read by position.
            return Validate(ad, StringTable.Text010(), StringTable.apX())
                ? null
                : new[] {
                    ad.LineStyle == KeyCode.acJ,
                    ad.TickStyle == KeyCode.acJ,
                    ad.GridStyle == KeyCode.acJ,
                    ad.LabelStyle == KeyCode.acJ,
                    ad.BorderStyle == KeyCode.acJ,
                    ad.FillStyle == KeyCode.acJ,
                };
        }
        #endregion

        #region Private/Internal Revit固有の形に変換

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this IAnalysisRecord ad) {
            // A null record, result or link list gives an empty group instead of null.
            if (ad?.Result?.Links == null) return new ShapeGroup();

            return new ShapeGroup {
                Members = ad.Result.Links.ToList<Component>()
            };
        }

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Session ad) {
            var ae = new List<Component>();
            // One line is drawn from the focus source to each candidate source; candidates without
            // a source are skipped, and a missing focus or candidate list yields an empty group.
            if (ad?.Candidates != null && ad?.Focus?.Source != null) {
                foreach (var ai in ad.Candidates) {
                    if (ai?.Source != null) ae.Add(new LineSegment {
                        First = ad.Focus.Source,
                        Second = ai.Source
                    });
                }
            }

            return new ShapeGroup {
                Members = ae
            };
        }

        /// <summary> 戻り値用の線を取得する </summary>
        public static Component ToGroup(this Plan ad) {
            return Validate(ad, StringTable.Text356(), StringTable.Text010())
                ? null
                : new LineSegment {
                    First = ad.Head.Source,
                    Second = ad.Tail.Source
                };
        }

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Region ad) {
            // The primary becomes a node; each secondary goes through the ToGroup overload that
            // matches its static type, and all are wrapped in one collection.
            var ae = new List<Component> { (Component)GraphExtensions.ToNode((ITargeted)ad.Primary) };
            ae.AddRange(ad.Secondaries.Select(b => b.ToGroup()));
            return GeometryFactory.CreateCollection(ae);
        }

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Profile ad) {
            // Two constraint groups are created, one for the sensor's curve and one for the
            // reading's.
            var ae = new List<Component> {
                new ConstraintGroup(ad.Sensor.HeldCurve, null),
                new ConstraintGroup(ad.Reading.HeldCurve, null)
            };

            return GeometryFactory.CreateCollection(ae);
        }
            /// <summary> パレットを分割する </summary>
        public static List<Vector3D> SampleTimePoints(this DataRecord ad, int ae, double af = 0d, double ah = 0d) {
            if (Validate(ad, StringTable.Text010(), StringTable.apu())) return null;
            // Fewer than one division is raised to one, with a warning, so the step division below
            // never uses zero or a negative count.
            if (ae < 1) {
                Logger.RecordWarning(StringTable.apV());
                ae = 1;
            }

            Vector3D ai;
            Vector3 aj;
            // When both trims are zero, sampling runs from the primary key across the whole span
            // in ae equal steps.
            if (af == 0d && ah == 0d) {
                ai = ad.PrimaryKey.Source;
                aj = ComputeSpanDifference(ad, false) / ae;
            } else {
                var ao = ShapeExtensions.GetLength(ad);
                // With trims, the span divided by the length gives the offset per unit of length.
                // For a span of (10,0,0), length 10, ae 4, af 1 and ah 1, the unit step is
                // (1,0,0), the start moves to 1, and the step becomes (1,0,0)*(8/4), giving points
                // at 1, 3, 5, 7 and 9.
                aj = ComputeSpanDifference(ad, false) / ao;
                ai = ad.PrimaryKey.Source + aj * af;
                aj *= (ao - ah - af) / ae;
            }

            var ak = new List<Vector3D>();
            // The bound is inclusive, so ae divisions give ae+1 points, the last at the end of the
            // sampled span.
            for (int ap = 0; ap <= ae; ap++) {
                ak.Add(ai + aj * ap);
            }

            return ak;
        }

        #endregion
    }
}
