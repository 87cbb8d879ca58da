using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.UI;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementTagExport;
using Geometry;
using Resources;
using RevitExtensions;
using Routing;
using RevitElementExtensions = RevitExtensions.ElementExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {



        public static bool IsSpatialOrCurtainWall(this Element element)
        {
            if (element is SpatialElement) return true;

            return element is Wall wall && wall.WallType.Kind == WallKind.Curtain;
        }

        public static Element GetTaggedElement(this IndependentTag tag, out Transform transform)
        {
            transform = null;

            if (tag.IsOrphaned) return null;

            var listOfElementRef = tag.GetTaggedElementIds().ToList();
            // Only the first reference with a positive link instance id is resolved, through the
            // linked document. When none has one, the result falls back to the first local tagged
            // element, and transform stays null.
            foreach (var cur in listOfElementRef)
            {
                if (RevitElementExtensions.GetIntegerId(cur.LinkInstanceId) <= 0) continue;
                if (!(tag.Document.GetElement(cur.LinkInstanceId) is RevitLinkInstance curLink)) continue;
                var curLinkDoc = curLink.GetLinkDocument();
                transform = curLink.GetTotalTransform();
                return curLinkDoc.GetElement(cur.LinkedElementId);
            }

            return tag.GetTaggedLocalElements().FirstOrDefault();
        }



        public static XYZ GetLeaderAnchorPoint(this IndependentTag tag, XYZ origin, View activeView)
        {
            // Free-ended leaders already carry an explicit end point, so the tagged element's
            // geometry isn't consulted.
            if (tag.HasLeader && tag.LeaderEndCondition == LeaderEndCondition.Free) return GetLeaderEndPoint(tag);

            XYZ tagLeaderPt = null;
            var element = tag.GetTaggedElement(out var transform);
            if (element != null)
            {
                if (element.Location is LocationCurve locationCurve)
                {
                    //Get the location curve, account for any existing linked transform, and project the origin point onto the curve
                    var curve = locationCurve.Curve;
                    if (transform != null)
                        curve = curve.CreateTransformed(transform);
                    // When there is an elbow, it is projected rather than the tag origin, so the
                    // anchor lines up with the last leader segment.
                    var startingPoint = GetLeaderElbowPoint(tag) ?? origin;
                    var intersAndResult = curve.Project(startingPoint);
                    if (intersAndResult != null)
                    {
                        tagLeaderPt = intersAndResult.XYZPoint;
                    }
                }
                else
                {
                    var box = element.get_BoundingBox(activeView);
                    if (box == null) return null;
                    // The bounding box comes from the host view but is taken in the element's own
                    // document coordinates, so the link transform is applied after taking the
                    // midpoint.
                    tagLeaderPt = (box.Min + box.Max) * 0.5; //mid point
                    if (transform != null)
                        tagLeaderPt = transform.OfPoint(tagLeaderPt);
                }
            }

            // Returns null when the tagged element can't be found or the curve projection fails.
            return tagLeaderPt;
        }






        public static List<ElementId> GetTaggedLocalElementIds(this IndependentTag tag)
        {
            List<ElementId> result = new List<ElementId>();
            result = tag.GetTaggedLocalElementIds().ToList();

            return result;
        }

        public static List<Reference> GetTaggedReferenceList(this IndependentTag tag)
        {
            return tag.GetTaggedReferences().ToList();
        }

    }
}
