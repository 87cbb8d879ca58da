/*
 * Groups contacts, regions and closed polylines whose shapes are alike, using the clustering
 * routines of ConformerClusterer. The contact overloads turn each contact into a one-value or
 * two-value sample and map the cluster result back onto the contacts. The region and polyline
 * overloads first drop invalid inputs, then split the rest into buckets of equal point count and
 * cluster each bucket on its own, by distance tolerance or by a target group count. Each bucket's
 * result goes through a Collect helper, which appends to shared output lists so cluster numbers
 * keep counting up across buckets. The returned triple holds member lists, per-member outlines
 * snapped to their cluster's shape, and one centred outline per cluster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using App.Tracks;
using Diagnostics;
using Configuration;
using Records4;
using SeriesAnalysis;
using App.Geometry;
using App.Contracts3;
using Resources;

namespace Geometry.Offsetting
{
    public static class PersistenceExtensions
    {
        #region input <- outline
  

        /// <summary>
        /// Each contact becomes a one-record sample built from its length, so contacts are grouped
        /// by length alone. A null or empty list, or any null element, yields an empty pair. The
        /// weighted clustering gets half the tolerance, and a second value of tolerance / 1000.
        /// With the default 0.001 these are 0.0005 and 0.000001.
        /// </summary>
        public static PairHolder<List<List<Contact>>, List<MeasurementSet>> ClusterPoints(this List<Contact> contacts, double tolerance = 0.001)
        {
            if (Cloner.IsNullOrEmpty(contacts, StringTable.Text010(), StringTable.ClusterPointsCaller()) || contacts.Any(_ => _ == null))
            {
                return new PairHolder<List<List<Contact>>, List<MeasurementSet>>();
            }

            var samples = contacts.Select(_ => SeriesFactory.ToSeries(Sections.ShapeExtensions.GetLength(_), StringTable.LengthSeriesName()))
                .Select(_ => SeriesFactory.ToSample(new List<SeriesRecord> { _ }))
                .ToList();

            var result = ConformerClusterer.ClusterWeighted(samples, new List<double> { tolerance / 2 }, new SessionState(), tolerance / 1000.0);

            return ConformerClusterer.BuildClusterResults(contacts, result.First, result.Second);
        }


        /// <summary>
        /// Samples the point at the given ratio along each contact's segment and clusters on its Z
        /// value only. A ratio outside [0, 1] is logged and gives an empty pair. Null input is
        /// handled the same way as in ClusterPoints.
        /// </summary>
        public static PairHolder<List<List<Contact>>, List<MeasurementSet>> ClusterPointsBounded(this List<Contact> contacts, double tolerance = 0.001, double ratio = 0.5)
        {
            if (Cloner.IsNullOrEmpty(contacts, StringTable.Text010(), StringTable.ClusterPointsBoundedCaller()) || contacts.Any(_ => _ == null))
            {
                return new PairHolder<List<List<Contact>>, List<MeasurementSet>>();
            }

            if (ratio < 0 || ratio > 1)
            {
                Logger.Error(StringTable.RatioOutOfRangeMessage());
                return new PairHolder<List<List<Contact>>, List<MeasurementSet>>();
            }
            var samples = contacts.Select(_ => GeometryExtensions3.PointAtParameterDynamic(Sections.ShapeExtensions.AsSegment(_), ratio))
                .Select(_ => SeriesFactory.ToSample(new List<double> { _.Z }, StringTable.HeightSeriesName()))
                .ToList();

            var result = ConformerClusterer.ClusterWeighted(samples, new List<double> { tolerance / 2 }, new SessionState(), tolerance / 1000.0);

            return ConformerClusterer.BuildClusterResults(contacts, result.First, result.Second);
        }


        /// <summary>
        /// Like ClusterPointsBounded, but the sample is the point's X and Y. The full tolerance is
        /// passed rather than half of it, and the state object is a WriterState instead of a
        /// SessionState.
        /// </summary>
        public static PairHolder<List<List<Contact>>, List<MeasurementSet>> ClusterPointsScaled(this List<Contact> contacts, double tolerance = 0.001, double ratio = 0.5)
        {
            if (Cloner.IsNullOrEmpty(contacts, StringTable.Text010(), StringTable.ClusterPointsScaledCaller()) || contacts.Any(_ => _ == null))
            {
                return new PairHolder<List<List<Contact>>, List<MeasurementSet>>();
            }

            if (ratio < 0 || ratio > 1)
            {
                Logger.Error(StringTable.RatioOutOfRangeMessage());
                return new PairHolder<List<List<Contact>>, List<MeasurementSet>>();
            }

            var samples = contacts.Select(_ => GeometryExtensions3.PointAtParameterDynamic(Sections.ShapeExtensions.AsSegment(_), ratio))
                .Select(_ => SeriesFactory.ToSample(new List<double> { _.X, _.Y }, StringTable.PlanSeriesName()))
                .ToList();

            var result = ConformerClusterer.ClusterWeighted(samples, new List<double> { tolerance }, new WriterState(), tolerance / 1000.0);

            return ConformerClusterer.BuildClusterResults(contacts, result.First, result.Second);
        }

        #endregion  


        #region input <- faceEdges-Level0


        /// <summary>
        /// Regions go through FilterValidRegions and then GroupByKey. Each group is clustered with
        /// the given tolerance, so a cluster never mixes regions of different point counts, or of
        /// different types or property values when those are part of the key. If any input region
        /// was dropped, one warning is logged. The returned First holds the members, Second the
        /// outlines and Third the centers, in the layout CollectRegions produces.
        /// </summary>
        public static TripleHolder<List<List<IPersistable>>, List<List<IPersistable>>, List<IPersistable>> PartitionByDistance(this IEnumerable<IPersistable> regions, double tolerance, bool groupByType = true, string propertyName = "", double offset = 0.0,
            bool useAbsolute = true, bool useReverse = true, bool enableValidation = true)
        {
            var count = regions.Count();
            var validRegions = regions.FilterValidRegions();
            if (!(count == validRegions.Count))
                Logger.Warning(StringTable.InvalidRegionsMessage());

            var options = new ValidationOptions() { IsEnabled = enableValidation };

            var clusters = new List<List<IPersistable>>();
            var outlines = new List<List<IPersistable>>();
            var centers = new List<IPersistable>();

            // Each group's results are appended after the previous groups'. CollectRegions reads
            // clusters.Count as its starting index, so this loop must run in order and share the
            // same lists.
            foreach (var group in validRegions.GroupByKey(groupByType, propertyName))
            {
                var samples = group.Select(_ => ShapeExtensions.ToOutline(Sections.ShapeExtensions.GatherPointsOfRegion(_), offset, useAbsolute, useReverse)).ToList();
                var result = ConformerClusterer.ClusterWeighted(samples, new List<double> { tolerance }, options, tolerance / 1000.0);
                CollectRegions(group, result.First, result.Second, options, samples, ref clusters, ref outlines, ref centers);
            }

            return new TripleHolder<List<List<IPersistable>>, List<List<IPersistable>>, List<IPersistable>> { First = clusters, Second = outlines, Third = centers };
        }



        /// <summary>
        /// Same filtering and grouping as PartitionByDistance, but each group is split into at most
        /// groupCount clusters by k-means. A group with groupCount or fewer members is not
        /// clustered. Every member instead becomes its own single-item cluster. For example, with
        /// groupCount 3, a group of 2 regions adds 2 clusters, and a group of 10 is passed to
        /// k-means.
        /// </summary>
        public static TripleHolder<List<List<IPersistable>>, List<List<IPersistable>>, List<IPersistable>> PartitionByCount(this IEnumerable<IPersistable> regions, int groupCount, bool groupByType = true, string propertyName = "", double offset = 0.0,
            bool useAbsolute = true, bool useReverse = true, bool enableValidation = true)
        {
            var count = regions.Count();
            var validRegions = regions.FilterValidRegions();
            if (!(count == validRegions.Count))
                Logger.Warning(StringTable.InvalidRegionsMessage());

            var options = new ValidationOptions() { IsEnabled = enableValidation };

            var clusters = new List<List<IPersistable>>();
            var outlines = new List<List<IPersistable>>();
            var centers = new List<IPersistable>();
            foreach (var group in validRegions.GroupByKey(groupByType, propertyName))
            {
                // In this branch the cluster and the outline lists both hold the same offset
                // region. The k-means branch instead stores the original regions in clusters and
                // rebuilt shapes in outlines.
                if (group.Count <= groupCount)
                {
                    // Indices continue from the clusters already collected. If 4 clusters exist,
                    // this group's regions get 4, 5, and so on.
                    var index = clusters.Count;
                    foreach (var item in group)
                    {
                        var offsetRegion = RingOffsetter.Offset(SeriesAnalysis.SeriesExtensions.AttachIndexIfContainer(item, index), offset, useAbsolute, useReverse);
                        clusters.Add(new List<IPersistable> { offsetRegion });
                        outlines.Add(new List<IPersistable> { offsetRegion });
                        centers.Add(offsetRegion.ToLocalFrame());
                        index++;
                    }
                }
                else
                {
                    var samples = group.Select(_ => ShapeExtensions.ToOutline(Sections.ShapeExtensions.GatherPointsOfRegion(_), offset, useAbsolute, useReverse)).ToList();
                    var result = ConformerClusterer.ClusterKMeans(samples, groupCount, options, 1e-06, 1000);
                    CollectRegions(group, result.First, result.Second, options, samples, ref clusters, ref outlines, ref centers);
                }
            }

            return new TripleHolder<List<List<IPersistable>>, List<List<IPersistable>>, List<IPersistable>>
            {
                First = clusters,
                Second = outlines,
                Third = centers
            };
        }





        /// <summary>
        /// Keeps the input order. Skips null regions, regions that report any sub-regions, and
        /// regions with fewer than three points, since a smaller set cannot form a polygon or fit a
        /// plane in ToLocalFrame.
        /// </summary>
        static List<IPersistable> FilterValidRegions(this IEnumerable<IPersistable> regions)
        {
            List<IPersistable> result = new List<IPersistable>();
            foreach (var region in regions)
            {
                if (region == null)
                    continue;
                if (Sections.ShapeExtensions.GetSubRegions(region).Count != 0)
                    continue;
                if (Sections.ShapeExtensions.GatherPointsDynamic(region).Count < 3)
                    continue;
                result.Add(region);
            }
            return result;
        }


        /// <summary>
        /// GroupBy keeps groups in the order their first member appears. Grouping compares the
        /// anonymous-type keys built by GetGroupKey by value, not by reference.
        /// </summary>
        static List<List<IPersistable>> GroupByKey(this List<IPersistable> regions, bool groupByType, string propertyName)
        {
            return regions.GroupBy(region => GetGroupKey(region, groupByType, propertyName)).Select(_ => _.ToList()).ToList();
        }


        /// <summary>
        /// The key always includes the region's point count, so every sample in one clustering call
        /// has the same number of points. The type and property value are added only when asked for
        /// and when found. Two 4-point regions of the same type share a key, while a 5-point one
        /// does not. A region whose property value is null gets a key of a different shape, which
        /// never equals a key that carries a value.
        /// </summary>
        static object GetGroupKey(IPersistable region, bool groupByType, string propertyName)
        {
            object value = null;
            if (!string.IsNullOrWhiteSpace(propertyName))
            {
                value = Cloner.GetPropertyValue(region, propertyName);
            }
            if (groupByType)
            {
                if (value != null)
                {
                    return new { Count = Sections.ShapeExtensions.GatherPointsOfRegion(region).Count, Type = region.GetType(), Value = value };
                }
                else
                {
                    return new { Count = Sections.ShapeExtensions.GatherPointsOfRegion(region).Count, Type = region.GetType() };
                }
            }
            else
            {
                if (value != null)
                {
                    return new { Count = Sections.ShapeExtensions.GatherPointsOfRegion(region).Count, Value = value };
                }
                else
                {
                    return new { Count = Sections.ShapeExtensions.GatherPointsOfRegion(region).Count };
                }
            }
        }


        /// <summary>
        /// Turns one group's cluster result into output entries. assignments, regions and samples
        /// are matched by position, and SelectedIndex indexes clusterCenters. The group must not be
        /// empty, because regions[0] is read as a template.
        /// </summary>
        static void CollectRegions(List<IPersistable> regions, List<TrackData> assignments, List<TrackGroup> clusterCenters, ValidationOptions options, List<TrackData> samples,
            ref List<List<IPersistable>> clusters, ref List<List<IPersistable>> outlines, ref List<IPersistable> centers)
        {
            // SortedDictionary makes clusters come out in ascending cluster index order, not in
            // the order members first show up.
            var groups = new SortedDictionary<int, List<IPersistable>>();
            var groupOutlines = new SortedDictionary<int, List<IPersistable>>();

            var template = regions[0];
            // Offset applied to every cluster index of this group, so indices stay unique across
            // the whole call.
            var baseIndex = clusters.Count;

            for (int index = 0; index < regions.Count; index++)
            {
                var assignment = assignments[index];
                var clusterIndex = assignment.SelectedIndex;
                var center = clusterCenters[clusterIndex];
                if (!groups.ContainsKey(clusterIndex))
                    groups[clusterIndex] = new List<IPersistable>();
                groups[clusterIndex].Add(SeriesAnalysis.SeriesExtensions.AttachIndexIfContainer(regions[index], clusterIndex + baseIndex));

                var centroid = GeometryExtensions3.PointCentroid(Sections.ShapeExtensions.GatherPointsOfRegion(regions[index]));
                // The second part of the distance result is taken as the sample's points aligned
                // to its center. These are re-centred on the origin and then moved to the region's
                // own centroid. The outline therefore shows the cluster's shape at this member's
                // position.
                var offsets = ToCenteredVectors(ConformerClusterer.ComputeDistance(options, (IEntryList)samples[index], (IEntryList)center).Second);

                var outline = new Polyline { Corners = offsets.Select(_ => centroid + _).ToList() };

                // Repeating the first corner closes the polyline before it is split into periods.
                outline.Corners.Add(outline.Corners[0]);
                // The template (the group's first region) supplies the region kind. Only its leaf
                // contacts are replaced by the outline's periods.
                var region = Sections.SeriesExtensions.WithLeafNodes(template, GeometryExtensions3.ToPeriods(outline).Cast<Contact>().ToList());
                if (!groupOutlines.ContainsKey(clusterIndex))
                    groupOutlines[clusterIndex] = new List<IPersistable>();
                groupOutlines[clusterIndex].Add(SeriesAnalysis.SeriesExtensions.AttachIndexIfContainer(region, clusterIndex + baseIndex));
            }

            clusters.AddRange(groups.Select(_ => _.Value));
            outlines.AddRange(groupOutlines.Select(_ => _.Value));

            // Centers are numbered from baseIndex in clusterCenters order. Every center is
            // emitted, including one whose cluster got no members, in which case center and
            // cluster counts differ.
            var centerIndex = baseIndex;
            foreach (var center in clusterCenters)
            {
                // Center shapes are built around the origin and then moved into their own local
                // frame by ToLocalFrame.
                var outline = new Polyline
                {
                    Corners = ToCenteredVectors((IEntryList)center).Select(_ => Vector3D.Zero + _).ToList()
                };

                outline.Corners.Add(outline.Corners[0]);
                var region = Sections.SeriesExtensions.WithLeafNodes(template, GeometryExtensions3.ToPeriods(outline).Cast<Contact>().ToList());
                centers.Add(SeriesAnalysis.SeriesExtensions.AttachIndexIfContainer(region, centerIndex).ToLocalFrame());
                centerIndex++;
            }
        }


        /// <summary>
        /// Maps a region into a frame of its own. The origin is the point centroid, the normal
        /// comes from a plane fit, and the X axis points from the centroid to the first point. The
        /// inverse frame matrix then places the centroid at the origin and the fitted plane on XY.
        /// The first point must differ from the centroid for the X axis to be defined.
        /// </summary>
        static IPersistable ToLocalFrame(this IPersistable region)
        {
            var points = Sections.ShapeExtensions.GatherPointsOfRegion(region);
            var centroid = GeometryExtensions3.PointCentroid(points);
            var normal = GeometryExtensions.FitPlane(points, 1e-06).Normal;
            var xAxis = GeometryExtensions2.Normalize(points[0] - centroid);
            // The cross product of the normal with X gives a Y axis at right angles to both, so
            // the frame is right-handed with the normal as its Z.
            var yAxis = GeometryExtensions3.Cross(normal, xAxis);
            var frame = GeometryFactory.PlaneFromPoints(centroid, xAxis, yAxis);
            var matrix = GeometryFactory.InverseFrameMatrix(frame);
            return Sections.SeriesExtensions.Transform(region, matrix, 1e-06);
        }
        #endregion


        #region input <- PolyLine-Level0

        /// <summary>
        /// Despite the method's name, paths are bucketed by corner count, not by length, and each
        /// bucket is clustered with the tolerance. Only non-null, closed paths with more than three
        /// corners are kept. A warning is logged if any path was dropped. Unlike the region
        /// overloads, no index is attached to the results.
        /// </summary>
        public static TripleHolder<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>> GroupPathsByLength(List<Polyline> paths, double tolerance, double offset = 0, bool useAbsolute = true, bool useReverse = false, bool enableValidation = true)
        {
            var count = paths.Count;

            paths = paths.Where(_ => _ != null && _.Corners != null && _.Corners.Count > 3 && GeometryExtensions3.IsClosed2(_, 1e-06)).ToList();
            if (count != paths.Count)
                Logger.Warning(StringTable.InvalidPathsMessage());

            var options = new ValidationOptions() { IsEnabled = enableValidation };
            var clusters = new List<List<Polyline>>();
            var outlines = new List<List<Polyline>>();
            var centers = new List<Polyline>();


            foreach (var group in paths.GroupBy(_ => _.Corners.Count))
            {
                var members = group.ToList();
                var samples = members.Select(_ => ShapeExtensions.ToOutline(_, offset, useAbsolute, useReverse)).ToList();
                var result = ConformerClusterer.ClusterWeighted(samples, new List<double> { tolerance }, options, tolerance / 1000.0);
                CollectPaths(members, result.First, result.Second, options, samples, ref clusters, ref outlines, ref centers);
            }

            return new TripleHolder<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>>
            {
                First = clusters,
                Second = outlines,
                Third = centers
            };

        }


        /// <summary>
        /// Path version of PartitionByCount. Buckets of groupCount or fewer paths give one
        /// single-path cluster per path. Larger buckets go to k-means with groupCount clusters.
        /// </summary>
        public static TripleHolder<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>> GroupPathsByCount(List<Polyline> paths, int groupCount, double offset = 0.0,
    bool useAbsolute = true, bool useReverse = false, bool enableValidation = true)
        {
            var count = paths.Count;

            paths = paths.Where(_ => _ != null && _.Corners != null && _.Corners.Count > 3 && GeometryExtensions3.IsClosed2(_, 1e-06)).ToList();
            if (count != paths.Count)
                Logger.Warning(StringTable.InvalidPathsMessage());

            var options = new ValidationOptions() { IsEnabled = enableValidation };

            var clusters = new List<List<Polyline>>();
            var outlines = new List<List<Polyline>>();
            var centers = new List<Polyline>();

            foreach (var group in paths.GroupBy(_ => _.Corners.Count))
            {
                var members = group.ToList();

                if (members.Count <= groupCount)
                {

                    foreach (var path in members)
                    {
                        var offsetPath = RingOffsetter.Offset(path, offset, useAbsolute, useReverse);
                        clusters.Add(new List<Polyline> { offsetPath });
                        outlines.Add(new List<Polyline> { offsetPath });
                        // Each center is the offset path shifted so its centroid sits at the
                        // origin. Skip(1) leaves out the first corner, which a closed path repeats
                        // as its last, so it is not weighted twice.
                        centers.Add(GeometryExtensions2.Translate(offsetPath, Vector3D.Zero - GeometryExtensions3.PointCentroid(offsetPath.Corners.Skip(1))));
                    }

                }
                else
                {
                    var samples = members.Select(_ => ShapeExtensions.ToOutline(_, offset, useAbsolute, useReverse)).ToList();
                    var result = ConformerClusterer.ClusterKMeans(samples, groupCount, options, 1e-06, 1000);
                    CollectPaths(members, result.First, result.Second, options, samples, ref clusters, ref outlines, ref centers);
                }
            }

            return new TripleHolder<List<List<Polyline>>, List<List<Polyline>>, List<Polyline>>
            {
                First = clusters,
                Second = outlines,
                Third = centers
            };

        }


        /// <summary>
        /// Path counterpart of CollectRegions. The clusters list keeps the original paths. Each
        /// outline is placed at its own path's centroid, found without the repeated closing corner.
        /// Centers stay at the origin with no index or frame change.
        /// </summary>
        static void CollectPaths(List<Polyline> paths, List<TrackData> assignments, List<TrackGroup> clusterCenters, ValidationOptions options, List<TrackData> samples,
            ref List<List<Polyline>> clusters, ref List<List<Polyline>> outlines, ref List<Polyline> centers)
        {
            var groups = new SortedDictionary<int, List<Polyline>>();
            var groupOutlines = new SortedDictionary<int, List<Polyline>>();

            for (int index = 0; index < paths.Count; index++)
            {
                var assignment = assignments[index];
                var clusterIndex = assignment.SelectedIndex;
                var center = clusterCenters[clusterIndex];
                if (!groups.ContainsKey(clusterIndex))
                    groups[clusterIndex] = new List<Polyline>();
                groups[clusterIndex].Add(paths[index]);

                var centroid = GeometryExtensions3.PointCentroid(paths[index].Corners.Skip(1));

                var offsets = ToCenteredVectors(ConformerClusterer.ComputeDistance(options, (IEntryList)samples[index], (IEntryList)center).Second);

                var outline = new Polyline { Corners = offsets.Select(_ => centroid + _).ToList() };

                // The outline is closed by repeating its first corner, matching the closed input
                // paths.
                outline.Corners.Add(outline.Corners[0]);
                if (!groupOutlines.ContainsKey(clusterIndex))
                    groupOutlines[clusterIndex] = new List<Polyline>();
                groupOutlines[clusterIndex].Add(outline);
            }

            clusters.AddRange(groups.Select(_ => _.Value));
            outlines.AddRange(groupOutlines.Select(_ => _.Value));

            foreach (var center in clusterCenters)
            {
                var outline = new Polyline { Corners = ToCenteredVectors((IEntryList)center).Select(_ => Vector3D.Zero + _).ToList() };
                outline.Corners.Add(outline.Corners[0]);
                centers.Add(outline);
            }
        }


        /// <summary>
        /// Reads the entry records of a sample or center and centres them, as below.
        /// </summary>
        static List<Vector3> ToCenteredVectors(this IEntryList entries)
        {
            return ToCenteredVectors(entries.Entries);
        }


        /// <summary>
        /// Reads the first three samples of each record as X, Y and Z, so every record needs at
        /// least three. It then subtracts their mean. For example, points (0,0,0), (2,0,0), (2,2,0)
        /// and (0,2,0) have mean (1,1,0) and become (-1,-1,0), (1,-1,0), (1,1,0) and (-1,1,0). With
        /// no records, the mean is a division by zero in doubles, which does not throw, and the
        /// method returns an empty list.
        /// </summary>
        static List<Vector3> ToCenteredVectors(this List<SeriesRecord> records)
        {
            var vectors = new List<Vector3>();
            var sum = new Vector3();
            foreach (var record in records)
            {
                var vector = new Vector3 { X = record.Samples[0], Y = record.Samples[1], Z = record.Samples[2] };
                vectors.Add(vector);
                sum += vector;
            }
            sum /= (double)records.Count;
            for (int index = 0; index < vectors.Count; index++)
            {
                vectors[index] = vectors[index] - sum;
            }
            return vectors;
        }

        #endregion

    }
}
