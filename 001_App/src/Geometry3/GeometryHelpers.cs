using System;
using System.Collections.Generic;
using System.Linq;
using Diagnostics;
using Geometry;
using Resources;
using Model.Layout; // Workspace, ProjectItem, ProjectItemLink
using App.Geometry;

namespace Geometry3
{
    /// <summary>
    /// Helpers that turn a workspace outline into clipped project items.
    /// </summary>
    public static class GeometryHelpers
    {
        /// <summary>
        /// Merges the discretized outline of the workspace source and clips it with the segments of the source and the given segments
        /// </summary>
        /// <returns>One project item per clipped polyline.</returns>
        public static List<ProjectItem> ComputeBestFit(Workspace mp, List<LineSegment> listApiHostWall, double difThreshold = 1e-6, double simplifyDif = 1e-6)
        {
            //If no workspace has been given then return new list
            if (mp == null)
            {
                // A null workspace yields an empty list after a warning, never null.
                Logger.Warn(StringTable.NullWorkspaceText());
                return new List<ProjectItem>();
            }

            //Segments of the source, each expanded into its parts
            var listOfListsPerHost = GeometryExtensions3.ToSegmentList(mp.Source).SelectMany(b => GeometryExtensions3.ExpandInstrument(b)).Cast<LineSegment>().ToList();
            //Added source segments to a copy of the given segment list
            listApiHostWall = listApiHostWall.Concat(listOfListsPerHost).ToList();

            //Outline merged from the discretized links of the source
            var outline = App.Geometry.GeometryExtensions.MergeChains(
                    GeometryExtensions3.AsLinkList(mp.Source).Select(b => GeometryExtensions2.DiscretizeDynamic(b, difThreshold, 100)).ToList(),
                1e-6)[0];

            // The clip uses the given segments followed by the source segments; the caller's list
            // is left as given.
            var all = App.Geometry.GeometryExtensions.ClipWithBoundaries(outline, listApiHostWall, simplifyDif);

            //Convert clipped polylines to project items
            var listDefinitions = new List<ProjectItem>();
            foreach (var a in all)
            {
                // Each clipped polyline becomes the node of its own item; an empty clip result
                // gives an empty list.
                listDefinitions.Add(new ProjectItem() { Node = a });
            }
            return listDefinitions;
        }
    }
}
