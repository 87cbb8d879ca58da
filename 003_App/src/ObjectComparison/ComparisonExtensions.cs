using System;
using System.Collections.Generic;
using System.Collections;
using System.Reflection;
using System.Linq;
using System.Text.RegularExpressions;
using KellermanSoftware.CompareNetObjects;
using KellermanSoftware.CompareNetObjects.TypeComparers;
using Contouring.Text;
using Diagnostics2;
using App.Core;
using Tokens.Model;
namespace ObjectComparison
{
    public static class ComparisonExtensions
    {
        private static List<MethodBase> cachedMethods;
        public static List<MethodBase> FindCollectionComparisonMethods()
        {
            // The list is built once and reused; the static cache has no locking, so concurrent
            // first calls may each build it.
            if (cachedMethods != null) return cachedMethods;
            List<MethodBase> methods = new List<MethodBase>();

            // Only public methods whose names end in the compare suffix and that are declared
            // outside this assembly are considered.
            var allMethods = Cloner.GetAllMethods()
                .Where(c => c.IsPublic &&
                           c.Name.EndsWith(StringTable.CompareMethodSuffix()) &&
                           c.DeclaringType.Module.Name != typeof(ComparisonExtensions).Module.Name)
                .ToList();

            foreach (var method in allMethods)
            {
                var param = method.GetParameters();

                // Quick parameter count check
                if (param.Length >= 3 &&
                    typeof(System.Collections.IEnumerable).IsAssignableFrom(param[0].ParameterType) &&
                    typeof(System.Collections.IEnumerable).IsAssignableFrom(param[1].ParameterType))
                {
                    try
                    {
                        // Single throws when zero or more than one parameter takes
                        // ComparisonSettings; either case drops the method.
                        var requiredParam = param.Single(parameter => typeof(ComparisonSettings).IsAssignableFrom(parameter.ParameterType));
                    }
                    catch (Exception)
                    {
                        continue;
                    }

                    methods.Add(method);
                }
            }

            cachedMethods = methods;
            return methods;
        }

        public static ComparisonResult2 Merge(this ComparisonResult2 first, ComparisonResult2 second)
        {
            // A null on one side returns the other result unchanged; when both are given the
            // settings come from first only.
            if (first == null) return second;
            if (second == null) return first;

            // Each list is concatenated in first-then-second order, and a null list on either side
            // counts as empty.
            IEnumerable<object> added = first.Added == null
                ? (second.Added ?? new List<object>())
                : first.Added.Concat(second.Added ?? new List<object>()).ToList();
            IEnumerable<object> removed = first.Removed == null
                ? (second.Removed ?? new List<object>())
                : first.Removed.Concat(second.Removed ?? new List<object>()).ToList();
            IEnumerable<object> modified = first.Modified == null
                ? (second.Modified ?? new List<object>())
                : first.Modified.Concat(second.Modified ?? new List<object>()).ToList();
            ComparisonSettings settings = first.Settings ?? new ComparisonSettings();
            IEnumerable<ComparisonReport> reports = first.Reports == null
                ? (second.Reports ?? new List<ComparisonReport>())
                : first.Reports.Concat(second.Reports ?? new List<ComparisonReport>()).ToList();
            IEnumerable<object> unchanged = first.Unchanged == null
                ? (second.Unchanged ?? new List<object>())
                : first.Unchanged.Concat(second.Unchanged ?? new List<object>()).ToList();

            return new ComparisonResult2(added, removed, modified, settings, reports, unchanged);
        }

