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
namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {
        /// <summary> 箱型リストに変換する。 </summary>
        private static List<Component> BuildBoxFaces(List<Curve2> ad, Matrix4x4 ae, Vector3 af) {
            // ad.First() throws when there are no links, so the box faces need at least one curve.
            BoundingBox ah = GeometryExtensions3.DynamicBounds(ad.First());
            for (int ak = 1; ak < ad.Count; ak++) {
                ah += GeometryExtensions3.DynamicBounds(ad[ak]);
            }

            // The corners take only X and Y of the combined bounds, so the base rectangle lies at
            // Z = 0 before it is transformed.
            var ai = new List<Vector3D> {
                new Vector3D { X = ah.Min.X, Y = ah.Min.Y },
                new Vector3D { X = ah.Min.X, Y = ah.Max.Y },
                new Vector3D { X = ah.Max.X, Y = ah.Max.Y },
                new Vector3D { X = ah.Max.X, Y = ah.Min.Y }
            };

            // The corners are transformed before the offset af is added, so af is applied
            // untransformed to the moved corners.
            for (int am = 0; am < ai.Count; am++) {
                ai[am] = GeometryExtensions2.xd2d68041b53daa75(ai[am], ae);
            }

            // Copies the four transformed corners, offset by af, to indices 4 to 7. Index n + 4 is
            // the lifted copy of corner n, and the face ranges below rely on that order.
            for (int ao = 0; ao < 4; ao++) {
                ai.Add(ai[ao] + af);
            }

            var aj = new PointIndexSet { Positions = ai };
            // Each range lists four position indices for one face: the base 0-1-2-3, four sides
            // that pair base edge n with lifted edge n + 4, and the top. The sides and the top
            // list their lifted corners in reverse order, so their winding differs from the base.
            aj.Ranges.Add(new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 2, TargetOffset = 3 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 0, TargetIndex = 1, SourceOffset = 5, TargetOffset = 4 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 1, TargetIndex = 2, SourceOffset = 6, TargetOffset = 5 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 2, TargetIndex = 3, SourceOffset = 7, TargetOffset = 6 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 3, TargetIndex = 0, SourceOffset = 4, TargetOffset = 7 });
            aj.Ranges.Add(new IndexRange { SourceIndex = 4, TargetIndex = 5, SourceOffset = 6, TargetOffset = 7 });

            return new List<Component> { aj };
        }

        /// <summary> 線リストに変換する。 </summary>
        public static List<Component> BuildGeometry(this DataRecord ad, bool ae = false) {
            if (Validate(ad, StringTable.Text010(), StringTable.apw())) return null;
            // A schedule that is missing or is not an analysis record gives an empty list, not
            // null. Null is only returned when validation fails.
            if (ad.Schedule == null || !(ad.Schedule is IAnalysisRecord)) return new List<Component>();

            var af = (ad.Schedule as IAnalysisRecord).Result;
            var ah = af.Links.ToList();
            Vector3 ai = ComputeSpanDifference(ad, false);
            Matrix4x4 aj = GetTransform(ad);

            // ae chooses one box with six faces over the merged link bounds; otherwise there is
            // one transformed segment per merged chain.
            return ae ? BuildBoxFaces(ah, aj, ai) : BuildSegments(ah, aj, ai);
        }
        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Region ad) {
            var ae = new List<Component> { (Component)GraphExtensions.ToNode((ITargeted)ad.Primary) };
            // Each secondary is converted recursively through the same Region overload, so nesting
            // follows the region tree.
            ae.AddRange(ad.Secondaries.Select(b => b.ToGroup()));
            return GeometryFactory.CreateCollection(ae);
        }

        /// <summary> 戻り値用の線リストを取得する </summary>
        public static Component ToGroup(this Profile ad) {
            var ae = new List<Component> {
                new ConstraintGroup(ad.Sensor.dFf, null),
                new ConstraintGroup(ad.Reading.dFE, null)
            };

            return GeometryFactory.CreateCollection(ae);
        }

    }
}
