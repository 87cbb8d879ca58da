using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Parameter = Autodesk.Revit.DB.Parameter;
using StorageType = Autodesk.Revit.DB.StorageType;
using App.Conditions2;
using App.Contracts3;
using App.Graph;
using Diagnostics;
using Model.Choices;

namespace App.Conditions
{
    /// <summary>
    /// The engine of the condition graph (App.Graph): comparisons under a ChoiceSlot, member paths
    /// on any object, and the type, list, range, value and option-group conditions, for
    /// ObjectExtensions, the parameter lists of the start, RevitHelpers and Mapping; its rules are
    /// those of the same engine in part 003 (Builders/ComparisonExtensions.cs).
    /// </summary>
    public static class ConditionEvaluator
    {
        private const double DefaultTolerance = 1e-6;

        #region Comparisons

        /// <summary>
        /// Compares the value a host parameter holds with <paramref name="other"/>. A missing
        /// parameter is decided only for Equal (true when other is null too) and NotEqual.
        /// </summary>
        public static bool? CompareObjects(Parameter parameter, object other, ChoiceSlot mode, object options)
        {
            if (parameter == null)
            {
                if (mode == ChoiceSlot.Equal)
                    return other == null;
                if (mode == ChoiceSlot.NotEqual)
                    return other != null;
                return null;
            }
            return CompareLoosely(ReadValue(parameter), other, mode, ToTolerance(options));
        }

        /// <summary>
        /// Compares two values of any kind: types and booleans by equality only, enums by their
        /// numbers (or names against text), numbers (also numeric text) within the tolerance, text
        /// by the text modes, other objects by Equals. Null means undecided.
        /// </summary>
        public static bool? CompareLoosely(object left, object right, ChoiceSlot mode, double tolerance)
        {
            if (left == null || right == null)
            {
                bool same = left == null && right == null;
                if (mode == ChoiceSlot.Equal)
                    return same;
                if (mode == ChoiceSlot.NotEqual)
                    return !same;
                return null;
            }

            if (left is Type || right is Type)
            {
                if (!IsEqualityMode(mode))
                    return null;
                return (ToType(left) == ToType(right)) == (mode == ChoiceSlot.Equal);
            }

            if (left is bool || right is bool)
            {
                if (!IsEqualityMode(mode))
                    return null;
                return (ToNullableBool(left) == ToNullableBool(right)) == (mode == ChoiceSlot.Equal);
            }

            if (left is Enum || right is Enum)
            {
                if ((left.GetType() == right.GetType() || left is int || right is int) && IsNumericMode(mode))
                    return CompareNumbers(Convert.ToInt32(left), Convert.ToInt32(right), mode, DefaultTolerance);
                if (left is string || right is string)
                    return CompareStrings(left.ToString(), right.ToString(), mode);
                return null;
            }

            if (double.TryParse(left.ToString(), out double first) && double.TryParse(right.ToString(), out double second))
                return CompareNumbers(first, second, mode, double.IsNaN(tolerance) ? DefaultTolerance : tolerance);

            if (left is string leftText && right is string rightText)
                return CompareStrings(leftText, rightText, mode);

            if (IsEqualityMode(mode))
            {
                bool equal = left.GetType() == right.GetType() && left.Equals(right);
                return mode == ChoiceSlot.Equal ? equal : !equal;
            }

            Logger.Warning(nameof(CompareLoosely) + ": " + mode + " does not apply to " + left.GetType().Name);
            return null;
        }

        private static bool IsEqualityMode(ChoiceSlot mode) => mode == ChoiceSlot.Equal || mode == ChoiceSlot.NotEqual;

        private static bool IsNumericMode(ChoiceSlot mode) => mode <= ChoiceSlot.Greater;

        private static bool? CompareNumbers(double first, double second, ChoiceSlot mode, double tolerance)
        {
            switch (mode)
            {
                case ChoiceSlot.Equal:
                    return Math.Abs(first - second) <= tolerance;
                case ChoiceSlot.NotEqual:
                    return Math.Abs(first - second) > tolerance;
                case ChoiceSlot.Greater:
                    return first - second > tolerance;
                case ChoiceSlot.GreaterOrEqual:
                    return first - second >= -tolerance;
                case ChoiceSlot.Less:
                    return first - second < -tolerance;
                case ChoiceSlot.LessOrEqual:
                    return first - second <= tolerance;
                default:
                    Logger.Warning(nameof(CompareNumbers) + ": " + mode);
                    return null;
            }
        }

        private static bool? CompareStrings(string first, string second, ChoiceSlot mode)
        {
            switch (mode)
            {
                case ChoiceSlot.Equal:
                    return first == second;
                case ChoiceSlot.NotEqual:
                    return first != second;
                case ChoiceSlot.Contains:
                    return first.Contains(second);
                case ChoiceSlot.BeginsWith:
                    return first.StartsWith(second);
                case ChoiceSlot.EndsWith:
                    return first.EndsWith(second);
                default:
                    Logger.Warning(nameof(CompareStrings) + ": " + mode);
                    return null;
            }
        }

