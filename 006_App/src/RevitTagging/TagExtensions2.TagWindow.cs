/*
 * Shows or hides grid bubbles in the active view at the grid end nearest a given point, and opens
 * a window identified by a catalog title. One bubble overload handles plain grids and the other
 * handles multi-segment grids. Both take the document from the first grid in the list, build
 * geometry options tied to the active view, and read each grid's curve as drawn in that view, so
 * the chosen end matches what the user sees. When no active view is found, a status message is set
 * and no bubble changes. The window method reuses an open window with the same title before
 * creating a new one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Autodesk.Revit.UI.Selection;
using App.ElementExport;
using App.Slots;
using App.Strings;
using Sessions;
using SettingsModels;
using TagCommands;
using Fentetor.Data;
using Fentetor.Data.Enums;
using Fentetor.Dialogs;

namespace RevitTagging
{
    using ElementHelpers;
    using KeyHelpers;
    using Options = Autodesk.Revit.DB.Options;

    public static partial class TagExtensions2
    {
        /// <summary>
        /// Displays or hides grid heads/bubbles based on the input control point and boolean flag
        /// </summary>
        static void ShowGridBubbles(this List<Grid> grids, XYZ point, bool show)
        {
            var firstGrid = grids.FirstOrDefault();
            // An empty list has no first grid, so the view stays null and the status-message
            // branch runs.
            var view = (firstGrid?.Document) == null ? null : ActiveViewAccessor.GetActiveView(firstGrid.Document);

            // In case there is no active view:
            if (view == null)
            {
                UiStatus.SetMessage(StringTable.LazyString324());
            }
            else
            {
                // Binding the options to the view returns each curve as the grid appears in that
                // view rather than its full model extent.
                var options = new Options {View = view};
                foreach (var grid in grids)
                {
                    var curve = CurveProvider.GetCurves(grid, options, null, false)?.FirstOrDefault();

                    // In case the grid is not visible in view:
                    if (curve == null)
                        continue;

                    var start = curve.GetEndPoint(0);
                    var end = curve.GetEndPoint(1);

                    // The end closer to the point is chosen, and a tie goes to End1. For example,
                    // a start 2 units away and an end 5 units away give End0.
                    var datumEnd = start.DistanceTo(point) < end.DistanceTo(point) ? DatumEnds.End0 : DatumEnds.End1;

                    if (show)
                        grid.ShowBubbleInView(datumEnd, view);
                    else
                        grid.HideBubbleInView(datumEnd, view);
                }
            }
        }

        /// <summary>
        /// Displays or hides multi-segment grid heads/bubbles based on the input control point and boolean flag
        /// </summary>
        static void ShowGridBubbles(this List<MultiSegmentGrid> grids, XYZ point, bool show)
        {
            var firstGrid = grids.FirstOrDefault();
            var view = (firstGrid?.Document) == null ? null : ActiveViewAccessor.GetActiveView(firstGrid.Document);

            // In case there is no active view:
            if (view == null)
            {
                UiStatus.SetMessage(StringTable.LazyString324());
            }
            else
            {
                var options = new Options { View = view };
                foreach (var multiGrid in grids)
                {
                    // Each segment of a multi-segment grid is its own Grid element, and the bubble
                    // is toggled on one segment only.
                    var segments = multiGrid.GetGridIds().Select(id => multiGrid.Document.GetElement(id)).Cast<Grid>().ToList();
                    var curves = segments.Select(segment => CurveProvider.GetCurves(segment, options, null, false).FirstOrDefault())
                              .ToList();
                    // If any segment has no curve in this view, the whole multi-segment grid is
                    // skipped.
                    if (curves.Any(curve => curve == null))
                        continue;

                    // The starts and ends of all segments are pooled so that joints shared by
                    // neighbouring segments can be recognized.
                    var endPoints = new List<XYZ>();
                    endPoints.AddRange(curves.Select(curve => curve.GetEndPoint(0)));
                    endPoints.AddRange(curves.Select(curve => curve.GetEndPoint(1)));

                    // These hold a running minimum over the free ends of all segments. The closest
                    // free end decides both the segment and which of its ends gets the bubble.
                    var datumEnd = DatumEnds.End0;
                    Grid closestGrid = null;
                    var minDistance = double.MaxValue;

                    for (var i = 0; i < segments.Count; i++)
                    {
                        var curve = curves[i];
                        var start = curve.GetEndPoint(0);
                        // An endpoint that matches exactly one pooled point within 0.0001 matches
                        // only itself, so it is an outer end of the chain rather than a joint
                        // between segments. Only such ends are candidates.
                        if (endPoints.Count(p => p.DistanceTo(start) < 0.0001) == 1)
                        {
                            var startDistance = start.DistanceTo(point);
                            if (startDistance < minDistance)
                            {
                                minDistance = startDistance;
                                closestGrid = segments[i];
                                datumEnd = DatumEnds.End0;
                            }
                        }

                        var end = curve.GetEndPoint(1);
                        if (endPoints.Count(p => p.DistanceTo(end) < 0.0001) == 1)
                        {
                            var endDistance = end.DistanceTo(point);
                            if (endDistance < minDistance)
                            {
                                minDistance = endDistance;
                                closestGrid = segments[i];
                                datumEnd = DatumEnds.End1;
                            }
                        }
                    }

                    if (show)
                        closestGrid.ShowBubbleInView(datumEnd, view);
                    else
                        closestGrid.HideBubbleInView(datumEnd, view);
                }
            }
        }

        public static void OpenTagWindow()
        {
            string title = ViewTypeCatalog.Title;

            // An already open window with this title is brought forward, and a new one is created
            // only when none could be activated.
            if (!WindowRegistry.TryActivate(Fentetor.App.cFe, title))
            {
                var window = new StyleWindow(Fentetor.App.cFe, title);
                Fentetor.App.cFe.ShowWindow(window, false);
            }
        }

    }
}
