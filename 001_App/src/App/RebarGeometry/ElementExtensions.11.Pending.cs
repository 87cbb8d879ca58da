// Members of ElementExtensions.11.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using App.Geometry;
using App.Settings;
using Configuration2;
using Diagnostics;
using ElementTagExport;
using Filters;
using Geometry;
using Resources;
using RevitExtensions;
using Diagram.Model;
using Routing;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;
using System;
using System.Collections.Generic;
using System.Linq;
using UnitConversions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static List<Segment2> BuildTagGroups(this ChangeSets coll, IExportSettings settings, double elevation, List<ElementKey2> types, ModelGroups family, ExportOptions _13)
        {
            var plane = settings.Profile.Left;
            var movers = new List<Segment2>();
            var tagDirections = FilterTagGroups(coll.Tags, settings, types, family.Frames.Cast<Network2>().ToList());

            foreach (var tag in tagDirections)
            {
				// The category of the first element decides the options for the whole group, so
				// the group must hold at least one element.
				var cat = (Autodesk.Revit.DB.BuiltInCategory)tag.Elements.First().Category.Id.GetIntegerId();
                if (!(WrapElementForCategory(tag.Settings, cat, settings) is DefaultOptions info))
                    continue;

                // Walls whose normal lies within this angle of the profile border are skipped.
                var checkHeight = DoubleUnitExtensions.ConvertAngle5To14(1.0);

                var hostCalcs = new List<PathSegment>();
                for (var j=0; j<tag.Elements.Count; j += 1)
                {
                    var host = tag.Elements[j];
                    // Elements and Blocks are indexed together and must be the same length and
                    // order.
                    var calc = tag.Blocks[j];
                    if (host == null)
                        continue;

                    if (host is Autodesk.Revit.DB.Wall && settings.Profile.IsVisible)
                    {
                        var wallNormal = GetBoundaryPoint(host, settings);
                        if (wallNormal != null)
                        {
                            var polarAngle = wallNormal.UnitEdgeVector(1e-6).AcuteVectorAngle(settings.Profile.Border);
                            if (polarAngle < checkHeight)
                                continue;
						}
                    }

                    var hostCalc = new PathSegment { Kind = GetSpatialKind(host), Block = calc, };
                    ViewTagExtensions.AssignSource(hostCalc, host, GetLinkInstanceId(host, settings));
                    var faces = GetTaggableFaces(host, settings);

                    if (!faces.Any())
                    {
                        hostCalc.Anchor =
                            (host.Location as Autodesk.Revit.DB.LocationPoint)?.Point.XyzToPointData()
                            .ProjectPointOntoPlane(plane);
                        if (hostCalc.Anchor == null)
                            continue;

						hostCalc.IsClosed = false;
                        // Hosts without taggable faces get a square area around their location
                        // point, three times the largest item dimension on each side. Hosts
                        // without a point location are skipped.
                        var distanceFromLeaderForSafetyMin = 3.0 * calc.Items.Select(x => x.MaxDimension).Max();
                        var rect = hostCalc.Anchor.GetOutlinePoints(distanceFromLeaderForSafetyMin,
                            distanceFromLeaderForSafetyMin, settings.Profile);
                        var boundary = new Polyline { Corners = rect }.CloseLoop(1e-6);
                        hostCalc.Handles.Add(new(boundary, new()));
                        hostCalc.Markers = hostCalc.Handles;
                        var alignedBB = hostCalc.Markers.Select(x => x.BoundsOfMesh()).ToList().BoundsOfBoxes();
                        hostCalc.Brush = new ExtendedNetwork
                        {
                            Source = alignedBB
                        };
                    }
                    else
                    {
                        var boundaries = BuildFaceLoops(faces, settings, elevation, _13);
                        if (!boundaries.Any())
                            continue;

                        var potentialPath = new List<Autodesk.Revit.DB.XYZ>();
                        var tempPaths = new List<Vector3D>();
                        foreach (var face in faces)
                        {
                            var box = face.GetBoundingBox();
                            var midPoint = (box.Min + box.Max) / 2.0;
                            tempPaths.Add(face.Evaluate(midPoint).XyzToPointData());
                            // Every host bounding box corner is added once per face. Corners are
                            // moved by the transform stored for the host's document path when one
                            // exists, so linked elements land in host coordinates.
                            var bbox = host.get_BoundingBox(settings.Profile.ActiveView);
                            var allPoints = bbox.GetBoxCornerPoints();

                            if (settings.TransformsByName.TryGetValue(host.Document.PathName, out var matrix))
                            {
                                allPoints = allPoints.Select(a => matrix.OfPoint(a)).ToList();
                            }

                            potentialPath.AddRange(allPoints);
                        }

                        hostCalc.Brush = new ExtendedNetwork
                        {
                            Source = potentialPath.Select(p => p.XyzToPointData().ProjectPointOntoPlane(plane)).ToList().BoundsOfBoxes()
                        };
                        // The anchor is the centroid of the face midpoints, projected onto the
                        // profile plane.
                        var renderPath = tempPaths.PointCentroid();

                        hostCalc.Anchor = renderPath.ProjectPointOntoPlane(plane);
                        hostCalc.Joint = new() { Location = renderPath, Normal = Vector3.UnitZ };
                        hostCalc.Handles = boundaries.Select(x => x.RebaseSolid(hostCalc.Joint)).ToList();
                        hostCalc.Markers = boundaries.Select(x => x.RebaseSolid(plane)).ToList();
                    }

                    hostCalcs.Add(hostCalc);
                }

                var heightMover = new Segment2 { Items2 = hostCalcs, Source = info };
				movers.Add(heightMover);
            }
            return movers;
        }

}
}