        private static bool? ToNullableBool(object value)
        {
            if (value is bool flag)
                return flag;
            if (value is string text && bool.TryParse(text.Trim(), out bool parsed))
                return parsed;
            if (double.TryParse(value.ToString(), out double number) && (number == 0 || number == 1))
                return number == 1;
            return null;
        }

        private static Type ToType(object value) => value is string name ? ArgumentInvoker.getTypeFromNameString(name, true) : value as Type;

        private static double ToTolerance(object options) => double.TryParse(options?.ToString(), out double tolerance) ? tolerance : DefaultTolerance;

        private static object ReadValue(Parameter parameter)
        {
            switch (parameter.StorageType)
            {
                case StorageType.Double:
                    return parameter.AsDouble();
                case StorageType.Integer:
                    return parameter.AsInteger();
                case StorageType.String:
                    return parameter.AsString();
                case StorageType.ElementId:
                    return parameter.AsElementId();
                default:
                    return parameter.AsValueString();
            }
        }

        #endregion

        #region Paths

        /// <summary>
        /// Resolves the member the node points at (its Parent) on <paramref name="value"/>. First
        /// tells whether it was found, Second holds what was found.
        /// </summary>
        public static PairHolder<bool, object> ResolvePath(object value, IGraphNode node)
        {
            if (value == null || node?.Parent == null)
            {
                Logger.ReportError(nameof(ResolvePath) + ": " + (value == null ? nameof(value) : nameof(node)));
                return NotFound();
            }
            ValueCondition member = ResolveMember(value, node.Parent);
            return member?.Tag == true ? Found(member.Value) : NotFound();
        }

        public static PairHolder<bool, object> ResolvePath(object value, TextNode node)
        {
            if (value == null || string.IsNullOrWhiteSpace(node?.Text))
            {
                Logger.ReportError(nameof(ResolvePath) + ": " + (value == null ? nameof(value) : nameof(node)));
                return NotFound();
            }
            return ResolvePath(value, node.Text);
        }

        /// <summary>
        /// The member a data item names: a text node's path, or an optional flag's key. Tag tells
        /// whether it was found, Value holds it.
        /// </summary>
        public static ValueCondition ResolveMember(object value, DataItem property)
        {
            string path = (property as TextNode)?.Text ?? (property as global::Model.Groups.OptionalFlag)?.Key;
            if (value == null || string.IsNullOrWhiteSpace(path))
                return new ValueCondition(null, null);
            PairHolder<bool, object> resolved = ResolvePath(value, path);
            return new ValueCondition(resolved.First, resolved.Second);
        }

        /// <summary>
        /// "A.B" goes one member at a time; "Items[0]" and "Map[key]" index lists and dictionaries
        /// (a dictionary key is tried as text, then as an int, then as a double); a plain name is a
        /// readable property, else a field or a method without arguments.
        /// </summary>
        private static PairHolder<bool, object> ResolvePath(object value, string path)
        {
            if (value == null || path == null)
                return NotFound();
            if (path.Contains('.'))
            {
                foreach (string part in path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    PairHolder<bool, object> step = ResolvePath(value, part);
                    if (!step.First)
                        return NotFound();
                    value = step.Second;
                }
                return Found(value);
            }
            int bracket = path.IndexOf('[');
            if (bracket >= 0 || path.Contains(']'))
            {
                if (bracket <= 0 || !path.EndsWith("]"))
                    return NotFound();
                PairHolder<bool, object> member = ResolvePath(value, path.Substring(0, bracket));
                if (!member.First)
                    return NotFound();
                value = member.Second;
                foreach (string key in path.Substring(bracket + 1, path.Length - bracket - 2).Split(new[] { "][" }, StringSplitOptions.None))
                {
                    if (value is IList list)
                    {
                        if (!int.TryParse(key, out int position) || position < 0 || position >= list.Count)
                            return NotFound();
                        value = list[position];
                    }
                    else if (value is IDictionary dictionary)
                    {
                        if (dictionary.Contains(key))
                            value = dictionary[key];
                        else if (int.TryParse(key, out int intKey) && dictionary.Contains(intKey))
                            value = dictionary[intKey];
                        else if (double.TryParse(key, out double doubleKey) && dictionary.Contains(doubleKey))
                            value = dictionary[doubleKey];
                        else
                            return NotFound();
                    }
                    else
                        return NotFound();
                }
                return Found(value);
            }
            PropertyInfo property = value.GetType().GetProperties().FirstOrDefault(x => x.Name == path && x.GetIndexParameters().Length == 0 && x.CanRead);
            if (property != null)
                return Found(property.GetValue(value));
            if (Logger.TryGetProperty(value, path, out object field))
                return Found(field);
            if (Logger.TryInvoke(value, path, out object result))
                return Found(result);
            return NotFound();
        }

        private static PairHolder<bool, object> Found(object value) => new PairHolder<bool, object> { First = true, Second = value };

        private static PairHolder<bool, object> NotFound() => new PairHolder<bool, object> { First = false, Second = null };

