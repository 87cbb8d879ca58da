using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Events;
using Autodesk.Revit.UI.Events;

using App.Codes;
using App.ElementExport;
using App.Strings;
using CategoryEditor;
using CurveHelpers;
using DocAnnotations;
using Documentation;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;
using SettingsModels;
using VectorConverter = ElementHelpers.VectorConverter;
using ViewHelper = App.RebarGeometry.ElementExtensions;
using LineProjector = RevitElementFactory.ElementCreationExtensions;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {

        /// <summary>
        /// Create the two diagonals of a cross centred on the given point.
        /// </summary>
        private static List<Line> CreateCrossLines(this XYZ center, XYZ right, XYZ up)
        {
            XYZ topRight = center + right + up;
            XYZ bottomLeft = center - right - up;
            // The two diagonals meet at the center; for right (0.5,0,0) and up (0,0.5,0) at the
            // origin they run from (0.5,0.5) to (-0.5,-0.5) and from (-0.5,0.5) to (0.5,-0.5).
            Line first = Line.CreateBound(topRight, bottomLeft);
            XYZ topLeft = center - right + up;
            XYZ bottomRight = center + right - up;
            Line second = Line.CreateBound(topLeft, bottomRight);
            return new List<Line>() { first, second };
        }

        /// <summary>
        /// Preview the outline of a bounding box with detail lines.
        /// </summary>
        public static DetailCurveArray PreviewBoundingBox(this Document doc, BoundsInfo bounds, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            // The box is drawn flat: the two generated corners are placed at Z = 0 while min and
            // max keep their own Z. For example, min (0,0) and max (4,2) give corners (0,2) and
            // (4,0).
            Candidate min = bounds.GetMin();
            Candidate max = bounds.GetMax();
            Candidate minMaxCorner = new Candidate();
            minMaxCorner.SetX(min.GetX());
            minMaxCorner.SetY(max.GetY());
            minMaxCorner.SetZ(0d);
            Candidate maxMinCorner = new Candidate();
            maxMinCorner.SetX(max.GetX());
            maxMinCorner.SetY(min.GetY());
            maxMinCorner.SetZ(0d);
            GeometrySketch outline = new GeometrySketch();
            // The first point is repeated at the end so the polyline closes the rectangle.
            outline.SetPoints(new List<Candidate>() { min, minMaxCorner, max, maxMinCorner, min });
            return PreviewPolyline(doc, outline, view, needTransaction);
        }

        [ParamDoc("doc", "The current Revit document.")]
        [ParamDoc("curve", "A curve whose geometry we want to see in the active view.")]
        [ParamDoc("needTransaction", "Define whether we need a transaction when creating the detail curve.")]
        [ReturnDoc("detailCurve", "A detail curve in the active view to help preview a curve's geometry.")]
        public static DetailCurve PreviewCurve(this Document doc, Curve curve, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            if (curve == null)
                return null;
            // The tangent at the middle of the curve's normalized parameter range is used as its
            // direction; this is a single sample, so only that point is tested for lying flat.
            XYZ direction = curve.ComputeDerivatives(0.5, false).BasisX;
            // Only curves lying in a horizontal plane can be drawn.
            if (Math.Abs(direction.Z) > 1e-06)
                return null;
            // Callers already inside an open transaction pass false; starting a nested Transaction
            // there would fail.
            if (needTransaction)
            {
                using (Transaction transaction = new Transaction(doc, StringTable.LazyString341()))
                {
                    transaction.Start();
                    DetailCurve detailCurve = doc.Create.NewDetailCurve(view, curve);
                    transaction.Commit();
                    return detailCurve;
                }
            }
            return doc.Create.NewDetailCurve(view, curve);
        }

        public static DetailCurveArray PreviewCurveList(this Document doc, List<GeometryCurve> curves, View view = null, bool needTransaction = true)
        {
            return PreviewCurveList(doc, curves.Select(c => c.ToLine()).ToList(), view, needTransaction);
        }

        [ParamDoc("doc", "The current Revit document.")]
        [ParamDoc("lines", "A set of lines whose geometry we want to see in the active view.")]
        [ParamDoc("needTransaction", "Whether to open a new transaction when creating elements.")]
        [ReturnDoc("detailCurveArray", "Detail lines in the active view to help preview a set of lines' geometry.")]
        public static DetailCurveArray PreviewCurveList(this Document doc, List<Line> lines, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            // An empty list returns null rather than an empty array, so callers must handle null.
            if (!lines.Any())
                return null;
            CurveArray curveArray = new CurveArray();
            // Project the lines onto the view plane.
            Plane viewPlane = Plane.CreateByNormalAndOrigin(view.ViewDirection, view.Origin);
            foreach (Line line in lines)
            {
                Line projected = LineProjector.FixHeight(line, viewPlane);
                // Lines that project to nothing, such as lines parallel to the view direction, are
                // skipped.
                if (projected != null)
                    curveArray.Append(projected);
            }
            if (needTransaction)
            {
                using (Transaction transaction = new Transaction(doc, StringTable.LazyString342()))
                {
                    transaction.Start();
                    DetailCurveArray detailCurves = doc.Create.NewDetailCurveArray(view, curveArray);
                    transaction.Commit();
                    return detailCurves;
                }
            }
            return doc.Create.NewDetailCurveArray(view, curveArray);
        }

        [ParamDoc("doc", "The current Revit document.")]
        [ParamDoc("locPoint", "Location of the point to preview.")]
        [ParamDoc("needTransaction", "Whether to open a new transaction when creating elements.")]
        [ReturnDoc("detailCurveArray", "Detail curves in the active view to help preview a point's location.")]
        public static DetailCurveArray PreviewPoint(this Document doc, Candidate locPoint, View view = null, bool needTransaction = true)
        {
            // A null point returns null before the view is resolved.
            if (locPoint == null)
                return null;
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            // Each arm of the cross extends 0.5 along the view's right and up axes in internal
            // units, so the cross fits a 1 by 1 square facing the viewer.
            XYZ right = view.RightDirection * 0.5;
            XYZ up = view.UpDirection * 0.5;
            XYZ center = VectorConverter.ToXyz(locPoint);
            return PreviewCurveList(doc, CreateCrossLines(center, right, up), view, needTransaction);
        }

        /// <summary>
        /// Preview each point with a small cross in the view.
        /// </summary>
        public static DetailCurveArray PreviewPoints(this Document doc, List<Candidate> points, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            XYZ right = view.RightDirection * 0.5;
            XYZ up = view.UpDirection * 0.5;
            List<Line> lines = points
                .SelectMany(p => CreateCrossLines(VectorConverter.ToXyz(p), right, up))
                .ToList();
            return PreviewCurveList(doc, lines, view, needTransaction);
        }
        [In("doc",  "The current Revit document.")]
        [In("pLine", "A polyline whose geometry we want to see in the active view.")]
        [In("needTransaction", "Whether to open a new transaction when creating elements.")]
        [Out("detailCurveArray", "Detail curves in the active view to help preview a polyline' geometry.")]
        public static DetailCurveArray PreviewPolyline(
            this 
            Document doc, 
            GeometrySketch pLine, 
            Autodesk.Revit.DB.View view = null, 
            bool needTransaction = true)
        {
            if (view == null) view = ViewHelper.GetActiveView(doc);
            // Segments of length 0.000780368637062501 or less are dropped, so degenerate or
            // near-zero pieces of the polyline never become detail lines.
            var lines = CurveMeasures.GetLines(pLine).Where(line => CurveMeasures.GetLength(line) > 0.000780368637062501).Select(line => VectorConverter.ToRevit(line)).ToList();
           
            return doc.PreviewCurveList(lines, view, needTransaction);
        }

        public static List<DetailCurveArray> PreviewPolylines(this Document doc, List<GeometrySketch> pLines, Autodesk.Revit.DB.View view = null, bool needTransaction = true)
        {
            if (view == null) view = ViewHelper.GetActiveView(doc);
            var detailCurveArrays = new List<DetailCurveArray>();
            // An empty list returns before any transaction is opened, so no empty transaction is
            // committed.
            if (!pLines.Any()) return detailCurveArrays;
            if (needTransaction)
            {
                using (Transaction t = new Transaction(doc, StringTable.LazyString342()))
                {
                    t.Start();
                    // Each polyline is previewed with needTransaction false, so all of them share
                    // the single outer transaction rather than each trying to open its own.
                    pLines.ForEach(polyLine => { detailCurveArrays.Add(doc.PreviewPolyline(polyLine, view, false)); });
                    t.Commit();
                }
            }
            else
                pLines.ForEach(polyLine => { detailCurveArrays.Add(doc.PreviewPolyline(polyLine, view, false)); });

            return detailCurveArrays;
        }
    }
}
