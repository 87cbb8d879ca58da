/*
 * Builds clustering inputs from raw values, then validates them and summarizes them. SeriesFactory
 * turns scalars, object properties, nested lists and Point2 values into FeatureValues,
 * ClusterPoint and Centroid objects. SeriesExtensions copies series and tags objects with an
 * IndexMarker that GetIndex reads back later. SeriesStatistics computes per-feature maximum,
 * minimum, largest-magnitude value, mean and standard deviation, either around a Centroid's stored
 * center or around the average of a list of points. Before computing, both statistics methods run
 * the Check* validators, which log through stubText; on failure the statistics method returns an
 * empty list rather than throwing.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using App.Core;
using Clustering.Model;
using Contouring.Text;
using Diagnostics2;
using Geometry.Model;

namespace Clustering
{
    public static class SeriesFactory
    {
        #region MVVM        
        #region Converters
        /// <summary>
        /// Wraps one number as a single-element series, so a scalar can stand wherever a series is
        /// expected.
        /// </summary>
        public static FeatureValues SeriesFromValue(double value, string title = "") => new FeatureValues { Values = new List<double> { value }, Title = title };

        /// <summary>
        /// Reads the named property from v and converts it to a series titled with the property
        /// name, returning null after logging whenever no numeric reading is possible.
        /// </summary>
        public static FeatureValues SeriesFromSource(IValued v, string prop)
        {
            if (v == null || prop == null)
            {
                Logger.LogError(StringTable.NullSourceText());
                return null;
            }

            var val = Cloner.GetPropertyValue(v, prop);

            if (val is double) { return SeriesFromValue((double)val, prop); }
            else if (val is IConvertible) { try { return SeriesFromValue(Convert.ToDouble(val), prop); } catch (FormatException) { Logger.LogError(StringTable.NotNumericText()); return null; } }
            else if (val is System.Collections.IEnumerable && !(val is string))
            {
                List<double> arr = new List<double>();
                // A single non-convertible element rejects the whole collection with null, so a
                // partial series is never returned.
                foreach (var item in (val as System.Collections.IEnumerable)) { if (item is IConvertible) { arr.Add(Convert.ToDouble(item)); } else { Logger.LogError(StringTable.NotNumericText()); return null; } }
                return new FeatureValues { Values = arr, Title = prop };
            }

            Logger.LogError(StringTable.NotNumericText());
            return null;
        }

        /// <summary>
        /// The passed list becomes the Values of the only feature as-is and is not copied, so later
        /// edits to it show up in the point.
        /// </summary>
        public static ClusterPoint GroupFromValues(List<double> value, string title = "") => new ClusterPoint { Features = new List<FeatureValues> { new FeatureValues { Values = value, Title = title } } };

        public static ClusterPoint GroupFromNested(List<FeatureValues> value) => new ClusterPoint { Features = value };

        public static ClusterPoint GroupFromNested(List<List<double>> value)
        {
            if (value == null) { return null; }
            // Each inner list becomes one untitled feature in the same order, and the inner lists
            // are shared rather than copied.
            return new ClusterPoint { Features = value.Select(a => new FeatureValues { Values = a }).ToList() };
        }

        public static ClusterPoint GroupFromPoint(Point2 value)
        {
            if (value == null) { return null; }
            var result = new ClusterPoint();
            // X, Y and Z are stored as one three-value feature, in that order, rather than as
            // three features.
            result.Features.Add(new FeatureValues { Values = new double[] { value.X, value.Y, value.Z }.ToList(), Title = StringTable.PointTitle() });
            return result;
        }

        public static Centroid TableFromSource(ClusterItem value)
        {
            if (value == null) { return null; }
            // The center is a CloneSeries copy of the item's features, so statistics or edits on
            // the centroid leave the item's lists untouched. Deviations starts empty.
            return new Centroid { Deviations = new List<FeatureValues>(), Center = value.Features.CloneSeries() };
        }

        #endregion
        #endregion

    }

    public static class SeriesExtensions
    {
        public static List<FeatureValues> CloneSeries(this List<FeatureValues> value)
        {
            if (value == null) { return null; }
            var result = new List<FeatureValues>();
            // Each row gets a fresh Values list while the Title string is reused, so the copy's
            // numbers can change independently of the source.
            for (int i = 0; i < value.Count; i++) { var row = new FeatureValues { Title = value[i].Title, Values = new List<double>(value[i].Values.ToList()) }; result.Add(row); }
            return result;
        }

        public static T AddIndex<T>(this T a, int b) where T : IResettable
        {
            if (a == null) { return default(T); }
            // The marker is set on the object returned by DeepClone, not on a itself. GetIndex on
            // the original therefore still gives whatever it gave before.
            var result = Cloner.DeepClone<T>(a);
            result.Metadata.Set(new IndexMarker { Index = b });
            return result;
        }

        public static T AddIndexIfSource<T>(this T a, int b) where T : IValued
        {
            if (a == null) { return default(T); }
            // Types that are also IResettable get an indexed clone through AddIndex. All other
            // types come back as the same instance, without a marker.
            if (a is IResettable) { return (T)((IResettable)a).AddIndex<IResettable>(b); }
            return a;
        }
    }

    public static class SeriesStatistics {


        #region Record_Function_StackType

        /// <summary>
        /// Uses the centroid's stored Center as the mean rather than recomputing it, and measures
        /// the spread of Points around it.
        /// </summary>
        public static List<ClusterGroup> ComputeStatistics(this Centroid value)
        {

            //https://www.mathsisfun.com/data/standard-deviation.html
            //https://www.mathsisfun.com/data/standard-normal-distribution.html
            if (value.CheckTable(StringTable.GetString1(), StringTable.GetString1(), StringTable.StatisticsLocation()))
            {
                // Validation failures, including a null value, have already been logged by
                // CheckTable, so an empty result is returned.
                return new List<ClusterGroup>();
            }

            List<ClusterGroup> res = new List<ClusterGroup>();

            for (int i = 0; i < value.Center.Count; i++)
            {
                ClusterGroup temp = new ClusterGroup();
                temp.Title = value.Center[i].Title;
                // Mean refers to the same list as Center[i].Values, so changes to either one show
                // in the other.
                temp.Mean = value.Center[i].Values;
                // The extremes are seeded from the center, so the center itself counts as a
                // candidate. For example, with center 2 and points 1 and 3, Max is 3, Min is 1 and
                // MaxAbs is 3.
                List<double> max = new List<double>(value.Center[i].Values);
                List<double> min = new List<double>(value.Center[i].Values);
                List<double> max_a = new List<double>(value.Center[i].Values);
                List<double> std = new double[value.Center[i].Values.Count].ToList();


                foreach (var item in value.Points)
                {
                    for (int j = 0; j < value.Center[i].Values.Count; j++)
                    {
                        // Each point's feature i must hold at least as many values as the matching
                        // center row, because j runs over the center's count.
                        double a = item.Features[i].Values[j];
                        max[j] = Math.Max(max[j], a);
                        min[j] = Math.Min(min[j], a);
                        // The strict comparison keeps the signed value with the larger magnitude,
                        // and on equal magnitudes the earlier value stays.
                        if (Math.Abs(a) > Math.Abs(max_a[j])) { max_a[j] = a; }
                        std[j] = std[j] + Math.Pow(a - temp.Mean[j], 2);

                    }
                }

                // Divides by the number of points, not by one less. With center 2 and points 1 and
                // 3, the squared sum 2 divided by 2 gives 1, so StdDev is 1.
                std = std.Select(a => Math.Sqrt(a / value.Points.Count)).ToList();

                temp.Max = max;
                temp.Min = min;
                temp.MaxAbs = max_a;
                temp.StdDev = std;

                res.Add(temp);
            }
            return res;
        }

        public static List<ClusterGroup> ComputeGroupStatistics(this List<ClusterPoint> value)
        {
            // The || operator short-circuits, so the per-point CheckGroup calls only run when the
            // list check reports no problem.
            if (Cloner.CheckList<ClusterPoint>(value, StringTable.GetString1(), StringTable.StatisticsLocation()) || value.Any(a => a.CheckGroup(StringTable.GetString1(), StringTable.GetString1(), StringTable.StatisticsLocation())))
            {
                return new List<ClusterGroup>();
            }


            // Every point must have the same number of features as the first one, because features
            // are matched by index across points.
            if (!value.All(a => a.Features.Count == value[0].Features.Count))
            {
                Logger.LogError(StringTable.WidthMismatchText());
                return new List<ClusterGroup>();
            }

            List<ClusterGroup> res = new List<ClusterGroup>();

            double n = value.Count;


            for (int i = 0; i < value[0].Features.Count; i++)
            {

                ClusterGroup temp = new ClusterGroup();

                temp.Title = value[0].Features[i].Title;

                // Sums position j of feature i over all points. The value count comes from the
                // first point, so the other points need at least that many values.
                List<double> avg = new double[value[0].Features[i].Values.Count].ToList();
                foreach (var item in value)
                {
                    for (int j = 0; j < value[0].Features[i].Values.Count; j++)
                    {
                        avg[j] = avg[j] + item.Features[i].Values[j];
                    }
                }
                // For example, feature values [1,4] and [3,8] give sums [4,12] and means [2,6].
                avg = avg.Select(a => a / n).ToList();

                // The extremes are seeded from the first point, which is also among the points
                // looped over, so the seed never adds a value from outside the data.
                List<double> max = new List<double>(value[0].Features[i].Values);
                List<double> min = new List<double>(value[0].Features[i].Values);
                List<double> max_a = new List<double>(value[0].Features[i].Values);
                List<double> std = new double[value[0].Features[i].Values.Count].ToList();

                foreach (var item in value)
                {
                    for (int j = 0; j < value[0].Features[i].Values.Count; j++)
                    {
                        double a = item.Features[i].Values[j];
                        max[j] = Math.Max(max[j], a);
                        min[j] = Math.Min(min[j], a);
                        if (Math.Abs(a) > Math.Abs(max_a[j])) { max_a[j] = a; }
                        std[j] = std[j] + Math.Pow(a - avg[j], 2);

                    }
                }

                // This is the population deviation around the computed mean. For the example
                // above, squared sums of 2 and 8 divided by 2 give [1,2].
                std = std.Select(a => Math.Sqrt(a / n)).ToList();


                temp.Max = max;
                temp.Min = min;
                temp.MaxAbs = max_a;
                temp.StdDev = std;
                temp.Mean = avg;


                res.Add(temp);
            }
            return res;
        }

        /// <summary>
        /// Reads back the IndexMarker set by AddIndex. It returns -1 both for a null object and for
        /// one that was never indexed.
        /// </summary>
        public static int GetIndex(this IResettable a)
        {
            if (a == null) { return -1; }

            var x = Cloner.GetMetadata<IndexMarker>(a, null);
            if (x == null) { return -1; }

            return x.Index;
        }

        /// <summary>
        /// Returns true if the value is null or holds missing data.
        /// </summary>
        public static bool CheckGroup(this ClusterPoint value, string add = "", string loc = "", [System.Runtime.CompilerServices.CallerMemberName] string methodName = "Method")
        {
            if (value == null)
            {
                stubText(methodName, StringTable.ClusterPointName(), loc, add);
                return true;
            }
            else if (value.Features == null)
            {
                stubText(methodName, StringTable.ClusterPointName(), StringTable.ValuesName(), loc, add);
                return true;
            }
            else if (value.Features.Any(a => a.CheckSeries(add, StringTable.ClusterPointName(), methodName)))
            {
                return true;
            }
            return false;
        }

        public static bool CheckSeries(this FeatureValues value, string add = "", string loc = "", [System.Runtime.CompilerServices.CallerMemberName] string methodName = "Method")
        {
            if (value == null)
            {
                stubText(methodName, StringTable.FeatureValuesName(), loc, add);
                return true;
            }
            else if (value.Values == null)
            {
                stubText(methodName, StringTable.FeatureValuesName(), StringTable.ValuesName(), loc, add);
                return true;
            }
            return false;

        }

        /// <summary>
        /// Returns true if the value is null or holds missing data.
        /// </summary>
        public static bool CheckTable(this Centroid value, string add = "", string loc = "", [System.Runtime.CompilerServices.CallerMemberName] string methodName = "Method")
        {
            if (value == null)
            {
                stubText(methodName, StringTable.CentroidName(), loc, add);
                return true;
            }
            else if (value.Center == null)
            {
                stubText(methodName, StringTable.CentroidName(), StringTable.ValuesName(), loc, add);
                return true;
            }
            else if (value.Center.Any(a => a.CheckSeries(add, StringTable.CentroidName(), methodName)) || value.Points.Any(a => a.CheckGroup(add, StringTable.CentroidName(), methodName)))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Only null is treated as missing, because the criteria object has no members checked
        /// here.
        /// </summary>
        public static bool CheckMarker(this ConvergenceCriteria value, string add = "", string loc = "", [System.Runtime.CompilerServices.CallerMemberName] string methodName = "Method")
        {
            if (value == null)
            {
                stubText(methodName, StringTable.CriteriaName(), loc, add);
                return true;
            }
            return false;

        }
        #endregion
        /// <summary>
        /// Logs a message for a missing value.
        /// </summary>
        static void stubText(string methodName, string typeName, string loc, string add)
        {
            // Message for an entirely missing object. A blank loc selects the format without a
            // location part.
            if (string.IsNullOrWhiteSpace(loc))
            { Logger.LogError(StringTable.GetString318() + methodName + StringTable.MissingValueText() + typeName + StringTable.DetailSeparator() + add); }
            else
            { Logger.LogError(StringTable.GetString318() + methodName + StringTable.MissingValueText() + typeName + StringTable.LocationSeparator() + loc + StringTable.DetailSeparator() + add); }
        }

        /// <summary>
        /// Message for a missing member: typeB names the absent member and typeA the object that
        /// lacks it.
        /// </summary>
        static void stubText(string methodName, string typeA, string typeB, string loc, string add)
        {
            if (string.IsNullOrWhiteSpace(loc))
            { Logger.LogError(StringTable.GetString318() + methodName + StringTable.MissingMemberText() + typeB + StringTable.MemberOfText() + typeA + StringTable.DetailSeparator() + add); }
            else
            { Logger.LogError(StringTable.GetString318() + methodName + StringTable.MissingMemberText() + typeB + StringTable.LocationSeparator() + typeA + StringTable.InLocationText() + loc + StringTable.DetailSeparator() + add); }
        }
    }
}