        private static IEnumerable<RecordExtras> EnumerateDifferences(this object left, object right, QueryOptions options = null)
        {
            List<RecordExtras> records = new List<RecordExtras>();
            // The caller's options are deep-cloned before the ignore member is added, so the
            // caller's Includes set is never modified; with no options a fresh QueryConfig
            // supplies the defaults.
            QueryOptions activeOptions = options != null ? Cloner.DeepClone<QueryOptions>(options) : new QueryConfig();
            // The member named by GetString185 is always ignored; the Contains check keeps it from
            // being added twice when the caller already listed it.
            if (activeOptions.Includes == null) activeOptions.Includes = new List<string>();
            if (!activeOptions.Includes.Contains(StringTable.GetString185()))
                activeOptions.Includes.Add(StringTable.GetString185());

            CompareLogic compareLogic = new CompareLogic();
            // Offset doubles as the library's MaxDifferences cap, so the traversal stops once that
            // many differences are found.
            compareLogic.Config.MaxDifferences = activeOptions.Offset;

            compareLogic.Config.TypesToIgnore.Add(typeof(LabelledEntity));
            compareLogic.Config.TypesToIgnore.Add(typeof(NamedValue));
            compareLogic.Config.TypesToIgnore.AddRange(activeOptions.Types);
            // Includes is passed to the library as its ignore list and is also checked below
            // against each cleaned path, so a member listed here is skipped both during traversal
            // and afterwards.
            compareLogic.Config.MembersToIgnore = activeOptions.Includes;
            compareLogic.Config.CompareStaticFields = false;
            compareLogic.Config.CompareStaticProperties = false;
            // Zero precision makes the library report every numeric change; tolerances are applied
            // afterwards by ExceedsTolerance, per path.
            compareLogic.Config.DoublePrecision = 0f;
            compareLogic.Config.DecimalPrecision = 0m;

            compareLogic.Config.CustomComparers.Add(new EnumerableTypeComparer(RootComparerFactory.GetRootComparer()));
            compareLogic.Config.CustomComparers.Add(new DictionaryTypeComparer(RootComparerFactory.GetRootComparer()));
            compareLogic.Config.CustomComparers.Add(new TupleTypeComparer(RootComparerFactory.GetRootComparer()));
            var comparison = compareLogic.Compare(left, right);
            // A count equal to the cap means the result may be cut short, so a warning is logged
            // rather than silently returning a partial list.
            if (comparison.Differences.Count == activeOptions.Offset)
            {
                Logger.LogWarning(StringTable.MaxDifferencesWarning());
            }
            // When left is null, the type name comes from right; CompareObjects returns early only
            // when both are null, but DeepEquals and this method do not guard a null right with a
            // null left here.
            string typeName = left != null ? left.GetType().FullName : right.GetType().FullName;
            foreach (var difference in comparison.Differences)
            {
                var fullPath = $"{typeName}{StringTable.GetString96()}{difference.PropertyName}";
                var propertyName = difference.PropertyName;
                var label = propertyName;
                // Limit is a depth cap counted in dots: with Limit 2, "A.B" (one dot) is kept and
                // "A.B.C" (two dots) is skipped. A negative value or int.MaxValue turns the cap
                // off.
                if (activeOptions.Limit != int.MaxValue && activeOptions.Limit >= 0)
                {
                    var count = propertyName.Count(c => c == '.');
                    if (count >= activeOptions.Limit) continue;
                }

                if (activeOptions.Names is { } && activeOptions.Names.Any(name => fullPath.StartsWith(name))) continue;
                string cleanKey = CleanPath(fullPath);
                // A parent object can decide for itself through the custom difference method; when
                // that method runs, its answer replaces every filter below, and only a
                // ReportOptions with IsRequired set produces a record.
                if (Logger.TryInvokeMethod(difference.ParentObject1, StringTable.CustomDifferenceMethodName(), new object[] { difference.ParentObject2, fullPath, options }, out var result))
                {
                    if (!(result is ReportOptions customDiff) || !customDiff.IsRequired) continue;
                    var diff = CreateRecord(left, right, customDiff.Title, difference.Object1, difference.Object2, fullPath);
                    records.Add(diff);

                    // The record is added to records before yielding so the duplicate-path check
                    // above sees it even while the caller is still enumerating.
                    yield return diff;

                    continue;
                }

                // Only the first bracket pair is read, so for nested indexes objectText is the
                // outermost key.
                if (propertyName.Contains(StringTable.GetString369()) && propertyName.Contains(StringTable.GetString21()))
                {
                    // The brackets are searched after the type name, which has its own for a
                    // generic type.
                    int prefixLength = typeName.Length + StringTable.GetString96().Length;
                    int start = fullPath.IndexOf('[', prefixLength) + 1;
                    int end = fullPath.IndexOf(']', start);

                    string objectText = fullPath.Substring(start, end - start);
                    // Removes the single character two places before the opening bracket, then
                    // rewrites the index marker, turning the raw path into the form stored in
                    // Source.
                    fullPath = fullPath.Remove(start - 2, 1);
                    int typeLength = Math.Min(prefixLength, start - 2);
                    fullPath = fullPath.Substring(0, typeLength) + fullPath.Substring(typeLength).Replace(StringTable.IndexMarker(), StringTable.GetString1());

                    // Several raw differences inside the same indexed entry collapse to one path
                    // after the rewrite; only the first is recorded.
                    if (records.Any(c => c.Source == fullPath)) continue;

                    // For entity records the index text itself becomes the name, label and filter
                    // key, and the Sources and Keys lists are not consulted.
                    if (left is EntityRecord || right is EntityRecord)
                    {
                        propertyName = objectText;
                        cleanKey = propertyName;
                        label = propertyName;
                    }
                    else
                    {
                        label = $"{objectText}{StringTable.IndexedLabelSuffix()}";
                        // Sources lists entries to skip; an entry matches by equal text or by
                        // Cloner.MatchesPattern.
                        if (activeOptions.Sources is { } && activeOptions.Sources.Any(c => c == objectText || Cloner.MatchesPattern(objectText, c))) continue;
                        // Allow only if explicitly listed in Keys
                        if (activeOptions.Keys is { } && activeOptions.Keys.Any() && !activeOptions.Keys.Any(c => c == objectText || Cloner.MatchesPattern(objectText, c))) continue;
                    }
                }

                // Matching is on the path without index parts, by suffix or by wildcard.
                if (activeOptions.Includes is { } && activeOptions.Includes.Any(name => cleanKey.EndsWith(name) || MatchesWildcard(cleanKey, name))) continue;
                // Skip when Excludes is set and nothing matched
                if (activeOptions.Excludes is { } && activeOptions.Excludes.Any() && !activeOptions.Excludes.Any(c =>
                        cleanKey.EndsWith(c) || MatchesWildcard(cleanKey, c) || propertyName.StartsWith(c + StringTable.GetString96())))
                    continue;
                // finally, check value-based exclude
                if (!ExceedsTolerance(difference.Object1, difference.Object2, cleanKey, activeOptions))
                    continue;

                var diffObj = CreateRecord(left, right, label, difference.Object1, difference.Object2, fullPath);
                records.Add(diffObj);

                yield return diffObj;
            }
        }

