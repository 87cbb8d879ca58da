/*
 * Static WPF helpers that measure DataGrid text, read properties along dotted paths and check
 * attributes by reflection, read Ctrl and Shift state, cycle through items by text prefix, and
 * search the visual and content trees. Its largest part turns a double into a composite multi-unit
 * string and back, driven by a PageSettings whose Title (and, when parsing, Tags) is a template
 * holding PageItem names as placeholders. FormatValue divides by a factor and splits the value
 * across PageItems from heaviest Weight down, then fills the template and trims empty segments.
 * ParseQuantity tries a plain number first and otherwise turns each template into a regex. No
 * state is shared between calls.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Annotations2;
using Contouring.Text;
using Diagnostics2;
using Indexing;
using PageLayouts;
using SettingsModels;

namespace App.Features
{
    public static class WpfExtensions
    {
        public static string[] GetParameterAttributeValue(this ParameterInfo parameter)
        {
            // Returns the Values of the first ValuesAttribute on the declaring member whose
            // Description equals this parameter's name, or null when there is none.
            return parameter.Member.GetCustomAttributes<ValuesAttribute>().FirstOrDefault(a => a.Description == parameter.Name)?.Values;
        }

        /// <summary>
        /// Estimates each column's text width in characters as the average of the header length and
        /// the longest line of each realized cell's first TextBlock. For example, header "Name" (4)
        /// with cells "ab" and "abcdef\nxy" gives lengths 4, 2 and 6, so the result is 4.
        /// </summary>
        public static List<int> MeasureColumnTextWidths(this DataGrid grid)
        {
            var widths = new List<int>();
            foreach (var column in grid.Columns)
            {
                var lengths = new List<int>();
                if (column.Header != null) lengths.Add(column.Header.ToString().Length);
                foreach (var item in grid.Items)
                {
                    // Rows that have no generated container (for example virtualized rows) give
                    // null and add nothing to the average.
                    var row = (DataGridRow)grid.ItemContainerGenerator.ContainerFromItem(item);
                    if (row == null) continue;
                    var presenter = FindVisualChild<DataGridCellsPresenter>(row);
                    if (presenter == null) continue;
                    // Cells are looked up by the column's position in Columns, so reordered
                    // columns are still matched to their own cells.
                    var cell = (DataGridCell)presenter.ItemContainerGenerator.ContainerFromIndex(grid.Columns.IndexOf(column));
                    if (cell == null) continue;
                    var textBlock = FindVisualChild<TextBlock>(cell);
                    if (textBlock != null && textBlock.Text != null) lengths.Add(textBlock.Text.Split('\n').Max(line => line.Length));
                }
                // A column with no header and no measurable cells reports 0, and the int cast
                // truncates any fractional average.
                widths.Add(lengths.Count == 0 ? 0 : (int)lengths.Average());
            }
            return widths;
        }

        /// <summary>
        /// Walks a dotted path such as "A.B.C" from source and returns the PropertyInfo of the last
        /// segment. The first segment is looked up on the given type and later ones on the runtime
        /// type of the previous value.
        /// </summary>
        public static PropertyInfo GetPropertyInPath(this Type type, string path, object source)
        {
            if (type == null || source == null || string.IsNullOrEmpty(path)) return null;
            var currentType = type;
            PropertyInfo property = null;
            var current = source;
            foreach (var name in path.Split('.'))
            {
                property = currentType.GetProperty(name);
                if (property == null) return null;
                current = property.GetValue(current);
                // This check also runs after the last segment, so a property that exists but
                // currently holds null still yields null.
                if (current == null) return null;
                currentType = current.GetType();
            }
            return property;
        }

        /// <summary>
        /// Reads the value at the end of a dotted path, resolving each segment on the runtime type
        /// of the current object. It returns null for a missing property or a null value partway
        /// through.
        /// </summary>
        public static object GetPropertyPathValue(this object source, string path)
        {
            if (source == null || string.IsNullOrEmpty(path)) return null;
            var names = path.Split('.');
            var current = source;
            foreach (var name in names)
            {
                if (current == null) return null;
                var property = current.GetType().GetProperty(name);
                if (property == null) return null;
                current = property.GetValue(current);
            }
            return current;
        }

        /// <summary>
        /// Measures each header's rendered width in device-independent units, using the grid's own
        /// font settings and the DPI of the grid's display.
        /// </summary>
        public static List<double> MeasureHeaderTextWidths(this DataGrid grid)
        {
            var fontFamily = grid.FontFamily;
            var fontSize = grid.FontSize;
            var fontStyle = grid.FontStyle;
            var fontWeight = grid.FontWeight;
            var fontStretch = grid.FontStretch;
            var dpi = VisualTreeHelper.GetDpi(grid);
            var typeface = new Typeface(fontFamily, fontStyle, fontWeight, fontStretch);
            var widths = new List<double>();
            foreach (var column in grid.Columns)
            {
                // A null header is measured as an empty string, so its column still gets an entry
                // and the list stays aligned with Columns.
                var text = new FormattedText(column.Header?.ToString() ?? string.Empty, CultureInfo.CurrentCulture, FlowDirection.LeftToRight, typeface, fontSize, Brushes.Black, new NumberSubstitution(), dpi.PixelsPerDip);
                widths.Add(text.Width);
            }
            return widths;
        }

        public static bool IsControlKeyDown()
        {
            // Either Ctrl key counts; the state is read from the current keyboard device and not
            // from an event.
            return Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
        }

        /// <summary>
        /// True when the method carries a ValuesAttribute described by name, or when the first
        /// KeyValueAttribute keyed by name wraps a ValuesAttribute in Inner.
        /// </summary>
        public static bool HasNamedTagAttribute(this MethodInfo method, string name)
        {
            var attribute = method.GetCustomAttributes<ValuesAttribute>()?.FirstOrDefault(a => a.Description == name);
            if (attribute != null) return true;
            return method.GetCustomAttributes<KeyValueAttribute>().FirstOrDefault(a => a.Key == name)?.Inner is ValuesAttribute;
        }

        /// <summary>
        /// Same test as HasNamedTagAttribute, but for NoteAttribute.
        /// </summary>
        public static bool HasNamedMarkerAttribute(this MethodInfo method, string name)
        {
            var attribute = method.GetCustomAttributes<NoteAttribute>()?.FirstOrDefault(a => a.Description == name);
            if (attribute != null) return true;
            return method.GetCustomAttributes<KeyValueAttribute>().FirstOrDefault(a => a.Key == name)?.Inner is NoteAttribute;
        }

        public static bool IsShiftKeyDown()
        {
            return Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift);
        }

        /// <summary>
        /// Returns the item after current among the items whose named string property starts with
        /// prefix, ordered by text, which supports type-ahead cycling. Items whose property is
        /// missing or not a string are ignored.
        /// </summary>
        public static object FindNextItemByPrefix(this IEnumerable items, object current, string prefix, string propertyName)
        {
            if (items == null || current == null || prefix == null || propertyName == null) return null;
            var matches = new List<object>();
            var texts = new Dictionary<object, string>();
            foreach (var item in items)
            {
                var text = GetStringPropertyValue(item, propertyName);
                if (text == null) continue;
                // Dictionary.Add throws if the same item appears twice in items.
                texts.Add(item, text);
                if (text.StartsWith(prefix)) matches.Add(item);
            }
            // When current is not among the matches, or is the last match, the search wraps to the
            // first match; with no matches this returns null. Because current must then be a
            // match, the lookup in texts below cannot miss.
            if (!matches.Contains(current) || matches.LastOrDefault().Equals(current)) return matches.FirstOrDefault();
            var currentText = texts[current];
            // Picks the first match, in enumeration order, whose text sorts after current's text
            // under the current culture. With matches "Apple", "Avocado", "Apricot" and current
            // "Apple", it returns "Avocado".
            foreach (var match in matches)
            {
                if (string.Compare(texts[match], currentText) > 0) return match;
            }
            return null;
        }

        private static string GetStringPropertyValue(object source, string propertyName)
        {
            // Matches the public property name exactly and returns null when the value is not a
            // string.
            return source.GetType().GetProperties().FirstOrDefault(p => p.Name == propertyName)?.GetValue(source, null) as string;
        }

        public static string FormatValue(this double value, double factor, PageSettings settings, int digits)
        {
            // digits becomes a rounding step, for example 2 digits gives 0.01.
            double precision = 1d / Math.Pow(10d, digits);
            return FormatValue(value, factor, settings, precision);
        }

        /// <summary>
        /// Converts value to display units by dividing by factor. NaN and a zero factor each return
        /// a fixed text, and the zero check keeps the division below from running.
        /// </summary>
        public static string FormatValue(this double value, double factor, PageSettings settings, double precision)
        {
            if (double.IsNaN(value)) return StringTable.Text561();
            if (factor == 0d) return StringTable.Text562();
            if (settings != null)
            {
                var composite = FormatComposite(value / factor, settings, precision);
                // A null or blank composite means the settings could not express the value, so the
                // plain rounded number is used instead.
                if (!string.IsNullOrWhiteSpace(composite)) return composite;
            }
            return Cloner.RoundToStep(value / factor, precision).ToString();
        }

        /// <summary>
        /// Splits value into parts for the PageItems named in the Title template, heaviest Weight
        /// first. Each part's amount is subtracted so lighter units get only the remainder. It
        /// returns null when a negative value is not allowed, when an item kind is unknown, or when
        /// more than precision is left over.
        /// </summary>
        private static string FormatComposite(this double value, PageSettings settings, double precision)
        {
            bool negative = value < 0d;
            if (!settings.IsVisible && negative) return null;
            var format = settings.Title;
            var parts = new Dictionary<PageItem, string>();
            foreach (var item in settings.Pages.OrderByDescending(p => p.Weight).ThenBy(p => p.Content).ToList().Where(p => format.Contains(p.Name)))
            {
                // GetPartValue returns both the amount this unit consumes and the text to show for
                // it.
                var amount = GetPartValue(value, item, precision, out var text);
                if (!amount.HasValue) return null;
                if (amount.Value == 0d) continue;
                value -= amount.Value;
                // For a negative value each part's text starts with a minus sign. That sign is
                // dropped here because one sign prefix is added to the whole result at the end.
                if (amount.Value < 0d) text = text.Substring(1);
                // Parts are keyed by clones, so the label changes below are made on the clones.
                parts.Add(Cloner.Clone(item), text);
            }
            if (Math.Abs(value) > precision || parts.Count == 0) return null;
            RemoveDuplicateLabels(parts.Keys);
            // Labels are appended only after duplicates have been replaced, so a repeated label
            // appears once.
            foreach (var key in parts.Keys.ToArray()) parts[key] += key.Label;
            var result = RemoveUnusedPlaceholders(format, parts.Keys.Select(p => p.Name).ToList());
            // Longer names are replaced first so a name that is contained in another name does not
            // break the longer placeholder.
            foreach (var part in parts.OrderByDescending(p => p.Key.Name.Length)) result = result.Replace(part.Key.Name, part.Value);
            result = StripEmptySegments(result);
            if (negative) result = StringTable.GetString144() + result;
            return result;
        }

        /// <summary>
        /// Orders items by Weight ascending, then Content descending, and replaces the Label of any
        /// item whose label equals that of the item just before it. This changes the label objects
        /// in place.
        /// </summary>
        private static void RemoveDuplicateLabels(this IEnumerable<PageItem> items)
        {
            var sorted = items.OrderBy(i => i.Weight).ThenByDescending(i => i.Content).ToList();
            for (int i = 1; i < sorted.Count; i++)
            {
                if (sorted[i].Label == sorted[i - 1].Label) sorted[i].Label = StringTable.GetString1();
            }
        }

        /// <summary>
        /// Treats '?' as a segment marker and trims digit-free segments from both ends. From the
        /// end, the text from the second-to-last '?' through the last '?' is removed; for example
        /// "1a?b?c" becomes "1ac". The same is done from the front. A lone marker has start equal
        /// to end, so only that character is cut. Each pass removes at least one '?', so both loops
        /// end.
        /// </summary>
        private static string StripEmptySegments(this string value)
        {
            var text = value.Trim();
            while (HasNoDigitAfterLast(text, '?'))
            {
                int end = text.LastIndexOf('?');
                int start = text.Substring(0, end).LastIndexOf('?');
                if (start == -1) start = end;
                text = text.Substring(0, start) + text.Substring(end + 1, text.Length - end - 1);
            }
            while (HasNoDigitBeforeFirst(text, '?'))
            {
                int start = text.IndexOf('?');
                int end = text.IndexOf('?', start + 1);
                if (end == -1) end = start;
                text = text.Substring(0, start) + text.Substring(end + 1, text.Length - end - 1);
            }
            return text.Replace(StringTable.GetString177(), StringTable.GetString1()).Trim();
        }

        /// <summary>
        /// Returns false when the marker is absent, which is what stops the trailing loop in
        /// StripEmptySegments.
        /// </summary>
        private static bool HasNoDigitAfterLast(this string text, char marker)
        {
            int index = text.LastIndexOf(marker);
            if (index == -1) return false;
            return !text.Substring(index + 1).Any(c => char.IsDigit(c));
        }

        /// <summary>
        /// Front-side twin of HasNoDigitAfterLast, also returning false when the marker is absent.
        /// </summary>
        private static bool HasNoDigitBeforeFirst(this string text, char marker)
        {
            int index = text.IndexOf(marker);
            if (index == -1) return false;
            return !text.Substring(0, index).Any(c => char.IsDigit(c));
        }

        private static string RemoveUnusedPlaceholders(this string text, List<string> names)
        {
            // Each name is used as a regex pattern and only its first match is taken; a name that
            // is not found reports index 0.
            var positions = names.Select(n => Regex.Match(text, n).Index).ToList();
            positions.Sort();
            var ranges = new List<(int Start, int End)>();
            for (int position = 0; position < text.Length; position++)
            {
                if (text[position] != '@' || positions.Contains(position)) continue;
                int next = positions.FindIndex(p => p > position);
                if (next == -1)
                {
                    ranges.Add((position, text.Length - 1));
                    break;
                }
                // The scan goes on inside an earlier range, so an '@' there adds a range with the
                // same end, and the pass below merges these.
                ranges.Add((position, positions[next] - 1));
            }
            // Joins any range that starts at or before the end of the range before it, working
            // backwards so later indices stay valid while RemoveAt runs.
            for (int i = ranges.Count - 1; i > 0; i--)
            {
                if (ranges[i - 1].End < ranges[i].Start) continue;
                ranges[i - 1] = (ranges[i - 1].Start, ranges[i].End);
                ranges.RemoveAt(i);
            }
            var result = text;
            // Ranges are cut from the end of the string first, so the start positions of earlier
            // ranges are unaffected.
            ranges.Reverse();
            foreach (var range in ranges) result = result.Substring(0, range.Start) + result.Substring(range.End + 1, result.Length - range.End - 1);
            return result;
        }

        /// <summary>
        /// Works out how much of value one unit takes and the text for it. Integer takes whole
        /// multiples of Weight. Decimal takes all of the remaining value, while its text is
        /// rounded. Fraction takes 256ths of Weight. Any other kind returns null, which makes the
        /// composite fail.
        /// </summary>
        private static double? GetPartValue(this double value, PageItem item, double precision, out string text)
        {
            text = null;
            if (item.Content == UnitKind.Integer)
            {
                // The rounding step is scaled by Weight, so precision stays in display units, and
                // the int cast truncates the count.
                int count = (int)Cloner.RoundToStep(value / item.Weight, precision / item.Weight);
                text = count.ToString();
                return count * item.Weight;
            }
            if (item.Content == UnitKind.Decimal)
            {
                double amount = value / item.Weight;
                text = Cloner.RoundToStep(amount, precision).ToString();
                return amount * item.Weight;
            }
            if (item.Content == UnitKind.Fraction)
            {
                double denominator = 256d;
                // The step is precision expressed in 256ths of Weight and is never less than one
                // 256th.
                double step = (int)Math.Round(256d / item.Weight * precision);
                if (step == 0d) step = 1d;
                int numerator = (int)Cloner.RoundToStep(value * denominator / item.Weight, step);
                if (numerator != 0)
                {
                    // Reduces the fraction by halving while the numerator is even, for example
                    // 96/256 becomes 48/128 and then 3/8. A zero numerator is left alone because
                    // halving it would never stop.
                    while (numerator % 2 == 0)
                    {
                        numerator /= 2;
                        denominator /= 2d;
                    }
                }
                text = string.Format(StringTable.Text563(), numerator, denominator);
                // The reduced fraction is used so the amount returned matches the text shown.
                return numerator / denominator * item.Weight;
            }
            return null;
        }

        /// <summary>
        /// Inverse of FormatValue: the result is multiplied by factor. Blank input gives null, and
        /// the NaN text that FormatValue produces is matched exactly, before trimming. A plain
        /// number parsed with the current culture is tried before the composite form.
        /// </summary>
        public static double? ParseQuantity(this string text, double factor = 1d, PageSettings settings = null)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            if (text == StringTable.Text561()) return double.NaN;
            text = text.Trim();
            if (double.TryParse(text, out var number)) return number * factor;
            if (settings != null)
            {
                var composite = ParseComposite(text, settings);
                if (composite.HasValue) return composite.Value * factor;
            }
            return null;
        }

        /// <summary>
        /// Tries the Title template and then each Tag, with duplicates removed by Union. Each
        /// template becomes an anchored regex in which every placeholder is replaced by its value
        /// pattern plus label. The first template that matches decides the result, and a part that
        /// fails to parse ends the search with null.
        /// </summary>
        private static double? ParseComposite(this string text, PageSettings settings)
        {
            text = text.Trim().Replace(StringTable.Text564(), StringTable.GetString12());
            // The sign marker is the same prefix FormatComposite adds and is assumed to be one
            // character long. It is refused when the settings do not allow negatives.
            bool negative = text.StartsWith(StringTable.GetString144());
            if (negative)
            {
                if (!settings.IsVisible) return null;
                text = text.Substring(1);
            }
            foreach (var format in new[] { settings.Title }.Union(settings.Tags))
            {
                var pattern = StringTable.Text545() + Regex.Escape(format) + StringTable.Text547();
                var items = settings.Pages.Where(p => format.Contains(p.Name)).Select(p => Cloner.Clone(p)).ToList();
                // Labels are deduplicated on clones in the same way as when formatting, so the
                // patterns expect the labels FormatComposite would have written.
                RemoveDuplicateLabels(items);
                items = items.OrderByDescending(p => p.Name.Length).ToList();
                foreach (var item in items) pattern = pattern.Replace(item.Name, GetValuePattern(item));
                if (!Regex.IsMatch(text, pattern)) continue;

                // Records where each item's placeholder first appears in the template, skipping
                // positions another item has already taken. This gives the order in which values
                // appear in the input.
                var found = new List<(int Index, PageItem Item)>();
                foreach (var item in items)
                {
                    var match = Regex.Match(format, item.Name);
                    while (match.Success && found.Any(f => f.Index == match.Index)) match = match.NextMatch();
                    if (match.Success) found.Add((match.Index, item));
                }

                var rest = text;
                var remainingFormat = format;
                double total = 0d;
                foreach (var entry in found.OrderBy(f => f.Index))
                {
                    var item = entry.Item;
                    var match = Regex.Match(remainingFormat, item.Name);
                    // The literal text before a placeholder is skipped by its length in the
                    // remaining template, which assumes the input repeats that literal text
                    // unchanged.
                    rest = rest.Substring(match.Index);
                    remainingFormat = remainingFormat.Substring(match.Index + item.Name.Length);
                    match = Regex.Match(rest, GetValuePattern(item));
                    var amount = ParsePart(match.Value, item);
                    if (!amount.HasValue) return null;
                    total += amount.Value;
                    rest = rest.Substring(match.Length);
                }
                if (negative) total *= -1d;
                return total;
            }
            return null;
        }

        /// <summary>
        /// Strips the item's label and parses the number according to Content, then scales it by
        /// Weight. int.Parse and double.Parse throw on text they reject, and a zero denominator
        /// returns null.
        /// </summary>
        private static double? ParsePart(this string text, PageItem item)
        {
            if (!string.IsNullOrWhiteSpace(item.Label)) text = text.Replace(item.Label, StringTable.GetString1());
            double value;
            if (item.Content == UnitKind.Integer)
            {
                value = int.Parse(text);
            }
            else if (item.Content == UnitKind.Decimal)
            {
                value = double.Parse(text);
            }
            else if (item.Content == UnitKind.Fraction)
            {
                var parts = text.Split('/');
                double numerator = double.Parse(parts[0]);
                double denominator = double.Parse(parts[1]);
                if (denominator == 0d) return null;
                value = numerator / denominator;
            }
            else
            {
                return null;
            }
            return value * item.Weight;
        }

        /// <summary>
        /// Builds the regex for one part: a pattern chosen by Content followed by the literal
        /// label. Any other kind gives null.
        /// </summary>
        private static string GetValuePattern(this PageItem item)
        {
            switch (item.Content)
            {
                case UnitKind.Integer:
                    return StringTable.Text498() + item.Label;
                case UnitKind.Decimal:
                    return StringTable.Text565() + item.Label;
                case UnitKind.Fraction:
                    return StringTable.Text566() + item.Label;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Turns identifier-style text into words: underscores become spaces, the first character
        /// is capitalized, and spaces are added at letter, case and digit boundaries. For example,
        /// "parseHTTPResponse2x" becomes "Parse HTTP Response 2 x".
        /// </summary>
        public static string ToReadableLabel(this string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return text;
            text = text.Replace('_', ' ').Trim();
            var builder = new StringBuilder();
            bool previousUpper = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (i == 0)
                {
                    builder.Append(char.ToUpper(c));
                    previousUpper = true;
                    continue;
                }
                if (char.IsSeparator(c))
                {
                    previousUpper = false;
                }
                else if (char.IsLetter(c))
                {
                    bool upper = char.IsUpper(c);
                    // A space goes before a letter that follows a non-letter, before an uppercase
                    // letter that follows a lowercase one, and before the last capital of an
                    // acronym when a lowercase letter follows it.
                    if (!char.IsLetter(text[i - 1]) || upper && (!previousUpper || i < text.Length - 1 && char.IsLower(text[i + 1]))) builder.Append(' ');
                    previousUpper = upper;
                }
                else
                {
                    if (char.IsLetter(text[i - 1])) builder.Append(' ');
                    previousUpper = false;
                }
                builder.Append(c);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Loads a resource dictionary from the named assembly and returns the entry under key as a
        /// Style. It returns null when the entry is missing or is not a Style, and logs and returns
        /// null if loading throws. A new dictionary is loaded on every call.
        /// </summary>
        public static Style LoadStyleFromResources(this string key, string path, string assembly = "Forms_UI")
        {
            // The suffix test is case-insensitive, and the cut always removes exactly four
            // characters.
            if (assembly.ToLower().EndsWith(StringTable.GetString272())) assembly = assembly.Substring(0, assembly.Length - 4);
            if (path.StartsWith(StringTable.GetString284())) path = path.Substring(1);
            try
            {
                var source = new Uri(StringTable.GetString284() + assembly + StringTable.Text567() + path, UriKind.Relative);
                return new ResourceDictionary { Source = source }[key] as Style;
            }
            catch (Exception ex)
            {
                Logger.LogError(StringTable.Text568() + key + StringTable.Text569() + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Returns the first CheckBox placed directly in a DockPanel header; any other header shape
        /// gives null.
        /// </summary>
        public static CheckBox GetHeaderCheckBox(this TreeViewItem item)
        {
            if (item?.Header is DockPanel panel)
            {
                foreach (var child in panel.Children)
                {
                    if (child is CheckBox checkBox) return checkBox;
                }
            }
            return null;
        }

        /// <summary>
        /// Flattens the tree in pre-order: the root value first, then each child's subtree in
        /// order, skipping null values. A null list gives null, while a null child node gives an
        /// empty list.
        /// </summary>
        public static List<T> FlattenTree<T>(this ChoiceList<T> list)
        {
            if (list == null) return null;
            var result = new List<T>();
            if (list.Value != null) result.Add(list.Value);
            foreach (var node in list.Children.Select(c => c.Value)) result.AddRange(FlattenTree(node));
            return result;
        }

        private static List<T> FlattenTree<T>(this TreeNode<T> node)
        {
            var result = new List<T>();
            if (node == null) return result;
            if (node.Value != null) result.Add(node.Value);
            foreach (var child in node.Children.Select(c => c.Value)) result.AddRange(FlattenTree(child));
            return result;
        }

        /// <summary>
        /// Depth-first, pre-order search of the visual children that returns the first T found.
        /// Each child is tested before its own subtree, and parent itself is never returned.
        /// </summary>
        public static T FindVisualChild<T>(this DependencyObject parent) where T : DependencyObject
        {
            if (parent == null) return null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var result = child as T ?? FindVisualChild<T>(child);
                if (result != null) return result;
            }
            return null;
        }

        /// <summary>
        /// Lazily yields every T in the visual subtree in pre-order. The root is included only when
        /// skipRoot is false, and each level adds a nested iterator.
        /// </summary>
        public static IEnumerable<T> EnumerateVisualDescendants<T>(this DependencyObject root, bool skipRoot = true) where T : DependencyObject
        {
            if (root == null) yield break;
            if (root is T match && !skipRoot) yield return match;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(root); i++)
            {
                var child = VisualTreeHelper.GetChild(root, i);
                foreach (var descendant in EnumerateVisualDescendants<T>(child, false)) yield return descendant;
            }
        }

        /// <summary>
        /// Starts from the parent, so element itself is never returned, and climbs until a T is
        /// found or no parent remains.
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject element) where T : DependencyObject
        {
            if (element != null)
            {
                var current = element;
                do
                {
                    current = GetParentObject(current);
                    if (current is T ancestor) return ancestor;
                } while (current != null);
            }
            return null;
        }

        /// <summary>
        /// Content elements are not in the visual tree, so their content parent is used first and
        /// their logical Parent second. Other elements use the visual parent.
        /// </summary>
        private static DependencyObject GetParentObject(this DependencyObject element)
        {
            if (element == null) return null;
            if (element is ContentElement contentElement)
            {
                var parent = ContentOperations.GetParent(contentElement);
                if (parent != null) return parent;
                return (contentElement as FrameworkContentElement)?.Parent;
            }
            return VisualTreeHelper.GetParent(element);
        }
    }
}
