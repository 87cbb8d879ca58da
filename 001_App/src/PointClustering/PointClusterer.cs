/*
 * Wraps three clustering routines of ConformerClusterer so callers can work with plain Vector3D
 * points. Each public method first checks the input list and every point in it, returning an empty
 * or default result if the check fails. It then turns each point into a TrackData sample with
 * SeriesFactory.ToSample and runs the clusterer with a new ReaderState. Finally it maps the
 * resulting samples back to vectors through ToVector, giving one list per cluster index.
 */
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Tracks;
using Diagnostics;
using Geometry;
using Resources;
using SeriesAnalysis;

namespace PointClustering
{
  public static class PointClusterer
  {
    /// <summary>
    /// b, c and d are passed unchanged to ClusterKMeans. A Third of -1 marks rejected input;
    /// otherwise Third is copied from the clusterer's result.
    /// </summary>
    public static TripleHolder<List<List<Vector3D>>, List<Vector3D>, int> ClusterPoints(List<Vector3D> a, int b, double c = 1E-06, int d = 1000)
    {
      // Any stops at the first null point, so at most one null point is reported before the call
      // returns.
      if (Cloner.IsNullOrEmpty(a, StringTable.Text010(), StringTable.ArgNameText()) || Enumerable.Any(a, point => GeometryExtensions3.ReportIfNull(point, StringTable.Text010(), StringTable.ArgNameText())))
      {
        return new TripleHolder<List<List<Vector3D>>, List<Vector3D>, int>()
        {
          Third = -1
        };
      }

      TripleHolder<List<TrackData>, List<TrackGroup>, int> result = ConformerClusterer.ClusterKMeans(Enumerable.ToList<TrackData>(Enumerable.Select<Vector3D, TrackData>(a, point =>
      {
        return SeriesFactory.ToSample(point);
      })), b, new ReaderState(), c, d);
      List<List<Vector3D>> clusters = new List<List<Vector3D>>();
      // Sorting by SelectedIndex before grouping puts the clusters in ascending index order, so
      // indices 2, 0, 2, 1 give lists for 0, 1 and 2.
      if (Enumerable.Any<TrackData>(result.First))
        clusters = Enumerable.ToList<List<Vector3D>>(Enumerable.Select<IGrouping<int, TrackData>, List<Vector3D>>(Enumerable.GroupBy<TrackData, int>(Enumerable.OrderBy<TrackData, int>(result.First, track => track.SelectedIndex), track => track.SelectedIndex), group =>
        {
          return Enumerable.ToList<Vector3D>(Enumerable.Select<TrackData, Vector3D>(group, track => PointClusterer.ToVector(track)));
        }));
      // Points the clusterer left out of every cluster come back in Second. They are converted
      // through the same ToVector as the clustered samples.
      List<Vector3D> noise = new List<Vector3D>();
      if (Enumerable.Any<TrackGroup>(result.Second))
        noise = Enumerable.ToList<Vector3D>(Enumerable.Select<TrackGroup, Vector3D>(result.Second, track => PointClusterer.ToVector(track)));
      return new TripleHolder<List<List<Vector3D>>, List<Vector3D>, int>()
      {
        First = clusters,
        Second = noise,
        Third = result.Third
      };
    }

    /// <summary>
    /// On rejected input the PairHolder is returned with neither member set, unlike ClusterPoints,
    /// which sets a -1 marker.
    /// </summary>
    public static PairHolder<List<List<Vector3D>>, List<Vector3D>> ClusterPointsByRadius(List<Vector3D> a, double b, double c = 1E-06)
    {
      if (Cloner.IsNullOrEmpty(a, StringTable.Text010(), StringTable.ArgNameText()) || Enumerable.Any(a, point => GeometryExtensions3.ReportIfNull(point, StringTable.Text010(), StringTable.ArgNameText())))
      {
        return new PairHolder<List<List<Vector3D>>, List<Vector3D>>();
      }

      // The radius is squared and wrapped in a one-element list, so a radius of 0.5 is passed as
      // 0.25.
      PairHolder<List<TrackData>, List<TrackGroup>> result = ConformerClusterer.ClusterWeighted(Enumerable.ToList<TrackData>(Enumerable.Select<Vector3D, TrackData>(a, point => SeriesFactory.ToSample(point))), new List<double>() { b * b }, new ReaderState(), c);
      List<List<Vector3D>> clusters = new List<List<Vector3D>>();
      if (Enumerable.Any<TrackData>(result.First))
        clusters = Enumerable.ToList<List<Vector3D>>(Enumerable.Select<IGrouping<int, TrackData>, List<Vector3D>>(Enumerable.GroupBy<TrackData, int>(Enumerable.OrderBy<TrackData, int>(result.First, track => track.SelectedIndex), track => track.SelectedIndex), group =>
        {
          return Enumerable.ToList<Vector3D>(Enumerable.Select<TrackData, Vector3D>(group, track => PointClusterer.ToVector(track)));
        }));
      List<Vector3D> noise = new List<Vector3D>();
      if (Enumerable.Any<TrackGroup>(result.Second))
        noise = Enumerable.ToList<Vector3D>(Enumerable.Select<TrackGroup, Vector3D>(result.Second, track => PointClusterer.ToVector(track)));
      return new PairHolder<List<List<Vector3D>>, List<Vector3D>>()
      {
        First = clusters,
        Second = noise
      };
    }

    /// <summary>
    /// b is squared before use, as in ClusterPointsByRadius. c is passed on to PartitionClusters.
    /// Reports use ArgNameTextAlt instead of ArgNameText.
    /// </summary>
    public static List<List<Vector3D>> GroupNearbyPoints(List<Vector3D> a, double b, int c = 1)
    {
      if (Cloner.IsNullOrEmpty(a, StringTable.Text010(), StringTable.ArgNameTextAlt()) || Enumerable.Any(a, point => GeometryExtensions3.ReportIfNull(point, StringTable.Text010(), StringTable.ArgNameTextAlt())))
      {
        return new List<List<Vector3D>>();
      }

      List<TrackData> samples = ConformerClusterer.PartitionClusters(Enumerable.ToList<TrackData>(Enumerable.Select<Vector3D, TrackData>(a, point => SeriesFactory.ToSample(point))), b * b, new ReaderState(), c);
      // Samples with SelectedIndex of zero or below are dropped. There is no sort, so groups keep
      // the order in which their index first appears.
      return Enumerable.ToList<List<Vector3D>>(Enumerable.Select<IGrouping<int, TrackData>, List<Vector3D>>(Enumerable.GroupBy<TrackData, int>(Enumerable.Where<TrackData>(samples, track => track.SelectedIndex > 0), track => track.SelectedIndex), group =>
      {
        return Enumerable.ToList<Vector3D>(Enumerable.Select<TrackData, Vector3D>(group, track => PointClusterer.ToVector(track)));
      }));
    }

    /// <summary>
    /// Reads the first three samples of the first entry as X, Y and Z, so a must have at least one
    /// entry holding three samples.
    /// </summary>
    private static Vector3D ToVector(IEntryList a)
    {
      return new Vector3D() { X = a.Entries[0].Samples[0], Y = a.Entries[0].Samples[1], Z = a.Entries[0].Samples[2] };
    }
  }
}