        #endregion

        #region Conditions

        /// <summary>The outcome of any value node (binding, range, collection, presence).</summary>
        public static IOptionalFlag ResolveNode(object value, IGraphNode node)
        {
            switch (node)
            {
                case Binding2 binding:
                    return Evaluate(value, binding);
                case Positioning range:
                    return Evaluate(value, range);
                case Collection collection:
                    return Evaluate(value, collection);
                case ValueHolder holder:
                    return Evaluate(value, holder);
                default:
                    Logger.ReportError(nameof(ResolveNode) + ": " + node?.GetType().Name);
                    return new ValueCondition(null, null);
            }
        }

        /// <summary>The member compared with the binding's data under its mode (Extra is the tolerance).</summary>
        public static ValueCondition Evaluate(object value, Binding2 binding)
        {
            PairHolder<bool, object> resolved = ResolvePath(value, (IGraphNode)binding);
            if (!resolved.First)
                return new ValueCondition(null, null);
            return new ValueCondition(CompareLoosely(resolved.Second, binding.Data, binding.Mode, ToTolerance(binding.Extra)), resolved.Second);
        }

        /// <summary>
        /// The member lies in the anchor interval, both ends included and widened by Ratio as the
        /// tolerance; the upper end is checked only when the lower one passes.
        /// </summary>
        public static ValueCondition Evaluate(object value, Positioning range)
        {
            PairHolder<bool, object> resolved = ResolvePath(value, (IGraphNode)range);
            if (!resolved.First || range.Anchor == null)
                return new ValueCondition(null, null);
            bool? inRange = CompareLoosely(resolved.Second, range.Anchor.Low, ChoiceSlot.GreaterOrEqual, range.Ratio);
            if (inRange == true)
                inRange = CompareLoosely(resolved.Second, range.Anchor.High, ChoiceSlot.LessOrEqual, range.Ratio);
            return new ValueCondition(inRange, resolved.Second);
        }

        /// <summary>The member (each item of it, when it is a sequence) equals one of the values.</summary>
        public static ValueCondition Evaluate(object value, Collection collection)
        {
            PairHolder<bool, object> resolved = ResolvePath(value, (IGraphNode)collection);
            if (!resolved.First)
                return new ValueCondition(null, null);
            List<object> values = collection.Values ?? new List<object>();
            bool matches(object item) => values.Any(x => CompareLoosely(item, x, ChoiceSlot.Equal, DefaultTolerance) == true);
            bool matched = resolved.Second is IEnumerable<object> items && !(resolved.Second is string)
                ? items.All(matches)
                : matches(resolved.Second);
            return new ValueCondition(matched, resolved.Second);
        }

        /// <summary>The member exists and holds a value.</summary>
        public static ValueCondition Evaluate(object value, ValueHolder holder)
        {
            PairHolder<bool, object> resolved = ResolvePath(value, (IGraphNode)holder);
            if (!resolved.First)
                return new ValueCondition(null, null);
            object current = resolved.Second;
            bool present = current != null && !(current is double number && double.IsNaN(number)) && !(current is string text && string.IsNullOrWhiteSpace(text));
            return new ValueCondition(present, current);
        }

        /// <summary>The value's type is exactly the payload type (a type or a type name).</summary>
        public static TypedCondition Evaluate(object value, Wrapper node)
        {
            Type expected = node?.Payload is string name ? ArgumentInvoker.getTypeFromNameString(name, true) : node?.Payload as Type;
            if (value == null || expected == null)
                return new TypedCondition(null, null);
            Type actual = value.GetType();
            return new TypedCondition(actual == expected, actual);
        }

        /// <summary>The value is one of the list's items.</summary>
        public static ValueCondition Evaluate(object value, ItemList list)
        {
            if (value == null || list?.Items == null)
                return new ValueCondition(null, null);
            return new ValueCondition(list.Items.Contains(value), value);
        }

        /// <summary>
        /// Resolves the group's fields on the value into the details. The group's expression (the
        /// fallback option's name over the options) is written in a syntax no file of this part
        /// holds, so the outcome stays undecided.
        /// </summary>
        public static DictionaryCondition Evaluate(object value, OptionGroup group)
        {
            var details = new Dictionary<string, object>();
            if (value == null || group?.Fallback == null || string.IsNullOrWhiteSpace(group.Fallback.Name))
                return new DictionaryCondition(null, details);
            foreach (KeyValuePair<string, DataItem> field in group.Fields)
            {
                ValueCondition member = ResolveMember(value, field.Value);
                if (member.Tag == true)
                    details[field.Key] = member.Value;
            }
            return new DictionaryCondition(null, details);
        }

        /// <summary>The entities that satisfy the condition (an undecided one counts as not).</summary>
        public static IEnumerable<IEntity> FilterNodes(IEnumerable<IEntity> entities, IParentNode condition)
        {
            return entities.Where(entity => entity != null && entity.EvaluateCondition(condition).GetValueOrDefault()).ToList();
        }

        #endregion
    }
}
