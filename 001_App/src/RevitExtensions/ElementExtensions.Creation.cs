// The members of ElementExtensions that element creation (RevitHelpers2: family placement, views,
// sheets, shared parameters) and the host conversions (RevitUtilities) call, moved unchanged out of the numbered ElementExtensions files so
// that they build before the rest of the class.
using System;
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagnostics;
using Resources;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static RevitLinkInstance FindLinkInstanceByName(this Document document, string linkName)
        {
            if (document == null)
            {
                Logger.LogError(StringTable.NullSearchDocumentMessage());
                return null;
            }

            if (string.IsNullOrWhiteSpace(linkName))
            {
                return null;
            }

            List<ElementId> linkInstanceIds = GetLinkInstanceIds(document, linkName, true, null);
            if (linkInstanceIds.Count > 1)
            {
                Logger.LogWarning(StringTable.MultipleLinksMessagePrefix() + linkName + StringTable.MultipleLinksMessageInfix() + document.Title + StringTable.Text166());
            }

            if (linkInstanceIds.Count != 0)
            {
                // When several links share the name, the first id is used after the warning is
                // logged.
                return document.GetElement(linkInstanceIds[0]) as RevitLinkInstance;
            }

            return null;
        }

        /// <summary>
        /// Gathers loose faces plus the faces of every solid. Null geometry gives null, not an
        /// empty list.
        /// </summary>
        public static List<Face> GetFaces(this Element element, Autodesk.Revit.DB.Options geoOptions, Options.ConfigRoot dic3Contents = null)
        {
            var geoEles = GetElementGeometry(element, geoOptions, dic3Contents);
            if (geoEles == null) return null;
            var faces = geoEles.OfType<Face>().ToList();
            foreach (var so in geoEles.OfType<Solid>().Where(g => g.Faces != null))
            {
                foreach (Face f1 in so.Faces)
                {
                    faces.Add(f1);
                }
            }
            return faces;
        }

        public static Double DistanceToPlane(this Plane ba, XYZ bb)
        {
           // Normal is taken as unit length, so this is the unsigned perpendicular distance.
           return Math.Abs(ba.Normal.DotProduct(bb - ba.Origin));
        }

        public static ViewFamilyType FindViewFamilyType(this Document doc, ViewFamily viewFamily)
        {
            // Returns the first family type of the requested family, or null if the document has
            // none.
            return new FilteredElementCollector(doc)
                .OfClass(typeof(ViewFamilyType))
                .Cast<ViewFamilyType>()
                .FirstOrDefault(vft => vft.ViewFamily == viewFamily);
        }

        /// <summary>
        /// Compares the text with the localized label of every group. The first match wins, and
        /// INVALID is returned when no label matches.
        /// </summary>
        public static BuiltInParameterGroup ParseParameterGroup(this string label )
        {
            BuiltInParameterGroup result = BuiltInParameterGroup.INVALID;

            foreach (BuiltInParameterGroup p_group in Enum.GetValues(typeof(BuiltInParameterGroup)))
            {
                if (LabelUtils.GetLabelFor(p_group) == label)
                {
                    result = p_group;

                    break;
                }
            }

            return result;
        }

        public static string GetParameterGroupLabel(this BuiltInParameterGroup group)
             => LabelUtils.GetLabelFor(group);

        public static BuiltInParameterGroup GetParameterGroup(this Definition definition)
        {
            return definition.ParameterGroup;
        }

        public static CategorySet CreateBoundParameterCategorySet(this Document document)
        {
            CategorySet categories = document.Application.Create.NewCategorySet();
            foreach (Category cat in document.Settings.Categories)
            {
                // Only categories that accept bound parameters are included, because binding a
                // parameter to any other category is not allowed.
                if (cat.AllowsBoundParameters)
                    categories.Insert(cat);
            }

            return categories;
        }

        public static string GetStringBuiltInParameter(this Element element, BuiltInParameter parameter)
        {
            return GetParameterDisplayValue(element.get_Parameter(parameter));
        }

        /// <summary>
        /// Takes the first closed counterclockwise loop as the outline. If none qualifies, it takes
        /// the loop whose tessellated XY polygon has the largest area, measured with tolerance
        /// 1e-6. A face with no loops gives null.
        /// </summary>
        public static CurveLoop GetOuterCurveLoop(this PlanarFace planarFace)
        {
            var faceContext = new FaceLoopContext { Face = planarFace };
            var curveLoops = faceContext.Face.GetEdgesAsCurveLoops().ToList();
            var outlineCurveLoop = curveLoops.FirstOrDefault(faceContext.IsClosedCounterclockwise);
            if (outlineCurveLoop == null) //If no CounterClockwise CurveLoops found,
            {
                // Starting from MinValue lets even a zero-area loop be chosen, so some loop is
                // returned whenever one exists.
                var maxArea = double.MinValue;
                foreach (var cl in curveLoops)
                {
                    var xys = new List<Geometry.Vector3D>();
                    foreach (var c in cl) xys.AddRange(c.Tessellate().Select(x => x.ToXY()));
                    var area = App.Geometry.GeometryExtensions3.Area((Geometry.Contour)new Geometry.Polyline { Corners = xys }, 1e-06);
                    if (area > maxArea)
                    {
                        maxArea = area;
                        outlineCurveLoop = cl;
                    }
                }
            }
            return outlineCurveLoop;
        }

        private sealed class FaceLoopContext
        {
            public Autodesk.Revit.DB.PlanarFace Face;
            public FaceLoopContext() {
            }
            /// <summary>
            /// Keeps only closed loops that turn counterclockwise about the face normal. Open loops
            /// are rejected before orientation is tested.
            /// </summary>
            internal bool IsClosedCounterclockwise(Autodesk.Revit.DB.CurveLoop ba) => !ba.IsOpen() && ba.IsCounterclockwise(this.Face.FaceNormal);
        }
    }
}
