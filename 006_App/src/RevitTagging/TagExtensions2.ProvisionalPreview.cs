/*
 * Draws provisional tag geometry as detail curves in a Revit view and deletes a batch's preview
 * curves. PreviewProvisionalTags turns each tag's segments into lines and hands them to
 * PreviewCurveList. DeleteTagPreview calls it, collects the returned element ids and deletes them.
 * Both methods either open their own transaction or work inside the caller's, as needTransaction
 * says.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Reflection;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using Autodesk.Revit.UI;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using App.Model;
using App.Slots;
using App.Strings;
using CollectionTools;
using CurveHelpers;
using DocAnnotations;
using ElementHelpers;
using ElementModel;
using GeometryModel;
using ItemOperations;
using ScheduleModel;
using Sessions;
using SettingsModels;
using ViewTools;
using WebModels;
using WebTools;

namespace RevitTagging
{
    public static partial class TagExtensions2
    {
        [In("doc",  "The current Revit document.")]
        [In("tags",  "ProvisionalTags whose geometry we want to preview in the active view.")]
        [In("needTransaction", "Define whether we need a transaction when creating preview detail curves.")]
        [Out("detailCurveArray", "Detail curves in the active view to help preview a provisional tag' geometry.")]
        public static DetailCurveArray PreviewProvisionalTags(
            this 
            Document doc, 
            List<TagElement> tags, 
            Autodesk.Revit.DB.View view = null, 
            bool needTransaction = true)
        {
            // A null view falls back to the document's active view.
            if (view == null) view = ViewHelper.GetActiveView(doc);
            var lines = new List<Line>();
            foreach (var tag in tags)
            {
                if (tag.GetBrokenLines().Any())
                {
                    // Tags that have broken lines are previewed separately, following the same
                    // needTransaction choice, and their curves are not part of the returned array. Only frame
                    // and polyline segments of tags without broken lines are collected into it.
                    doc.PreviewProvisionalTags(tag.GetBrokenLines(), view, needTransaction);
                }
                else
                {
                    // The tag's polylines come first, followed by the GetFrameUL and GetFrameBR
                    // curves, so one loop handles all of them.
                    var polyLines = new List<GeometryCurve>(tag.GetPolylines().GetPolylines())
                    {
                        tag.GetPolylines().GetFrameUL(),
                        tag.GetPolylines().GetFrameBR()
                    };
                    foreach (var polyline in polyLines)
                    {
                        // Null curves and curves whose length is not above the threshold are
                        // skipped. For example, a zero-length frame segment never becomes a Line.
                        if (polyline != null && CurveMeasures.GetLength(polyline) > 0.000780368637062501)
                        {
                            lines.Add(VectorConverter.GetLine(polyline));
                        }
                    }
                }
            }
            // Lines gathered from every tag without broken lines are drawn in one call, even when
            // the list is empty.
            return doc.PreviewCurveList(lines, view, needTransaction);
        }

        public static void DeleteTagPreview(this Document doc, TagBatch res, bool needTransaction = true)
        {
            // A null batch, or a batch with no provisional tags, leaves the document untouched.
            if (res == null || !res.GetProvisionalTags().Any()) return;
            // If the stored id does not resolve to a View, the cast yields null and the preview
            // falls back to the active view.
            var view = doc.GetElement(VectorConverter.ToElementId(res.GetViewId())) as Autodesk.Revit.DB.View;
            // The preview geometry is created first so its element ids can be collected and
            // deleted. When needTransaction is false, both steps run inside the caller's
            // transaction.
            var detailCurveArray = doc.PreviewProvisionalTags(res.GetProvisionalTags(), view, needTransaction);
            // A null array means there are no curve ids to delete.
            if (detailCurveArray == null) return;
            var elementIds = new List<ElementId>();
            foreach (Element element in detailCurveArray)
            {
                elementIds.Add(element.Id);
            }
            // The deletion runs in the caller's open transaction and skips the one below.
            if (!needTransaction)
            {
                doc.Delete(elementIds);
                return;
            }

            // Revit needs an open transaction to delete elements, so one is started here and
            // committed right after.
            using (var t = new Transaction(doc, StringTable.LazyString343()))
            {
                t.Start();
                doc.Delete(elementIds);
                t.Commit();                
            }
        }

    }
}
