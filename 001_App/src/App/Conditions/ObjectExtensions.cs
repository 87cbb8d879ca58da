/*
 * Extension methods that evaluate objects against filter trees, turn conditions and their target
 * nodes into display text, and format, compare or align values along the way. Most public methods
 * reject null input by calling Logger.ReportError and returning null, then either call
 * ConditionEvaluator or pass a method name from Resources2.StringTable to Logger.TryInvoke, so the
 * concrete work happens in the invoked overloads. Evaluation enters through EvaluateCondition,
 * which the SingleChildNode, ContainerNode and ListNode overloads call again for each child.
 * Rendering enters through RenderValue, which the group renderers call once per child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using App.Conditions2;
using App.Graph;
using App.Items;
using Analytics;
using App.Contracts3;
using Diagnostics;
using Diffing;
using Metadata;
using Model.Choices;


namespace App.Conditions
{
    public static class ObjectExtensions
    {
        /// <summary>
        /// With no settings this falls back to ToString, or Text236 for a null value; otherwise
        /// Logger.TryInvoke calls the format method on the value with the settings as the only
        /// argument.
        /// </summary>
        public static string ToFormattedString(this object e, ILabelled formatSettings)
        {
            if (formatSettings == null)
            {
                return e?.ToString() ?? Resources2.StringTable.Text236();
            }
            if (!Logger.TryInvoke(e, Resources2.StringTable.FormatMethodName(), new object[] { formatSettings }, out object output))
            {
                // The error message names the settings type, not the value type, because the
                // lookup depends on which settings overload exists.
                Logger.ReportError(Resources2.StringTable.FormatNotFoundPrefix() + formatSettings.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            // The cast assumes the invoked method returns a string or null; any other result type
            // throws InvalidCastException.
            return (string)output;
        }

        /// <summary>
        /// Non-numeric values, null values and missing settings all fall back to the plain ToString
        /// path, so only numbers are scaled, rounded or labelled.
        /// </summary>
        public static string ToNumericText(this object e, NumericLimits formatSettings)
        {
            if (e == null || !Cloner.IsNumericType(e.GetType(), true) || formatSettings == null)
            {
                return e?.ToString() ?? Resources2.StringTable.Text236();
            }
            double value = Convert.ToDouble(e);
            if (double.IsNaN(value))
            {
                return Resources2.StringTable.GetCachedText614();
            }
            // NaN in Minimum or Maximum turns that step off; for example, 1500 with Minimum 1000
            // and Maximum NaN becomes 1.5 and is not rounded.
            if (!double.IsNaN(formatSettings.Minimum))
            {
                value /= formatSettings.Minimum;
            }

            if (!double.IsNaN(formatSettings.Maximum))
            {
                value = Cloner.RoundTo(value, formatSettings.Maximum);
            }

            // The default ToString uses the current culture, so the decimal separator follows the
            // running thread.
            string num = value.ToString();
            if (!string.IsNullOrWhiteSpace(formatSettings.Title))
            {
                // Title is appended after the Text001 separator only when it holds a
                // non-whitespace character.
                num = num + Resources2.StringTable.Text001() + formatSettings.Title;
            }

            return num;
        }

        /// <summary>
        /// The settings are accepted only so this overload matches the others; the result depends
        /// on the value alone.
        /// </summary>
        public static string ToPlainText(this object e, PrefixedItem formatSettings)
        {
            return e?.ToString() ?? Resources2.StringTable.Text236();
        }

        /// <summary>
        /// Null input returns null without reporting; any other value goes to Logger.InvokeMethod
        /// with the convert method name, and its result is returned unchanged.
        /// </summary>
        public static object ToConvertedValue(this object e)
        {
            if (e == null)
            {
                return null;
            }
            object output = Logger.InvokeMethod(e, Resources2.StringTable.ConvertMethodName());
            return output;
        }

        /// <summary>
        /// Returns the same reference, typed as object.
        /// </summary>
        public static object AsObject(this object e)
        {
            return e;
        }

        /// <summary>
        /// Null input counts as not present and gives false, while a failed lookup gives null, so
        /// callers can tell "absent" from "cannot be decided".
        /// </summary>
        public static bool? ToNullableBool(this object e)
        {
            if (e == null)
            {
                return false;
            }

            if (!Logger.TryInvoke(e, Resources2.StringTable.PresenceMethodName(), out object output))
            {
                Logger.ReportError(Resources2.StringTable.PresenceNotFoundPrefix() + e.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            return (bool?)output;
        }

        /// <summary>
        /// A double counts as present unless it is NaN, so 0 and infinities are present.
        /// </summary>
        public static bool? IsPresent(this double e)
        {
            return !double.IsNaN(e);
        }

        /// <summary>
        /// Only null and the empty string are absent; a string of spaces is present.
        /// </summary>
        public static bool? IsPresent(this string e)
        {
            return !string.IsNullOrEmpty(e);
        }

        public static bool? IsPresent(this object e)
        {
            return e != null;
        }

        /// <summary>
        /// A null element is reported and gives null, the same result as a failed lookup, so
        /// callers such as AlignByKeys just skip both cases.
        /// </summary>
        public static IComparable ToComparable(this object e)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.ElementIsNull());
                return null;
            }

            if (!Logger.TryInvoke(e, Resources2.StringTable.ComparableMethodName(), out object output))
            {
                Logger.ReportError(Resources2.StringTable.ComparableNotFoundPrefix() + e.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            return (IComparable)output;
        }

        /// <summary>
        /// Id must implement IComparable for this cast to succeed.
        /// </summary>
        public static IComparable ToComparableValue(this IEntity gObject)
        {
            if (gObject == null)
            {
                Logger.ReportError(Resources2.StringTable.ElementIsNull());
                return null;
            }

            return (IComparable)gObject.Id;
        }

        /// <summary>
        /// True only for sglBlank and sglNull, the two members of NaNAlternative.
        /// </summary>
        public static bool IsBasicKind(this ChoiceSlot e)
        {
            return NaNAlternative.Contains(e);
        }

        /// <summary>
        /// double.MinValue as Low and double.MaxValue as High mean no bound on that side, and arg3
        /// widens both ends; with Low 0, High 10 and arg3 0.5, 10.4 passes and -0.6 fails.
        /// </summary>
        public static bool IsWithinRange(this double e, Interval obj, double arg3)
        {
            return (obj.Low == double.MinValue || e >= obj.Low - arg3) && (obj.High == double.MaxValue || e <= obj.High + arg3);
        }

        /// <summary>
        /// Same test as the double overload; the long is converted to double for each comparison.
        /// </summary>
        public static bool IsWithinRange(this long e, Interval obj, double arg3)
        {
            return (obj.Low == double.MinValue || e >= obj.Low - arg3) && (obj.High == double.MaxValue || e <= obj.High + arg3);
        }

        /// <summary>
        /// GeometryDataTypes holds the two blank kinds plus the four geometry kinds.
        /// </summary>
        public static bool IsExtendedKind(this ChoiceSlot e)
        {
            return GeometryDataTypes.Contains(e);
        }

        /// <summary>
        /// ValueDataTypes holds the two blank kinds plus the three NaN kinds.
        /// </summary>
        public static bool IsSpecialKind(this ChoiceSlot e)
        {
            return ValueDataTypes.Contains(e);
        }

        /// <summary>
        /// Null gives the Text236 fallback; if the type name method cannot be invoked, the CLR type
        /// name is used.
        /// </summary>
        public static string GetTypeNameOrDefault(this object e)
        {
            if (e == null)
            {
                return Resources2.StringTable.Text236();
            }

            // An empty argument array is passed, so only a parameterless overload matches.
            if (!Logger.TryInvoke(e, Resources2.StringTable.TypeNameMethodName(), new object[0], out object output))
            {
                output = GetTypeName(e);
            }

            return (string)output;
        }

        private static string GetTypeName(this object e)
        {
            return e?.GetType().Name ?? Resources2.StringTable.Text236();
        }

        /// <summary>
        /// The cast to dynamic picks the EnumerateChildren overload by runtime type, so one call
        /// handles parents, linked nodes and leaves.
        /// </summary>
        public static IEnumerable<FilterItem> FlattenDynamic(this FilterItem e)
        {
            return EnumerateChildren((dynamic)e);
        }

        /// <summary>
        /// Parents do not yield themselves; each child is flattened again, so only leaves and
        /// linked targets come out. A parent holding leaf A and a parent with leaf C yields A, then
        /// C.
        /// </summary>
        public static IEnumerable<FilterItem> EnumerateChildren(this IParentNode e)
        {
            foreach (FilterItem child in e.Children)
            {
                foreach (FilterItem item in child.FlattenDynamic())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Only the Next node is yielded, without flattening it further.
        /// </summary>
        public static IEnumerable<FilterItem> EnumerateChildren(this ILinkedNode e)
        {
            yield return e.Next;
        }

        /// <summary>
        /// Leaf case: a plain FilterItem yields itself, which ends the recursion.
        /// </summary>
        private static IEnumerable<FilterItem> EnumerateChildren(this FilterItem e)
        {
            yield return e;
        }

        /// <summary>
        /// Returns one entry per key, in key order, taking the item whose comparable value matches
        /// or null when none does. Items are converted lazily: e is scanned only as far as needed,
        /// and converted values are kept in keeper so later keys can be found without rescanning.
        /// </summary>
        public static List<object> AlignByKeys(this IList<object> e, IEnumerable<IComparable> key)
        {
            List<object> output = new List<object>();
            Dictionary<IComparable, object> keeper = new Dictionary<IComparable, object>();
            int scanned = 0;
            foreach (IComparable comparable in key)
            {
                // A key already seen during an earlier scan is served straight from the cache.
                if (keeper.ContainsKey(comparable))
                {
                    output.Add(keeper[comparable]);
                }
                else
                {
                    // A separate cursor tracks the scan position, because two items with equal
                    // values overwrite one dictionary slot, so the count cannot track the position.
                    while (scanned != e.Count)
                    {
                        object item = e[scanned++];
                        // Items whose comparable value is null are skipped and never cached, so
                        // they cannot match any key.
                        IComparable sortValue = ToComparable(item);
                        if (sortValue == null)
                        {
                            continue;
                        }
                        // Assignment rather than Add lets a later item with an equal value replace
                        // an earlier one without throwing.
                        keeper[sortValue] = item;
                        if (sortValue == comparable)
                        {
                            break;
                        }
                    }
                    // The scan may have ended because e was exhausted, so the cache is checked
                    // again and null is added when the key is still missing.
                    if (keeper.ContainsKey(comparable))
                    {
                        output.Add(keeper[comparable]);
                    }
                    else
                    {
                        output.Add(null);
                    }
                }
            }
            return output;
        }

        /// <summary>
        /// Placeholder is tested before the null checks, so a Placeholder filter gives a result
        /// even for a null element: false, not an error.
        /// </summary>
        public static bool? EvaluateCondition(this object e, FilterItem rowFilter)
        {
            Placeholder filter = rowFilter as Placeholder;
            if (filter != null)
            {
                return e.Evaluate(filter);
            }
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Logger.TryInvoke calls the evaluate method on the element with the filter as
            // argument, so it resolves to whichever Evaluate overload fits the filter's type.
            if (!Logger.TryInvoke(e, Resources2.StringTable.EvaluateMethodName(), new object[] { rowFilter }, out object output))
            {
                Logger.ReportError(Resources2.StringTable.EvaluateNotFoundPrefix() + rowFilter.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            return (bool?)output;
        }

        public static bool? Evaluate(this object e, IGraphNode rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // The evaluator result's IsSet is returned directly, so its null state passes through
            // as "undecided".
            return ConditionEvaluator.ResolveNode(e, rowFilter).IsSet;
        }

        public static bool? Evaluate(this object e, Wrapper rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Same shape as the IGraphNode overload, but the answer is read from Active.
            return ConditionEvaluator.Evaluate(e, rowFilter).Active;
        }

        public static bool? Evaluate(this object e, ItemList rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Here the answer is read from the Tag of the evaluator result.
            return ConditionEvaluator.Evaluate(e, rowFilter).Tag;
        }

        /// <summary>
        /// A Placeholder matches any non-null element; unlike the other overloads, a null element
        /// is a valid false result, not an error.
        /// </summary>
        public static bool? Evaluate(this object e, Placeholder rowFilter)
        {
            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            return e != null;
        }

        public static bool? Evaluate(this object e, SingleChildNode rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Lifted negation keeps null as null, so an undecided child stays undecided while true
            // and false swap.
            return !e.EvaluateCondition(rowFilter.Child);
        }

        public static bool? Evaluate(this object e, ContainerNode rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Every child is evaluated before deciding, so the results can be checked for null
            // first.
            List<bool?> results = rowFilter.Children2.Select(obj => e.EvaluateCondition(obj)).ToList();
            // One undecided child makes the whole group undecided, even if another child is false.
            if (results.Any((bool? flag) => !flag.HasValue))
            {
                return null;
            }

            // All children gave a value by this point, so the result is true only when every child
            // is true; an empty group is true.
            return results.All((bool? flag) => flag.GetValueOrDefault());
        }

        public static bool? Evaluate(this object e, ListNode rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            // Any stops at the first true child; null counts as false, so this overload never
            // returns null after its checks, and an empty list gives false.
            return rowFilter.Nodes.Any(obj => e.EvaluateCondition(obj).GetValueOrDefault());
        }

        public static bool? Evaluate(this object e, OptionGroup rowFilter)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.InputElementIsNull());
                return null;
            }

            if (rowFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.InputCommandIsNull());
                return null;
            }

            return ConditionEvaluator.Evaluate(e, rowFilter).Flag;
        }

        /// <summary>
        /// Logger.TryInvoke calls the render method on the item with the condition and
        /// styleSettings, so the matching Render overload is chosen by their types.
        /// </summary>
        public static string RenderValue(this FilterItem e, IOptionalFlag spFilter, Target2 styleSettings = null)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.ItemIsNull());
                return null;
            }

            if (spFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemSpecialFilter());
                return null;
            }

            if (!Logger.TryInvoke(e, Resources2.StringTable.RenderMethodName(), new object[] { spFilter, styleSettings }, out object output))
            {
                // styleSettings may be null, in which case its type name is left out of the
                // message through the null-conditional.
                Logger.ReportError(Resources2.StringTable.RenderNotFoundPrefix() + e.GetType().Name + Resources2.StringTable.Text238() + spFilter.GetType().Name + Resources2.StringTable.GetCachedText707() + styleSettings?.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            // Using as rather than a cast turns a non-string result into null instead of throwing.
            return output as string;
        }

        public static string Render(this App.Items.ExportOptions gProjectionParams, ConditionNode geoFilter)
        {
            if (gProjectionParams == null || geoFilter?.Condition == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemExportOptions());
                return null;
            }

            string text;
            // A null IsSet gives the unset text, and then the detail part below is left out.
            bool? isSet = geoFilter.Condition.IsSet;
            if (isSet.HasValue)
            {
                text = (isSet.Value ? Resources2.StringTable.IncludeText() : Resources2.StringTable.ExcludeText());
            }
            else
            {
                text = Resources2.StringTable.UnsetText();
            }

            string text2 = Resources2.StringTable.ExportPrefix() + text;
            if (geoFilter.Condition.IsSet.HasValue)
            {
                // The condition is rendered against the layout, with the theme as style settings.
                text2 = text2 + Resources2.StringTable.ExportSeparator() + RenderValue(gProjectionParams.Layout, geoFilter.Condition, gProjectionParams.Theme);
            }

            return text2;
        }

        public static string Render(this SingleChildNode gProjectionParams, NestedCondition geoFilter, NodeLink link = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            // Negated is the three-state switch: null means no constraint, true renders the match
            // text and false the exclude text.
            if (geoFilter.Negated == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            // The inner condition is rendered against the only child, using the link's target as
            // style when a link is given.
            return Resources2.StringTable.NestedPrefix() + (geoFilter.Negated.Value ? Resources2.StringTable.MatchText() : Resources2.StringTable.ExcludeText()) + Resources2.StringTable.NestedSeparator() + RenderValue(gProjectionParams.Child, geoFilter.Inner, link?.Target) + Resources2.StringTable.Text373();
        }

        /// <summary>
        /// Renders a container or list group as a header plus included and excluded sections; any
        /// other parent type is reported and gives null.
        /// </summary>
        public static string Render(this IParentNode gProjectionParams, GroupCondition geoFilter, ObjectRegistry registry = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Matched == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            string state = geoFilter.Matched.Value ? Resources2.StringTable.MatchText() : Resources2.StringTable.ExcludeText();
            string header;
            if (gProjectionParams is ContainerNode)
            {
                header = Resources2.StringTable.ContainerPrefix() + state + Resources2.StringTable.GroupHeaderSuffix();
            }
            else if (gProjectionParams is ListNode)
            {
                header = Resources2.StringTable.ListPrefix() + state + Resources2.StringTable.GroupHeaderSuffix();
            }
            else
            {
                Logger.ReportError(Resources2.StringTable.UnsupportedNodePrefix() + gProjectionParams.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            List<string> included = new List<string>();
            List<string> excluded = new List<string>();
            // Children and condition children are paired by index, so geoFilter.Children must be
            // at least as long as the node's children.
            for (int i = 0; i < gProjectionParams.Children.Count; i++)
            {
                FilterItem child = gProjectionParams.Children[i];
                IOptionalFlag condition = geoFilter.Children[i];
                // The style for each child is found by deep equality with the registry keys; with
                // no match, FirstOrDefault gives a default pair whose Value is null.
                Target2 target = registry?.Registry?.FirstOrDefault((KeyValuePair<FilterItem, Target2> pair) => ComparisonExtensions.IsDeepEqual(pair.Key, child, null)).Value;
                string text = RenderValue(child, condition, target);
                // Each child is sorted by its condition's IsSet value, which must be set here.
                if (condition.IsSet.Value)
                {
                    included.Add(text);
                }
                else
                {
                    excluded.Add(text);
                }
            }

            string output = header;
            // When both lists are empty, the empty-group text replaces the two sections.
            if (included.Count == 0 && excluded.Count == 0)
            {
                output += Resources2.StringTable.EmptyGroup();
            }
            else
            {
                if (included.Count != 0)
                {
                    // Each entry gets a bullet, and every Text065 inside it is replaced by
                    // ItemIndent before the entries are joined.
                    output = output + Resources2.StringTable.IncludedHeader() + string.Join(Resources2.StringTable.LineSeparator(), included.Select((string e) => Resources2.StringTable.ItemBullet() + e.Replace(Resources2.StringTable.Text065(), Resources2.StringTable.ItemIndent())));
                }

                if (excluded.Count != 0)
                {
                    output = output + Resources2.StringTable.ExcludedHeader() + string.Join(Resources2.StringTable.LineSeparator(), excluded.Select((string e) => Resources2.StringTable.ItemBullet() + e.Replace(Resources2.StringTable.Text065(), Resources2.StringTable.ItemIndent())));
                }
            }

            // The group suffix is appended in every case, including the empty one.
            output += Resources2.StringTable.GroupSuffix();
            return output;
        }

        public static string Render(this Binding2 gProjectionParams, ValueCondition geoFilter, ILabelled formatSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Tag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            // Both target texts go through GetTargetText on the node's Parent, so a node without a
            // Parent yields null text here.
            string text = ((IGraphNode)gProjectionParams).GetTargetText(formatSettings);
            string text2 = geoFilter.Value.ToFormattedString(formatSettings);
            string text3 = gProjectionParams.Data.ToFormattedString(formatSettings);
            string text4 = DescribeKind(gProjectionParams.Mode);
            // The positive form reads "target, value, mode, data"; the negated form below puts
            // mode and data first and the value last.
            if (geoFilter.Tag.Value)
            {
                return text + Resources2.StringTable.ValueSeparator() + text2 + Resources2.StringTable.ModeSeparator() + text4 + Resources2.StringTable.Text001() + text3 + Resources2.StringTable.Text166();
            }

            return text + Resources2.StringTable.NegatedModePrefix() + text4 + Resources2.StringTable.Text001() + text3 + Resources2.StringTable.NegatedValueSeparator() + text2 + Resources2.StringTable.Text166();
        }

        public static string Render(this ValueHolder gProjectionParams, ValueCondition geoFilter, ILabelled formatSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Tag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            // Only the target and presence are shown; the condition's value is not used here.
            string text = ((IGraphNode)gProjectionParams).GetTargetText(formatSettings);
            if (geoFilter.Tag.Value)
            {
                return Resources2.StringTable.HasValuePrefix() + text + Resources2.StringTable.Text166();
            }

            return Resources2.StringTable.NoValuePrefix() + text + Resources2.StringTable.Text166();
        }

        public static string Render(this Positioning gProjectionParams, ValueCondition geoFilter, ILabelled formatSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Tag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            string text = ((IGraphNode)gProjectionParams).GetTargetText(formatSettings);
            string text2 = geoFilter.Value.ToFormattedString(formatSettings);
            // Both ends of the anchor interval are formatted with the same settings as the value.
            string text3 = ((object)gProjectionParams.Anchor.Low).ToFormattedString(formatSettings);
            string text4 = ((object)gProjectionParams.Anchor.High).ToFormattedString(formatSettings);
            if (geoFilter.Tag.Value)
            {
                return text + Resources2.StringTable.ValueSeparator() + text2 + Resources2.StringTable.InsideRange() + text3 + Resources2.StringTable.Text238() + text4 + Resources2.StringTable.RangeSuffix();
            }

            return text + Resources2.StringTable.ValueSeparator() + text2 + Resources2.StringTable.OutsideRange() + text3 + Resources2.StringTable.Text238() + text4 + Resources2.StringTable.RangeSuffix();
        }

        public static string Render(this ItemList gProjectionParams, ValueCondition geoFilter, ILabelled formatSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Tag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            // The positive branch formats the condition value, while the negated branch lists the
            // node's items instead.
            if (geoFilter.Tag.Value)
            {
                return string.Format(Resources2.StringTable.EqualsFormat(), geoFilter.Value);
            }

            return Resources2.StringTable.NotEqualsPrefix() + string.Join(Resources2.StringTable.ListSeparator(), gProjectionParams.Items.Select(obj => obj.ToString())) + Resources2.StringTable.Text166();
        }

        public static string Render(this Collection gProjectionParams, ValueCondition geoFilter, ILabelled formatSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Tag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            string text = ((IGraphNode)gProjectionParams).GetTargetText(formatSettings);
            object item = geoFilter.Value;
            string text2;
            // A value that is itself a sequence is shown as its formatted elements joined with
            // Text238; anything else is formatted as one value.
            if (!(item is IEnumerable<object> enumerable))
            {
                text2 = item.ToFormattedString(formatSettings);
            }
            else
            {
                text2 = string.Join(Resources2.StringTable.Text238(), enumerable.Select((object e) => e.ToFormattedString(formatSettings)));
            }

            if (geoFilter.Tag.Value)
            {
                return text + Resources2.StringTable.ValueSeparator() + text2 + Resources2.StringTable.InListSeparator() + string.Join(Resources2.StringTable.ListSeparator(), gProjectionParams.Values.Select(e => e.ToFormattedString(formatSettings))) + Resources2.StringTable.Text166();
            }

            return text + Resources2.StringTable.ValueSeparator() + text2 + Resources2.StringTable.NotInListSeparator() + string.Join(Resources2.StringTable.ListSeparator(), gProjectionParams.Values.Select(e => e.ToFormattedString(formatSettings))) + Resources2.StringTable.Text166();
        }

        public static string Render(this Placeholder gProjectionParams, FlagCondition geoFilter, Target2 styleSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            // Enabled has three states: null gives no constraint, true the present text, false the
            // absent text.
            if (geoFilter.Enabled == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            if (geoFilter.Enabled.Value)
            {
                return Resources2.StringTable.PresentText();
            }

            return Resources2.StringTable.AbsentText();
        }

        public static string Render(this Wrapper gProjectionParams, TypedCondition geoFilter, Target2 styleSettings = null)
        {
            if (gProjectionParams == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Active == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            // On a match only the expected type is named; on a mismatch the payload's name is
            // added, using Type.Name when the payload is a Type and ToString otherwise.
            if (geoFilter.Active.Value)
            {
                return Resources2.StringTable.TypePrefix() + geoFilter.TargetType.Name + Resources2.StringTable.Text166();
            }

            string text = gProjectionParams.Payload is Type type ? type.Name : gProjectionParams.Payload.ToString();
            return Resources2.StringTable.TypePrefix() + geoFilter.TargetType.Name + Resources2.StringTable.TypeMismatchSeparator() + text + Resources2.StringTable.Text166();
        }

        /// <summary>
        /// Lists each condition entry that the registry knows about, then a closing line about the
        /// fallback entity.
        /// </summary>
        public static string Render(this OptionGroup pData, DictionaryCondition geoFilter, EntryRegistry registry = null)
        {
            if (pData == null || geoFilter == null)
            {
                Logger.ReportError(Resources2.StringTable.ProblemProjectionPara());
                return null;
            }

            if (geoFilter.Flag == null)
            {
                return Resources2.StringTable.NoConstraint();
            }

            StringBuilder stringBuilder = new StringBuilder(Resources2.StringTable.DictionaryPrefix());
            foreach (KeyValuePair<string, object> keyValuePair in geoFilter.Values)
            {
                // Entries missing from the registry, or all of them when the registry is null, are
                // left out of the text.
                if (registry != null && registry.Entries.ContainsKey(keyValuePair.Key))
                {
                    string text = keyValuePair.Key;
                    // A non-blank registry name becomes the label, with the key in brackets after
                    // it; otherwise the bare key is used.
                    if (!string.IsNullOrWhiteSpace(registry.Entries[keyValuePair.Key].Name))
                    {
                        text = registry.Entries[keyValuePair.Key].Name + Resources2.StringTable.LabelOpen() + keyValuePair.Key + Resources2.StringTable.Text239();
                    }
                    // Each value is formatted with its own registry entry as settings, so each key
                    // can format differently.
                    stringBuilder.Append(text + Resources2.StringTable.GetCachedText536() + keyValuePair.Value.ToFormattedString(registry.Entries[keyValuePair.Key]) + Resources2.StringTable.Text065());
                }
            }

            // The fallback line is always added, and its wording depends on Flag.
            if (geoFilter.Flag.Value)
            {
                stringBuilder.Append(Resources2.StringTable.FallbackPrefix() + pData.Fallback.EntityId + Resources2.StringTable.FallbackIncluded());
            }
            else
            {
                stringBuilder.Append(Resources2.StringTable.FallbackPrefix() + pData.Fallback.EntityId + Resources2.StringTable.FallbackExcluded());
            }

            return stringBuilder.ToString();
        }

        /// <summary>
        /// Kinds without a case here fall back to the enum member's name.
        /// </summary>
        private static string DescribeKind(this ChoiceSlot dataType)
        {
            switch (dataType)
            {
                case ChoiceSlot.sglBlank:
                    return Resources2.StringTable.BlankKindText();
                case ChoiceSlot.sglNull:
                    return Resources2.StringTable.NullKindText();
                case ChoiceSlot.geometryPlan:
                    return Resources2.StringTable.PlanKindText();
                case ChoiceSlot.geometryLine:
                    return Resources2.StringTable.LineKindText();
                case ChoiceSlot.geometryCircle:
                    return Resources2.StringTable.CircleKindText();
                case ChoiceSlot.geometryArc:
                    return Resources2.StringTable.ArcKindText();
                case ChoiceSlot.sglNaN:
                    return Resources2.StringTable.SingleNaNKindText();
                case ChoiceSlot.dblNaN:
                    return Resources2.StringTable.DoubleNaNKindText();
                case ChoiceSlot.lngNaN:
                    return Resources2.StringTable.LongNaNKindText();
            }
            return dataType.ToString();
        }

        public static object ResolveProperty(this object e, DataItem property)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.TargetIsNull());
                return null;
            }

            if (property == null)
            {
                Logger.ReportError(Resources2.StringTable.PropertyIsNull());
                return null;
            }

            // The resolved member's Value is returned, or null when the evaluator finds no member.
            return ConditionEvaluator.ResolveMember(e, property)?.Value;
        }

        /// <summary>
        /// A node is resolved through its Parent, so a node with no Parent is reported the same way
        /// as a missing property.
        /// </summary>
        public static object ResolveProperty(this object e, IGraphNode node)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.TargetIsNull());
                return null;
            }

            if (node?.Parent == null)
            {
                Logger.ReportError(Resources2.StringTable.PropertyIsNull());
                return null;
            }

            return e.ResolveProperty(node.Parent);
        }

        public static string GetPropertyText(this DataItem e, ILabelled formatSettings = null)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.NodeIsNull());
                return null;
            }

            // The property-text method receives formatSettings even when it is null.
            if (!Logger.TryInvoke(e, Resources2.StringTable.PropertyTextMethodName(), new object[] { formatSettings }, out object output))
            {
                Logger.ReportError(Resources2.StringTable.PropertyTextNotFoundPrefix() + e.GetType().Name + Resources2.StringTable.OverloadNotExist());
                return null;
            }

            return output as string;
        }

        /// <summary>
        /// The text comes from the node's Parent, so a parentless node counts as a null node.
        /// </summary>
        public static string GetTargetText(this IGraphNode e, ILabelled formatSettings = null)
        {
            if (e?.Parent == null)
            {
                Logger.ReportError(Resources2.StringTable.NodeIsNull());
                return null;
            }

            return e.Parent.GetPropertyText(formatSettings);
        }

        /// <summary>
        /// A non-blank Name in the settings replaces the node text; otherwise Text332 is prefixed
        /// to the node's own Text.
        /// </summary>
        public static string GetTargetText(this TextNode e, ILabelled formatSettings = null)
        {
            if (e == null)
            {
                Logger.ReportError(Resources2.StringTable.NodeIsNull());
                return null;
            }

            if (!string.IsNullOrWhiteSpace(formatSettings?.Name))
            {
                return formatSettings.Name;
            }

            return Resources2.StringTable.Text332() + e.Text;
        }

        /// <summary>
        /// sglBlank and sglNull are in all three sets, so IsBasicKind implies both IsExtendedKind
        /// and IsSpecialKind.
        /// </summary>
        private static readonly HashSet<ChoiceSlot> NaNAlternative = new HashSet<ChoiceSlot>
        {
            ChoiceSlot.sglBlank, ChoiceSlot.sglNull
        };

        private static readonly HashSet<ChoiceSlot> GeometryDataTypes = new HashSet<ChoiceSlot>
        {
            ChoiceSlot.sglBlank, ChoiceSlot.sglNull, ChoiceSlot.geometryPlan, ChoiceSlot.geometryLine, ChoiceSlot.geometryArc, ChoiceSlot.geometryCircle
        };

        private static readonly HashSet<ChoiceSlot> ValueDataTypes = new HashSet<ChoiceSlot>
        {
            ChoiceSlot.sglBlank, ChoiceSlot.sglNull, ChoiceSlot.sglNaN, ChoiceSlot.dblNaN, ChoiceSlot.lngNaN
        };
    }
}
