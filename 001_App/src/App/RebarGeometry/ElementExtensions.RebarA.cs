using System.Collections.Generic;
using Autodesk.Revit.DB;
using App.Geometry;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using RevitExtensions;
using Curve2 = Geometry.Curve2;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        /// <summary>
        /// The export kind of each element that BuildCache hands to the view export (written from
        /// that caller; guess: the three lists mark, in their order, the kinds Kind0 to Kind2 that
        /// GeometryExportContext.CreateElementRecord reads: segments, connections, extended
        /// networks). A later mark replaces an earlier one.
        /// </summary>
        /// <summary>
        /// The direction of a run (a pipe or cable tray on a location line) in the view plane, as
        /// MergeAdjacentGroups rebases the same runs (written from GroupElementsRecursive, which
        /// groups runs by it within an angle).
        /// </summary>
        public static Vector3 GetDirection(this BundleContext context, Element element)
        {
            var segment = GeometryExtensions2.RebaseSegment(ElementConverters.ToLineSegment((element.Location as LocationCurve).Curve as Line), context.Profile.Left);
            return GeometryExtensions3.UnitEdgeVector(segment, 1e-6);
        }

        /// <summary>
        /// A profile curve turned about the Y or Z axis through the origin (written from
        /// GetSymbolProfile, which centres a framing profile on the origin first); the curve's own
        /// RotateAroundAxis overload is picked by its runtime type.
        /// </summary>
        private static Curve2 RotateAboutY(this Curve2 curve, double angle)
        {
            return (Curve2)GeometryExtensions2.RotateAroundAxis((dynamic)curve, Vector3D.Zero, Vector3.UnitY, angle);
        }

        private static Curve2 RotateAboutZ(this Curve2 curve, double angle)
        {
            return (Curve2)GeometryExtensions2.RotateAroundAxis((dynamic)curve, Vector3D.Zero, Vector3.UnitZ, angle);
        }

        private sealed class ElementIndex
        {
            public Dictionary<ElementId, SharedKindG> StatusByElement;

            internal void MarkStatusOk(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind0;
            }

            internal void MarkStatusWarning(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind1;
            }

            internal void MarkStatusError(Element element)
            {
                StatusByElement[element.Id] = SharedKindG.Kind2;
            }
        }
    }
}