        #region Methods and Functions

        public static bool ExceedsTolerance(this object left, object right, string path = null, QueryOptions options = null)
        {
            options ??= new QueryConfig();
            return ExceedsTolerance(left, right, path, options.Tolerances, options.Threshold, options.Limits, options.Priority);
        }

        public static bool ExceedsTolerance(this object left, object right, string path, HashSet<Tolerance> geometricPrecisions = null, double exclusionRange = double.MinValue, HashSet<Limit> integerTolerance = null, int maxDecimal = int.MaxValue)
        {
            // With no tolerance of any kind configured, every difference counts, so this returns
            // true without inspecting the values.
            if (exclusionRange == double.MinValue && maxDecimal == int.MaxValue && (geometricPrecisions == null || !geometricPrecisions.Any()) && (integerTolerance == null || !integerTolerance.Any())) return true;
            // Tolerances apply only when both values are numeric; a null on either side or a
            // non-numeric value always counts as a difference.
            if (left is not null && right is not null && Cloner.IsNumericType(left.GetType(), false) && Cloner.IsNumericType(right.GetType(), false))
            {
                // Precision quick path
                if (exclusionRange != double.MinValue || (geometricPrecisions != null && geometricPrecisions.Any()))
                {
                    // A precision match for the path takes priority; integer rounding is tried
                    // only when GetPrecision returns double.MinValue for this path.
                    var val = Cloner.GetPrecision(geometricPrecisions, exclusionRange, path, false);
                    if (val != double.MinValue)
                    {
                        // Values go through ToString and double.Parse, so both the text form and
                        // the current culture must round-trip. Example: with a precision of 0.01,
                        // 1.004 against 1.009 gives a delta of 0.005 and is ignored.
                        var leftValue = double.Parse(left.ToString());
                        var rightValue = double.Parse(right.ToString());
                        var delta = Math.Abs(leftValue - rightValue);
                        return delta > val;
                    }
                }
                // Integer tolerance quick path
                if (maxDecimal != int.MaxValue || (integerTolerance != null && integerTolerance.Any()))
                {
                    var intDec = Cloner.GetDecimals(integerTolerance, maxDecimal, path);
                    if (intDec != int.MaxValue)
                    {
                        // Both sides are rounded to the same number of decimals before comparing:
                        // with 2 decimals, 3.141 and 3.144 both give 3.14 and are treated as
                        // equal.
                        var leftValue = Cloner.RoundTo(double.Parse(left.ToString()), intDec);
                        var rightValue = Cloner.RoundTo(double.Parse(right.ToString()), intDec);
                        return leftValue != rightValue;
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Compares two <see cref="object"/> instances and returns a detailed list of their differences,
        /// with filtering and customization options.
        /// </summary>
        /// <param name="left">
        /// The first object to compare.
        /// </param>
        /// <param name="right">
        /// The second object to compare.
        /// </param>
        /// <param name="options">
        /// Optional <see cref="QueryOptions"/> object that controls filtering for the comparison, such as
        /// ignored members, precision, tolerance, and more. If null, default via <see cref="QueryConfig"/> is used.
        /// </param>
        /// <returns>
        /// A <see cref="ComparisonReport"/> containing a list of differences between the two objects,
        /// or an empty result if both are null.
        /// </returns>
        /// <remarks>
        /// <list type="bullet">
        /// <item>Uses <c>CompareNetObjects</c> under the hood with deep traversal.</item>
        /// <item>Supports filtering by path depth, exact paths, exclusion paths, value precision, and more.</item>
        /// </list>
        /// </remarks>
        public static ComparisonReport CompareObjects(this object left, object right, QueryOptions options = null)
        {
            var result = new ComparisonReport { Left = left, Right = right };
            // Two nulls mean no differences; the report still carries both sides.
            if (left == null && right == null) return result;
            result.Differences.AddRange(EnumerateDifferences(left, right, options));
            return result;
        }


        /// <summary>
        /// Compares two <see cref="object"/> instances using deep object comparison and returns a dictionary
        /// mapping property paths to their differing values.
        /// </summary>
        /// <param name="left">The first object to compare.</param>
        /// <param name="right">The second object to compare.</param>
        /// <param name="filter">
        /// Optional filter object of type <see cref="QueryConfig"/> to customize comparison behavior.
        /// If <c>null</c>, uses default comparison.
        /// </param>
        /// <returns>
        /// A <see cref="Dictionary{TKey, TValue}"/> where each key is a property path that differs,
        /// and each value is a <see cref="Tuple{Object, Object}"/> containing the values from each object.
        /// Returns an empty dictionary if there are no differences.
        /// </returns>
        public static Dictionary<string, Tuple<object, object>> GetDifferenceMap(this object left, object right, QueryConfig filter = null)
        {
            ComparisonReport r = left.CompareObjects(right, filter);
            if (r == null) return new();
            // Grouping by Tag keeps only the first record for each key, so later records sharing a
            // tag are dropped from the map.
            return r.Differences.GroupBy(c => c.Tag).ToDictionary(
                g => g.Key,
                g =>
                {
                    var diff = g.ToList().FirstOrDefault();
                    return new Tuple<object, object>(diff.PrimaryValue, diff.SecondaryValue);
                });
        }

        /// <summary>
        /// Determines whether two objects are the same based on deep comparison
        /// and optional filtering, ignoring any members marked for exclusion.
        /// </summary>
        /// <param name="left">The first <see cref="object"/> instance to compare.</param>
        /// <param name="right">The second <see cref="object"/> instance to compare.</param>
        /// <param name="filter">
        /// Optional instance of a type inheriting from <see cref="QueryOptions"/> (e.g., <see cref="QueryConfig"/>),
        /// specifying comparison behaviors like exclusions, depths, or tolerance rules.
        /// </param>
        /// <returns>
        /// <c>true</c> if the two objects are considered the same after applying filters, 
        /// or <c>false</c> if they contain differences that are not excluded.
        /// </returns>
        public static bool DeepEquals(this object left, object right, QueryOptions filter = null)
        {
            // Identical references and two nulls are equal without any traversal; differing
            // runtime types are never equal, even when every shared member matches.
            if (ReferenceEquals(left, right)) return true;
            if (left == null || right == null) return false;
            if (left.GetType() != right.GetType()) return false;

            var r = left.EnumerateDifferences(right, filter);
            // Any stops at the first yielded difference, so the lazy enumeration can end before
            // the whole graph is filtered.
            return !r.Any();
        }

        /// <summary>
        /// Converts a dictionary of diff values into a <see cref="Triple{T1,T2,T3}"/> object containing three
        /// parallel lists:
        /// <list type="bullet">
        /// <item>List of property paths (keys)</item>
        /// <item>List of first values (Item1 of tuples)</item>
        /// <item>List of second values (Item2 of tuples)</item>
        /// </list>
        /// </summary>
        /// <param name="source">Dictionary where key = property path and value = tuple (old, new)</param>
        /// <returns>A <see cref="Triple{T1,T2,T3}"/> instance filled with the
        /// parallel lists. If <paramref name="source"/> is null, the returned instance contains
        /// three empty lists.</returns>
        public static Triple<List<string>, List<object>, List<object>> SplitIntoColumns(this Dictionary<string, Tuple<object, object>> source)
        {
            // The lists are attached before the null check so a null source still yields three
            // empty, non-null lists; index i in each list belongs to the same entry.
            var wrap = new Triple<List<string>, List<object>, List<object>>();
            var diffPaths = new List<string>();
            var diffValsA = new List<object>();
            var diffValsB = new List<object>();
            wrap.First = diffPaths; wrap.Second = diffValsA; wrap.Third = diffValsB;
            if (source == null) return wrap;

            foreach (var kv in source)
            {
                diffPaths.Add(kv.Key);
                diffValsA.Add(kv.Value.Item1);
                diffValsB.Add(kv.Value.Item2);
            }
            wrap.First = diffPaths; wrap.Second = diffValsA; wrap.Third = diffValsB;

            return wrap;
        }
        #endregion

        #region Private SubFunctions
        private static RecordExtras CreateRecord(this object left, object right, string label, object item, object item2, string source, string description = null)
        {
            description = string.IsNullOrWhiteSpace(description) ? BuildDescription(left, right, label, item, item2) : description;
            return new RecordExtras
            {
                Label = label,
                Category = description,
                Payload = item,
                Context = item2,
                Source = source
            };
        }
        private static string BuildDescription(this object left, object right, string name, object item, object item2, bool includeName = true, bool includeType = false, bool includeId = false)
        {
            // Two enumerables get a list-level description naming left's type, so left must not be
            // null on this path.
            if (item is System.Collections.IEnumerable && item2 is System.Collections.IEnumerable)
                return StringTable.ListDifferencePrefix() + name + StringTable.ListTypeSeparator() + left.GetType().FullName + StringTable.DifferenceSuffix();

            var valueType = item?.GetType() ?? item2?.GetType() ?? typeof(object);
            var prefix = StringTable.GetString1();

            if (includeName || includeType)
            {
                bool hasMeta = false;
                prefix = left is EntityRecord ? StringTable.EntityPrefix() : StringTable.ObjectPrefix();

                if (includeName)
                {
                    var leftName = (left as IResettable)?.Name;
                    var rightName = (right as IResettable)?.Name;
                    if (!string.IsNullOrWhiteSpace(leftName) && leftName == rightName)
                    {
                        prefix += StringTable.NameOpening() + leftName + StringTable.MetaClosing();
                        hasMeta = true;
                    }
                }
                if (includeType && !(left is EntityRecord))
                {
                    prefix += StringTable.TypeOpening() + left.GetType().FullName + StringTable.MetaClosing();
                    hasMeta = true;
                }
                if (includeId)
                {
                    var leftId = (left as IResettable)?.Id;
                    var rightId = (right as IResettable)?.Id;
                    // The ids are compared as objects; a boxed value matches only when both sides
                    // hold the same instance.
                    if (leftId != null && leftId == rightId)
                    {
                        prefix += string.Format(StringTable.IdFormat(), StringTable.GetString185(), leftId);
                        hasMeta = true;
                    }
                }
                prefix += StringTable.MetaSuffix();
                // When no name, type or id was added, the prefix reverts to the plain default so
                // an empty meta block is never shown.
                if (!hasMeta) prefix = StringTable.GetString1();
            }

            // Value types and strings get their values in the text; the two single-sided formats
            // cover a value present on only one side.
            if (valueType.IsPrimitive || valueType == typeof(string) || valueType.IsValueType)
            {
                if (item != null && item2 == null)
                    return string.Format(StringTable.OnlyFirstValueFormat(), prefix, name, item);
                if (item == null && item2 != null)
                    return string.Format(StringTable.OnlySecondValueFormat(), prefix, name, item2);
                return string.Format(StringTable.BothValuesFormat(), prefix, name, item, item2);
            }
            return $"{prefix}{StringTable.ObjectDifferencePrefix()}{name}{StringTable.DifferenceSuffix()}";
        }
        private static string CleanPath(this string path) => Regex.Replace(path, StringTable.IndexPattern(), string.Empty);
        private static bool MatchesWildcard(this string value, string pattern)
        {
            if (value == null || pattern == null || string.IsNullOrWhiteSpace(value) || string.IsNullOrWhiteSpace(pattern))
            {

                return false;
            }
            // Patterns that do not start with the marker get a prefix so they can match anywhere
            // before the given text, not only at the start.
            if (!pattern.StartsWith(StringTable.GetString118())) pattern = StringTable.GetString244() + pattern;
            return Cloner.MatchesPattern(value, pattern);
        }
        public static NamedValue DeepCopy(this IResettable source)
        {
            if (source is null)
            {
                Logger.LogError(StringTable.NullSourceError());
                return null;
            }
            return Cloner.ConvertTo<NamedValue>(source, null);

        }

        #endregion
    }
}
