/*
 * Collects geometry from context groups, clash items or references and hands it to the shared
 * preview helpers, which draw it as detail curves in a view. Each method falls back to the
 * document's active view when none is given and passes needTransaction straight through, so the
 * caller decides whether curve creation runs inside its own transaction. The first method keeps
 * whole sketches for PreviewPolylines, while the other two flatten everything into Line lists for
 * PreviewCurveList.
 */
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
using Documentation;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using KeyHelpers;
using ScheduleModel;
using Sessions;
using SettingsModels;
using TagLayout;
using Views;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        /// <summary>
        /// Preview the outlines of the given context groups with detail lines.
        /// </summary>
        public static List<DetailCurveArray> PreviewContextElements(this Document doc, List<ContextGroup> contextGroups, View view = null, bool needTransaction = true)
        {
            // A null view means "draw in whatever view is active"; the other two methods use the
            // same fallback.
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            List<GeometrySketch> sketches = new List<GeometrySketch>();
            foreach (ContextGroup group in contextGroups)
            {
                foreach (ContextPart part in group.GetParts())
                {
                    // For each part the outline is added before its openings, so the flat list
                    // follows group order, then part order, then outline before openings.
                    sketches.Add(part.GetOutline());
                    sketches.AddRange(part.GetOpenings());
                }
            }
            // Sketches are passed whole rather than split into segments, which is why this method
            // returns a list of curve arrays instead of one array.
            return PreviewPolylines(doc, sketches, view, needTransaction);
        }

        [ParamDoc("doc", "The current Revit document.")]
        [ParamDoc("contextElems", "ContextElements whose geometry we want to preview in the active view.")]
        [ParamDoc("needTransaction", "Define whether we need a transaction when creating preview detail curves.")]
        [ReturnDoc("detailCurveArray", "Detail curves in the active view to help preview some ContextElements' geometry.")]
        public static DetailCurveArray PreviewContextGeometry(this Document doc, List<ClashItem> contextElems, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            List<Line> lines = new List<Line>();
            foreach (ClashItem item in contextElems)
            {
                // Only curves that pass IsLine are kept; arcs and other non-line curves are left
                // out of the preview.
                item.GetCurves().Where(c => c.IsLine()).ToList().ForEach(c => lines.Add(c.ToLine()));
                List<GeometrySketch> sketches = item.GetOutlines()
                    .Concat(item.GetOpenings())
                    .Concat(item.GetSections())
                    .ToList();
                foreach (GeometrySketch sketch in sketches)
                {
                    // Outlines, openings and sections are split into segments, and again only the
                    // straight segments are kept.
                    List<GeometryCurve> segments = CurveMeasures.GetSegments(sketch);
                    List<Line> sketchLines = segments.Where(c => c.IsLine()).Select(c => c.ToLine()).ToList();
                    lines.AddRange(sketchLines);
                }
            }
            return PreviewCurveList(doc, lines, view, needTransaction);
        }

        /// <summary>
        /// Preview the edges of the given references, skipping edges shorter than Revit's short curve tolerance.
        /// </summary>
        public static DetailCurveArray PreviewFaceEdges(this Document doc, List<ReferenceBase> references, View view = null, bool needTransaction = true)
        {
            if (view == null)
                view = ViewHelper.GetActiveView(doc);
            List<Line> lines = new List<Line>();
            // The tolerance is converted out of Revit internal units with the length spec so it
            // can be compared with the GetLength values below.
            double threshold = VectorConverter.FromInternalUnits(doc.Application.ShortCurveTolerance, SpecTypeId.Length);
            foreach (ReferenceBase item in references)
            {
                // The comparison is strict, so an edge exactly at the tolerance is skipped; unlike
                // the clash-item method there is no IsLine filter here.
                item.GetEdges().Where(c => c.GetLength() > threshold).ToList().ForEach(c => lines.Add(c.ToLine()));
                // Sketch segments are filtered by the same threshold as the edges before being
                // converted to lines.
                item.GetSketches().ForEach(sketch => CurveMeasures.GetSegments(sketch)
                    .Where(c => c.GetLength() > threshold)
                    .ToList()
                    .ForEach(c => lines.Add(c.ToLine())));
            }
            return PreviewCurveList(doc, lines, view, needTransaction);
        }

    }
}
