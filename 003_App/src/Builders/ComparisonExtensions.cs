/*
 * Evaluates conditions against arbitrary objects. It compares values under a Trigger, resolves
 * member paths such as "a.b[0]" on an object, and turns condition-tree nodes into flag results.
 * Several public entry points hand their argument to a method invoked by name through
 * Diagnostics.Logger, using a name from StringTable. ResolveOperand is the shared entry that link
 * and group nodes recurse through. Schema nodes are rewritten into C# script text with
 * placeholders for their operands and optional tolerance wrapping, then run with Roslyn scripting;
 * compiled scripts stay in a static cache.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.CodeAnalysis.CSharp.Scripting;
using Microsoft.CodeAnalysis.Scripting;
using App.Core;
using App.Definitions;
using App.Flags;
using App.Items;
using App.Model;
using App.Parameters2;
using Contouring.Text;
using Records;


namespace Builders
{
    /// <summary>
    /// The only state is the two static fields near the end: the indexer regex used by path
    /// resolution and the compiled-script cache used by schema evaluation.
    /// </summary>
    public static class ComparisonExtensions
    {
        
/// <summary>
/// A null value is decided here without reflection. Under aDj it is true only when other is also
/// null, and under aDK only when other is non-null. Any other trigger gives null. A non-null value
/// goes to a method named by StringTable.arm(), and a result that is not a bool? becomes null
/// through the as cast.
/// </summary>
public static bool? CompareValues(this object value, object other, Trigger trigger, object options)
		{
			if (value == null)
			{
				if (trigger == Trigger.aDj)
				return other == null;
				if (trigger == Trigger.aDK)
				return other != null;
				return null;
			}
			return Diagnostics.Logger.InvokeMethod(value, StringTable.arm(), new object[] { other, trigger, options }) as bool?;
		}
        /// <summary>
        /// Operand categories are tried in a fixed order: nulls, Type, bool, Enum, numeric text,
        /// strings, then any other object. The order decides the outcome. For example, true against
        /// "1" takes the bool branch and is never parsed as a number. A null return means the pair
        /// or the trigger is not supported.
        /// </summary>
        public static bool? EvaluateComparison(this object value, object other, Trigger trigger, object tolerance)
		{
            // Two nulls are equal, so aDj gives true, aDK gives false and every other trigger
            // gives null.
            if (value == null && other == null)
            {
                if (trigger == Trigger.aDj)
                    return true;
                else if (trigger == Trigger.aDK)
                    return false;
                else
                    return null;
            }

            // Exactly one null side is never equal, so aDj gives false and aDK gives true.
            if (value == null || other == null)
            {
                if (trigger == Trigger.aDj)
                    return false;
                else if (trigger == Trigger.aDK)
                    return true;
                else
                    return null;
            }

            // Type 또는 string.ToType 체크
            if (value is Type || other is Type)
            {
                // Only triggers accepted by ConditionHelpers.IsEqualityTrigger are answered for
                // Type operands; any other trigger gives null.
                if (!ConditionHelpers.IsEqualityTrigger(trigger))
                    return null;
                // A string operand is looked up as a type name, so a name can match a Type object.
                // Any operand that is neither a string nor a Type becomes null.
                Type ToType(object o) => o is string s ? Diagnostics.ArgumentInvoker.getTypeFromNameString(s, false, false) : o as Type;
                // Comparing the equality result with (trigger == aDj) returns equality under aDj
                // and its negation under the other equality triggers. For example, two equal types
                // under aDK give true == false, which is false.
                return (ToType(value) == ToType(other)) == (trigger == Trigger.aDj);
            }

            // bool 체크
            if (value is bool || other is bool)
            {
                if (!ConditionHelpers.IsEqualityTrigger(trigger))
                    return null;
                // An operand that ToNullableBool cannot read converts to null. Null never equals
                // the bool side, so aDj yields false and aDK yields true.
                bool? boolA = value.ToNullableBool();
                bool? boolB = other.ToNullableBool();
                return (boolA == boolB) == (trigger == Trigger.aDj);
            }

            // Enum 체크
            if (value is Enum || other is Enum)
            {
                // Enums of the same type, or an enum against an int, are compared as ints with a
                // 1e-6 tolerance, but only for triggers that IsNumericTrigger accepts. Other
                // triggers fall through to the text comparison.
                if ((value.GetType() == other.GetType()
                    || (value is int || other is int)))
                {
                    if (ConditionHelpers.IsNumericTrigger(trigger))
                        return CompareNumbers((int)value, (int)other, trigger, 1e-6);
                }
                // Enum끼리의 타입이 다를 때. 최종적으로 ToString() 비교.
                if (value is string || other is string)
                {
                    // Mismatched enum pairs that involve a string compare by name. For example, an
                    // enum member Red against "Red" under aDj gives true. Pairs without a string
                    // give null.
                    string textA = value.ToString();
                    string textB = other.ToString();
                    return CompareStrings(textA, textB, trigger);
                }
                else
                {
                    return null;
                }
            }

            // 숫자 체크
            if (double.TryParse(value?.ToString(), out double numberA) && double.TryParse(other?.ToString(), out double numberB))
			{
                double limit;
                // A null or non-numeric tolerance falls back to 1e-6.
                if (!double.TryParse(tolerance?.ToString(), out limit))
                    limit = 1e-6;
                return CompareNumbers(numberA, numberB, trigger, limit);
            }
            // 문자열 체크
            if (value is string && other is string)
			{
				return CompareStrings((string)value, (string)other, trigger);
			}
			// 나머지 객체
			if (ConditionHelpers.IsEqualityTrigger(trigger))
			{
				// Values that fit no other branch are compared with ObjectsEqual, and the result
				// is negated for aDK.
				bool? result = ObjectsEqual(value, other, tolerance);
				if (result != null && trigger == Trigger.aDK)
					result = !result.Value;
				return result;
			}
			// 나머지 예외
			Diagnostics.Logger.LogWarning(StringTable.arN());
			return null;
		}
		/// <summary>
		/// Objects of different runtime types are never equal. A QueryConfig in options routes the
		/// check through ComparerAdapter; any other options value leaves it to Equals.
		/// </summary>
		private static bool ObjectsEqual(object value, object other, object options)
		{
			if (value == null || other == null)
				return value == other;
			if (value.GetType() != other.GetType())
				return false;
			if (options is QueryConfig config)
				return new ComparerAdapter<object>(config).Equals(value, other);
			return value.Equals(other);
		}
		/// <summary>
		/// Every trigger is decided from the difference first - second against the tolerance. For
		/// example, 1.0000005 against 1 with tolerance 1e-6 has a difference of 5e-7, so aDj and
		/// aDl are true while aDM and aDk are false. Unknown triggers log a warning and give null.
		/// </summary>
		private static bool? CompareNumbers(double first, double second, Trigger trigger, double tolerance)
		{
			switch (trigger)
			{
				case Trigger.aDj:
					return Math.Abs(first - second) <= tolerance;
				case Trigger.aDK:
					return Math.Abs(first - second) > tolerance;
				case Trigger.aDM:
					return first - second > tolerance;
				case Trigger.aDl:
					return first - second >= -tolerance;
				case Trigger.aDk:
					return first - second < -tolerance;
				case Trigger.aDL:
					return first - second <= tolerance;
				default:
					Diagnostics.Logger.LogWarning(string.Format(StringTable.arn(), trigger));
					return null;
			}
		}
		/// <summary>
		/// Callers pass non-null text, because null operands are handled earlier. aDj and aDK use
		/// ordinal ==, and the other three use Contains, StartsWith and EndsWith with first as the
		/// haystack.
		/// </summary>
		private static bool? CompareStrings(string first, string second, Trigger trigger)
		{
			switch (trigger)
			{
				case Trigger.aDj:
					return first == second;
				case Trigger.aDK:
					return first != second;
				case Trigger.aDm:
					return first.Contains(second);
				case Trigger.aDN:
					return first.StartsWith(second);
				case Trigger.aDn:
					return first.EndsWith(second);
				default:
					Diagnostics.Logger.LogWarning(string.Format(StringTable.arO(), trigger));
					return null;
			}
		}
        /// <summary>
        /// A bool is returned as it is. Strings are matched against two table entries after
        /// lowercasing, or against a third after trimming, for each result. Numbers 0 and 1 map to
        /// false and true. Anything else, such as "2" or "yes?", gives null.
        /// </summary>
        private static bool? ToNullableBool(this object value)
        {
		    if (value is bool flag)
                return flag;
            string text = value as string;
            if(text != null)
            {
                if (text.ToLower() == StringTable.aro() || text.ToLower() == StringTable.arP() || text.Trim() == StringTable.arp() )
                    return true;
                if (text.ToLower() == StringTable.arQ() || text.ToLower() == StringTable.arq() || text.Trim() == StringTable.UR())
                    return false;
            }
            // 숫자의 경우 True, False 맞는지 체크 ( C#에서 숫자, bool 값간 비교 불가하기 때문 ) 
            if (double.TryParse(value.ToString(), out double number) && (number == 0 || number == 1))
                return number == 1;
            // 예외상황 null 반환
            return null;
        }
        /// <summary>
        /// A null source logs an error and gives null. A null option only records a note and copies
        /// the source unchanged. Otherwise the option goes to a method named by StringTable.arS()
        /// on the source; a failed invocation, or a result that is not a List&lt;object&gt;, gives
        /// null.
        /// </summary>
        public static List<object> ToListUsing(this IEnumerable<object> source, IParameterOption option)
		{
			if (source == null)
			{
				Diagnostics.Logger.LogError(StringTable.arR());
				return null;
			}
			if (option == null)
			{
				Diagnostics.Logger.RecordNote(StringTable.arr());
				return source.ToList();
			}
			if (!Diagnostics.Logger.TryInvoke(source, StringTable.arS(), new object[] { option }, out var result))
			{
				Diagnostics.Logger.LogError(StringTable.ars() + option.GetType().Name + StringTable.QH());
				return null;
			}
			return result as List<object>;
		}
		/// <summary>
		/// An item whose outcome is null counts as not matching. The result is a materialised list.
		/// </summary>
		public static List<object> WhereMatching(this IEnumerable<object> source, ParameterOption option)
		{
			return source.Where(x => ConditionHelpers.GetOutcome(x, option.Definition).GetValueOrDefault()).ToList();
		}
		/// <summary>
		/// Unlike WhereMatching, this returns a deferred sequence, so outcomes are computed only
		/// when it is enumerated. Null entries are skipped before GetOutcome runs.
		/// </summary>
		public static IEnumerable<IResettable> WhereMatchingEntries(this IEnumerable<IResettable> source, INode requirement)
		{
			return source.Where(obj => obj != null && ConditionHelpers.GetOutcome(obj, requirement).GetValueOrDefault());
		}
		/// <summary>
		/// Null arguments give null, but a failed invocation gives a NotFound pair. Callers can
		/// therefore tell bad input (null) apart from a member that was not found (First false).
		/// </summary>
		public static Pair<bool, object> InvokeMethodResult(this object value, Element2 element)
		{
            if (value == null)
            {
                Diagnostics.Logger.LogError(StringTable.arT());
                return null;
            }
			if (element == null)
			{
				Diagnostics.Logger.LogError(StringTable.art());
				return null;
			}
			if (!Diagnostics.Logger.TryInvoke(value, StringTable.arU(), new object[] { element }, out var result))
			{
				Diagnostics.Logger.LogError(StringTable.aru() + element.GetType().Name + StringTable.QH());
				return NotFound();
			}
			return result as Pair<bool, object>;
		}
		/// <summary>
		/// The binding is resolved through its ParentNode element, so it behaves exactly like
		/// InvokeMethodResult on that node.
		/// </summary>
		public static Pair<bool, object> ResolvePath(this object value, BindingBase binding)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arT());
				return null;
			}
			if (binding?.ParentNode == null)
			{
				Diagnostics.Logger.LogError(StringTable.art());
				return null;
			}
			return InvokeMethodResult(value, binding.ParentNode);
		}
		/// <summary>
		/// The label's text is used as a path string; a blank or missing text logs an error and
		/// gives null.
		/// </summary>
		public static Pair<bool, object> ResolvePath(this object value, Label2 label)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arT());
				return null;
			}
			if (string.IsNullOrWhiteSpace(label?.Text))
			{
				Diagnostics.Logger.LogError(StringTable.StringAt1135());
				return null;
			}
			return ResolvePath(value, label.Text);
		}
        /// <summary>
        /// Handles three path forms, checked in order: dotted paths, bracket indexers, then a plain
        /// member name. Each form returns a pair whose First flag tells whether resolution
        /// succeeded.
        /// </summary>
        private static Pair<bool, object> ResolvePath(this object value, string path)
		{
			if (value == null || path == null)
				return NotFound();
			// Each dot segment is resolved by a recursive call, so "a.b[0]" becomes "a" followed
			// by "b[0]". Empty segments are dropped, so "a..b" acts like "a.b". The first failing
			// segment ends the walk with NotFound.
			if (path.Contains("."))
			{
				string[] parts = path.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
				Pair<bool, object> step = null;
				foreach (var part in parts)
				{
					step = value.ResolvePath(part);
					if (step == null || !step.First)
						return NotFound();
					value = step.Second;
				}
				return Found(value);
			}
			// Brackets must alternate starting with '[', and after a ']' only another '[' may
			// follow. For example, "items[0][1]" passes, while "items[0]x", "items[[0]]" and "a]"
			// fail. The check after the loop rejects an unclosed "items[0".
			if (path.Contains('[') || path.Contains(']'))
			{
				char expected = '[';
				bool closed = false;
				foreach (char character in path)
				{
					if (character == '[')
					{
						if (expected != '[') return InvalidPath(path);
						expected = ']';
						closed = false;
					}
					else if (character == ']')
					{
						if (expected != ']') return InvalidPath(path);
						expected = '[';
						closed = true;
					}
					else
					{
						if (closed) return InvalidPath(path);
					}
				}
				if (expected != '[') return InvalidPath(path);
				// The text before the first '[' names the member that the indexers apply to.
				var bracketIndex = path.IndexOf('[');
				var memberName = path.Substring(0, bracketIndex);
				var member = value.ResolvePath(memberName);
				if (member == null || !member.First)
					return NotFound();
				value = member.Second;
                foreach (string indexer in IndexerPattern.Matches(path).Cast<Match>().Select(match => match.Value))
                {
                    // Each match of IndexerPattern is stripped of its brackets to give the key.
                    string key = indexer.Trim('[', ']');
                    IList list = value as IList;
                    if (list != null)
                    {
                        // A list key must parse as an int inside 0..Count-1. For example, "[3]" on
                        // a three-item list gives NotFound.
                        if (int.TryParse(key, out var position) && position >= 0 && list.Count > position)
                            value = list[position];
                        else
                            return NotFound();
                    }
                    else
                    {
                        IDictionary dictionary = value as IDictionary;
                        if (dictionary != null)
						{
							// Dictionary keys are tried as a string, then as an int, then as a
							// double. For example, "[5]" on a dictionary keyed by int 5 misses the
							// string lookup and hits the int lookup. Any other value type gives
							// NotFound.
							if (dictionary.Contains(key))
								value = dictionary[key];
                            else if (int.TryParse(key, out int intKey) && dictionary.Contains(intKey))
                                value = dictionary[intKey];
                            else if (double.TryParse(key, out double doubleKey) && dictionary.Contains(doubleKey))
                                value = dictionary[doubleKey];
                            else return NotFound();
                        }
                        else return NotFound();
                    }
                }
				return Found(value);
            }
            // A public readable property without index parameters wins. After that, one reserved
            // name returns the value's runtime Type instead of a member.
            var property = FindReadableProperty(value, value.GetType(), path);
			if (property != null)
				return Found(property.GetValue(value));
			if (path == "xbaaddf70fb5d432b")
				return Found(value.GetType());

			// The dynamic cast picks the ResolveMember overload at run time: IResettable values
			// get the component-aware overload, and every other value gets the object overload.
			return ResolveMember((dynamic)value, path);
		}
		/// <summary>
		/// Only properties without index parameters count. A matching property that cannot be read
		/// makes the search continue on its declaring type's base type.
		/// </summary>
		private static PropertyInfo FindReadableProperty(object value, Type type, string name)
		{
			var property = type.GetProperties().Where(x => x.Name == name).FirstOrDefault(x => x.GetIndexParameters().Length == 0);
			if (property != null && !property.CanRead)
				property = FindReadableProperty(value, property.DeclaringType.BaseType, name);
			return property;
		}
		/// <summary>
		/// Records the rejected path as a note and returns NotFound.
		/// </summary>
		private static Pair<bool, object> InvalidPath(string path)
		{
			Diagnostics.Logger.RecordNote(path + StringTable.arV());
			return NotFound();
		}
		/// <summary>
		/// A name is tried first as a stored property, then as a type name matched against the
		/// components, and finally as an ordinary member.
		/// </summary>
		private static Pair<bool, object> ResolveMember(this IResettable value, string name)
		{
			if (value.Properties.TryGetValue(name, out var stored))
				return Found(stored);
			var targetType = Diagnostics.ArgumentInvoker.getTypeFromNameString(name, true, false);
			if (targetType != null)
			{
				var matches = value.Components.Where(x => targetType.IsAssignableFrom(x.GetType())).ToList();
				// Exactly one assignable component is returned. Two or more are ambiguous, so a
				// note with the count is recorded and NotFound is returned. Zero matches fall
				// through to the member lookup.
				if (matches.Count == 1)
					return Found(matches[0]);
				if (matches.Count > 1)
				{
					Diagnostics.Logger.RecordNote(string.Format(StringTable.arv(), matches.Count, name, value.Name));
					return NotFound();
				}
			}
			// The cast to object is needed; without it overload resolution would pick this same
			// method again and recurse forever.
			return ResolveMember((object)value, name);
		}
		/// <summary>
		/// A failed property read records a note naming the member and the value's type, then
		/// returns NotFound.
		/// </summary>
		private static Pair<bool, object> ResolveMember(this object value, string name)
		{
			if (!Diagnostics.Logger.TryGetProperty(value, name, out object result))
			{
				Diagnostics.Logger.RecordNote(StringTable.arW() + name + StringTable.arw() + value.GetType().Name + StringTable.GetString96());
				return NotFound();
			}
			return Found(result);
		}
		/// <summary>
		/// Second may legitimately be null in a found pair, so callers must test First rather than
		/// Second.
		/// </summary>
		private static Pair<bool, object> Found(object value) => new Pair<bool, object> { First = true, Second = value };
		private static Pair<bool, object> NotFound() => new Pair<bool, object> { First = false, Second = null };
		/// <summary>
		/// An EmptyNode is handled before the null check on value, because its evaluation accepts a
		/// null value. Every other operand goes to a method named by StringTable.arY() and is
		/// returned as a FlagBase.
		/// </summary>
		public static FlagBase ResolveOperand(this object value, INode operand)
		{
			if (operand is EmptyNode emptyNode)
				return Evaluate(value, emptyNode);
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (operand == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			if (!Diagnostics.Logger.TryInvoke(value, StringTable.arY(), new object[] { operand }, out var result))
			{
				var lastEntry = Diagnostics2.Cloner.GetEntries().LastOrDefault();
				// The error is skipped when the latest diagnostic entry's Summary starts with the
				// StringTable.ary() text.
				if (lastEntry == null || lastEntry.Summary?.StartsWith(StringTable.ary()) != true)
					Diagnostics.Logger.LogError(StringTable.arZ() + operand.GetType().Name + StringTable.QH());
				return null;
			}
			return result as FlagBase;
		}
		public static FlagParent Evaluate(this object value, SingleLink link)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (link == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}

			var inner = value.ResolveOperand(link.Parent);
			// The inner Enabled value is negated and null stays null. For example, inner true
			// gives false. The inner result is kept even when it is null.
			return new FlagParent(inner?.Enabled == null ? (bool?)null : !inner.Enabled.Value, inner);
		}
		/// <summary>
		/// An empty group gives a null outcome with no children, and null children are skipped. An
		/// unknown group type logs an error and gives null.
		/// </summary>
		public static FlagGroup Evaluate(this object value, NodeBase group)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (group == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			if (group.Children.Count == 0)
				return new FlagGroup(null, new List<FlagBase>());

			var results = new List<FlagBase>();
			foreach (var child in group.Children)
			{
				if (child == null)
					continue;
				var childResult = value.ResolveOperand(child);
				results.Add(childResult);
			}

			bool? outcome;
			// For a ChildList, any null child result makes the outcome null; otherwise every child
			// needs Enabled true, and a null Enabled counts as false. For an EntryList, one
			// enabled child suffices, null results are ignored, and the outcome is never null. For
			// example, children with Enabled true and null give false for a ChildList and true for
			// an EntryList.
			if (group is ChildList)
				outcome = results.Any(x => x == null) ? (bool?)null : results.All(x => x.Enabled.GetValueOrDefault());
			else if (group is EntryList)
				outcome = results.Any(x => x != null && x.Enabled.GetValueOrDefault());
			else
			{
				Diagnostics.Logger.LogError(StringTable.arZ() + group.GetType().Name + StringTable.QH());
				return null;
			}
			return new FlagGroup(outcome, results);
		}
		public static FlagValue Evaluate(this object value, WeightedNode node)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (node == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			Pair<bool, object> resolved = value.ResolvePath((BindingBase)node);
			// A path that cannot be resolved gives FlagValue(null, null), which is different from
			// a resolved value that is out of range.
			if (!(resolved?.First ?? false))
				return new FlagValue(null, null);
			var current = resolved.Second;
			bool? inRange = false;
			// The value is checked against Low with aDl and then against High with aDL, with
			// Weight passed as the options argument. The High check runs only when the Low check
			// is exactly true, so a false or null Low result is returned as it is.
			inRange = current.CompareValues(node.Mode.Low, Trigger.aDl, node.Weight);
			if (inRange == true)
				inRange = current.CompareValues(node.Mode.High, Trigger.aDL, node.Weight);
			return new FlagValue(inRange, current);
		}
		public static FlagValue Evaluate(this object value, ObjectList list)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (list == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			// The first IModelType component wins. The IKindComponent is only a fallback when that
			// gives nothing.
			object found = ((value as IResettable)?.Components.FirstOrDefault(x => x is IModelType) as IModelType)?.Value;
			if (found == null)
				found = ((value as IResettable)?.Components.FirstOrDefault(x => x is IKindComponent) as IKindComponent)?.Kind;
			// The flag is false when no IModelType value or IKindComponent kind is found,
			// including for values that are not IResettable.
			return new FlagValue(found != null && list.Items.Contains(found), found);
        }
		public static FlagValue Evaluate(this object value, ActionNode node)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (node == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			Pair<bool, object> resolved = value.ResolvePath((BindingBase)node);
			if (!(resolved?.First ?? false))
				return new FlagValue(null, null);
			object current = resolved?.Second;
			bool? matched;
			// A collection passes only if every item matches, so an empty collection gives true. A
			// string is not an IEnumerable<object>, so it is matched as a single value.
			if (current is IEnumerable<object> items)
				matched = items.All(x => x.MatchesAny(node.Parameters, node.Callback));
			else
				matched = current.MatchesAny(node.Parameters, node.Callback);
			return new FlagValue(matched, current);
		}
		public static FlagOnly Evaluate(this object value, EmptyNode node)
		{
			if (node == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			// There is no null check on value here, so the result depends only on
			// ConditionHelpers.HasValue.
			return new FlagOnly(ConditionHelpers.HasValue(value, node));
		}
		public static TypedFlag Evaluate(this object value, ValueNode node)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (node == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			// The expected type comes from a type name or from a Type stored in the node. The
			// check is exact runtime type equality, so derived types do not match.
			var expectedType = node.Value is string
				   ? Diagnostics.ArgumentInvoker.getTypeFromNameString(node.Value.ToString(), false, false)
				   : node.Value as Type;
			// A name that cannot be resolved gives TypedFlag(null, null) instead of false.
			if (expectedType == null)
				return new TypedFlag(null, null);
			var actualType = value.GetType();
			return new TypedFlag(actualType == expectedType, actualType);
        }
		public static FlagValue Evaluate(this object value, TargetNode node)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (node == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			Pair<bool, object> resolved = value.ResolvePath((BindingBase)node);
			if (!(resolved?.First ?? false))
				return new FlagValue(null, null);
			var current = resolved.Second;
			// Resolution must succeed first; presence is then judged by ObjectExtensions.IsPresent
			// on the resolved value.
			return new FlagValue(App.Conditions.ObjectExtensions.IsPresent(current), current);
		}
		public static FlagValue Evaluate(this object value, PropertyBinding binding)
		{
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.arX());
				return null;
			}
			if (binding == null)
			{
				Diagnostics.Logger.LogError(StringTable.arx());
				return null;
			}
			Pair<bool, object> resolved = value.ResolvePath((BindingBase)binding);
			if (!(resolved?.First ?? false))
				return new FlagValue(null, null);
			var current = resolved?.Second;
			// The resolved value is compared with binding.Value, using binding.Target as the
			// trigger and binding.Source as the options passed to CompareValues.
			return new FlagValue(current.CompareValues(binding.Value, binding.Target, binding.Source), current);
        }
		/// <summary>
		/// Each validation failure returns a null outcome with an empty dictionary. The detail
		/// dictionary starts with Fields, then Properties are added; a key present in both makes
		/// Dictionary.Add throw ArgumentException.
		/// </summary>
		public static FlagDetails Evaluate(this object value, SchemaNode schema)
		{
			if (string.IsNullOrWhiteSpace(schema?.Root?.Name))
			{
				Diagnostics.Logger.LogError(StringTable.arz());
				return new FlagDetails(null, new Dictionary<string, object>());
			}
			if (schema.Properties.Any(x => string.IsNullOrWhiteSpace(x.Value?.Name)))
			{
				Diagnostics.Logger.LogError(StringTable.aSA());
				return new FlagDetails(null, new Dictionary<string, object>());
			}
			if (schema.Fields.Any(x => x.Value is null))
			{
				Diagnostics.Logger.LogError(StringTable.aSa());
				return new FlagDetails(null, new Dictionary<string, object>());
			}
			var props = schema.Fields.ToDictionary(
				   kvp => kvp.Key,
				   kvp => (object)kvp.Value);
			foreach (var property in schema.Properties)
				props.Add(property.Key, property.Value);
			// EvaluateExpression writes resolved values back into props. The returned details
			// therefore hold computed values, and entries still left as Element2 or SchemaField
			// (unused by the expression) are filtered out. A non-bool script result becomes null.
			return new FlagDetails((EvaluateExpression(schema.Root, value, props) as bool?),
				props.Where(x => !(x.Value is Element2 || x.Value is SchemaField)).ToDictionary(kvp => kvp.Key, kvp => kvp.Value));
		}
		/// <summary>
		/// A value matches when CompareValues returns true under aDj for at least one reference
		/// item; a null comparison counts as no match.
		/// </summary>
		private static bool MatchesAny(this object value, List<object> reference, QueryConfig config)
				=> reference.Any(x => value.CompareValues(x, Trigger.aDj, config) == true);
		/// <summary>
		/// Rewrites the field's expression into script text and runs it. Operand keys become
		/// numbered placeholders, quoted-style literals are protected from rewriting, optional
		/// tolerance wrappers are added, and the literals are restored. Any exception ends in a
		/// logged error and null.
		/// </summary>
		private static object EvaluateExpression(this SchemaField field, object target, Dictionary<string, object> props)
		{
			try
			{
				// The globals type has ten type parameters, so at most ten operand keys can be
				// substituted. With more, Enumerable.Repeat gets a negative count and throws, and
				// the catch returns null.
				var globalsDefinition = typeof(RuleScripting.ScriptGlobals<,,,,,,,,,>);
				string expression = field.Name;
				List<ValueTuple<string, object>> arguments = new List<ValueTuple<string, object>>();
				int argumentIndex = 1;
				// Keys are replaced longest first, so a longer key such as "Width2" is
				// substituted before its prefix "Width" can split it.
				foreach (string key in props.Keys.OrderByDescending(x => x.Length).ThenByDescending(x => x))
				{
					// Matching uses plain substrings, so a key is replaced wherever its text
					// occurs in the expression.
					if (expression.Contains(key))
					{
						// The same format later names the globals property, so placeholder n in
						// the text is bound to property n.
						string placeholder = string.Format(StringTable.aSB(), argumentIndex);
						expression = expression.Replace(key, placeholder);
						argumentIndex++;

						var argument = props[key];
						if (argument is Element2 element)
						{
							// Element operands are resolved on the target. Null or NaN aborts the
							// whole expression with null, and the resolved value replaces the
							// entry in props so later uses and the returned details see it.
							argument = target.InvokeMethodResult(element)?.Second;
							if (argument == null || (argument is double xDouble && double.IsNaN(xDouble)))
								return null;
							props[key] = argument;
						}
						else if (argument is SchemaField nestedField)
						{
							// Nested fields share props, so a field already evaluated is a plain
							// value on later uses and is not evaluated again.
							argument = nestedField.EvaluateExpression(target, props);
							if (argument == null || (argument is double xDouble && double.IsNaN(xDouble)))
								return null;
							props[key] = argument;
						}						

						// Enum 속성을 사용할 경우 ToString()으로 처리
						if (argument?.GetType().IsEnum == true)
							argument = argument.ToString();

						arguments.Add(new ValueTuple<string, object>(key, argument));
					}
				}
				// Each argument's runtime type becomes a generic argument, with object for null.
				// The remaining slots up to ten are padded with object.
				Type[] argumentTypes = arguments.Select(x => x.Item2?.GetType() ?? typeof(object)).ToArray();
				argumentTypes = argumentTypes.Concat(Enumerable.Repeat(typeof(object), 10 - argumentTypes.Length)).ToArray();
				Type globalsType = globalsDefinition.MakeGenericType(argumentTypes);
				object globals = Activator.CreateInstance(globalsType);
				// The counter restarts so property n receives argument n, in the same order the
				// placeholders were assigned.
				argumentIndex = 1;
				foreach (var argumentEntry in arguments)
				{
					string propertyName = string.Format(StringTable.aSB(), argumentIndex);
					globalsType.GetProperty(propertyName).SetValue(globals, argumentEntry.Item2);
					argumentIndex++;
				}
				Dictionary<string, string> dict_validInvariant = new Dictionary<string, string>();
				string literalPattern = StringTable.aSb();
				int literalIndex = 0;
				// Literals are taken longest first and Distinct keeps Add from seeing a duplicate
				// placeholder. They are swapped out so that the case, operator and tolerance
				// rewrites below cannot alter them.
				foreach (string literal in Regex.Matches(expression, literalPattern).Cast<Match>()
					.Select(match => match.Value).Distinct()
					.OrderByDescending(x => x.Length))
				{
					literalIndex++;
					string literalPlaceholder = string.Format(StringTable.aSC(), literalIndex);
					expression = expression.Replace(literal, literalPlaceholder);
					dict_validInvariant.Add(literalPlaceholder, literal.Replace(StringTable.Text490(), StringTable.GetString72()));
				}
				expression = expression.Trim();
				expression = Regex.Replace(expression, StringTable.aSc(), StringTable.aSc(), RegexOptions.IgnoreCase);
				expression = Regex.Replace(expression, StringTable.aSD(), StringTable.aSD(), RegexOptions.IgnoreCase);
				expression = expression.Replace(StringTable.Ys(), StringTable.aSd()).Replace(StringTable.YT(), StringTable.aSE());

				string operatorPattern = StringTable.aSe();
				expression = Regex.Replace(expression, operatorPattern, StringTable.aSF());

				// When the expression starts with the StringTable.aSc() text, it is split on
				// commas and rebuilt segment by segment. Segments starting with either table
				// prefix get the text between the prefix and the first ':' wrapped in two table
				// strings. Such a segment must contain ':', or Substring throws and the catch
				// returns null.
				if (expression.StartsWith(StringTable.aSc()))
				{
					string[] segments = expression.Split(',');
					string rebuilt = StringTable.aSf();
					foreach (var segment in segments)
					{
						string trimmed = segment.Trim();
						int prefixLength = 0;
						if (trimmed.StartsWith(StringTable.aSc())) prefixLength = 3;
						else if (trimmed.StartsWith(StringTable.aSG())) prefixLength = 7;
						if (prefixLength != 0)
						{
							var colonIndex = trimmed.IndexOf(':');
							trimmed = trimmed.Substring(0, prefixLength) + StringTable.GetString167() + trimmed.Substring(prefixLength, colonIndex - prefixLength) + StringTable.GetString169() + trimmed.Substring(colonIndex);
						}

						rebuilt += trimmed.Replace(StringTable.GetString243(), StringTable.aSg()) + StringTable.aSH();
					}
					rebuilt += StringTable.aSh();
					expression = rebuilt;
				}
				// The tolerance must be a boxed double that is not NaN and not negative. For
				// example, an int tolerance of 1 fails the is double test and logs an error.
				if (field.Tolerance != null)
				{
					if (field.Tolerance is double tolerance)
					{
						if (double.IsNaN(tolerance) || tolerance < 0)
						{
							Diagnostics.Logger.LogError(StringTable.aSI() + field.Name + StringTable.aSi());
							return null;
						}
						// Tolerance wrapping runs while literals are still placeholders, so
						// literal text cannot be taken for an operator.
						expression = expression.ApplyTolerance(tolerance);
					}
					else
					{
						Diagnostics.Logger.LogError(StringTable.aSI() + field.Name + StringTable.aSJ());
						return null;
					}
				}
				// Longer placeholders are restored first, so one that extends another, such as
				// index 12 against index 1 under the same format, is replaced whole.
				foreach (var placeholderKey in dict_validInvariant.Keys.OrderByDescending(x => x.Length))
					expression = expression.Replace(placeholderKey, dict_validInvariant[placeholderKey]);
				// The compiled script is cached by its final text and globals type, then run with
				// the filled globals object.
				return RunScript(expression, globals);
			}
			catch (Exception)
			{
				Diagnostics.Logger.LogError(StringTable.aSI() + field.Name + StringTable.aSj());
				return null;
			}
		}
		/// <summary>
		/// Maps the six comparison triggers to operator text; ApplyTolerance skips any trigger
		/// whose text is blank or whitespace.
		/// </summary>
		private static string ToOperatorSymbol(this Trigger trigger)
		{
			return trigger switch
			{
				Trigger.aDj => StringTable.GetString69(),
				Trigger.aDK => StringTable.aSK(),
				Trigger.aDM => StringTable.GetString173(),
				Trigger.aDl => StringTable.aSk(),
				Trigger.aDk => StringTable.GetString172(),
				Trigger.aDL => StringTable.aSL(),
				_ => StringTable.GetString1(),
			};
		}
		/// <summary>
		/// Fills the trigger's template with both operands and the tolerance; unsupported triggers
		/// give null.
		/// </summary>
		private static string FormatToleranceComparison(string left, string right, Trigger trigger, double tolerance)
		{
			return trigger switch
			{
				Trigger.aDj => string.Format(StringTable.aSl(), left, right, tolerance),
				Trigger.aDK => string.Format(StringTable.aSM(), left, right, tolerance),
				Trigger.aDM => string.Format(StringTable.aSm(), left, right, tolerance),
				Trigger.aDl => string.Format(StringTable.aSN(), left, right, tolerance),
				Trigger.aDk => string.Format(StringTable.aSn(), left, right, tolerance),
				Trigger.aDL => string.Format(StringTable.aSO(), left, right, tolerance),
				_ => null,
			};
		}
		/// <summary>
		/// The six comparison triggers are rewritten one at a time in this fixed order, each pass
		/// working on the text left by the previous one.
		/// </summary>
		private static string ApplyTolerance(this string expression, double tolerance)
		{
			expression = expression.ApplyTolerance(Trigger.aDM, tolerance);
			expression = expression.ApplyTolerance(Trigger.aDl, tolerance);
			expression = expression.ApplyTolerance(Trigger.aDk, tolerance);
			expression = expression.ApplyTolerance(Trigger.aDL, tolerance);
			expression = expression.ApplyTolerance(Trigger.aDj, tolerance);
			expression = expression.ApplyTolerance(Trigger.aDK, tolerance);
			return expression;
		}
		/// <summary>
		/// Wraps every comparison that uses the trigger's operator in the tolerance template. Group
		/// 1 is the left operand text and group 3 the right.
		/// </summary>
		private static string ApplyTolerance(this string expression, Trigger trigger, double tolerance)
		{
			string symbol = ToOperatorSymbol(trigger);
			if (string.IsNullOrWhiteSpace(symbol))
				return expression;
			Dictionary<Match, string> replacements = new Dictionary<Match, string>();
			string pattern = string.Concat(StringTable.aSo(), symbol, StringTable.aSP());
			foreach (Match match in Regex.Matches(expression, pattern))
			{
				string left = match.Groups[1].Value;
				string right = match.Groups[3].Value;
				int leftCut = -1;
				int rightCut = -1;
				if (left.Contains(StringTable.aSp()))
				{
					leftCut = left.IndexOf(StringTable.aSp()) + 6;
					left = left.Substring(leftCut + 1);
				}
				// Unbalanced parentheses stay outside the wrapper. For example, left "(a" and
				// right "b)" become operands "a" and "b", and the replacement is "(" plus the
				// formatted comparison plus ")".
				if (left.Count(c => c == '(') > left.Count(c => c == ')'))
				{
					var openIndex = left.IndexOf('(');
					if (leftCut == -1) leftCut = openIndex; else leftCut += openIndex + 1;
					left = left.Substring(openIndex + 1);
				}
				if (right.Count(c => c == ')') > right.Count(c => c == '('))
				{
					rightCut = right.LastIndexOf(')');
					right = right.Substring(0, rightCut);
				}
				// Comparisons with a double quote in either operand are left as written.
				if (left.Contains('"') || right.Contains('"')) continue;
                string replacement = FormatToleranceComparison(left, right, trigger, tolerance);
				if (leftCut != -1)
					replacement = match.Groups[1].Value.Substring(0, leftCut + 1) + replacement;
				if (rightCut != -1)
					replacement = replacement + match.Groups[3].Value.Substring(rightCut);
				replacements[match] = replacement;
			}
			string result = expression;
			// Replacements are applied from the highest index down, so the positions of earlier
			// matches stay valid as lengths change.
			foreach (var entry in replacements.OrderByDescending(x => x.Key.Index))
				result = result.Remove(entry.Key.Index, entry.Key.Length).Insert(entry.Key.Index, entry.Value);
			return result;
		}
		/// <summary>
		/// Blocks on the task's Result. A script failure surfaces as an AggregateException, which
		/// the catch in EvaluateExpression turns into null.
		/// </summary>
		private static object RunScript(string code, object globals)
		{
			return GetScript(code, globals.GetType()).RunAsync(globals).Result.ReturnValue;
		}
		/// <summary>
		/// The key is the code together with the globals type, so the same text with different
		/// argument types is compiled separately.
		/// </summary>
		private static Script GetScript(string code, Type globalsType)
		{
			var cacheKey = (code, globalsType);
			if (!ScriptCache.TryGetValue(cacheKey, out var script))
			{
				script = CSharpScript.Create(code, globalsType: globalsType);
				ScriptCache.Add(cacheKey, script);
			}
			return script;
		}
		/// <summary>
		/// Regex built from StringTable.aSU(); ResolvePath uses it to pull each bracketed indexer
		/// out of a path.
		/// </summary>
		private static readonly Regex IndexerPattern = new Regex(StringTable.aSU());
		private static Dictionary<(string, Type), Script> ScriptCache = new Dictionary<(string, Type), Script>();
		/// <summary>
		/// A null item or null value logs an error and gives null. Otherwise item goes to a method
		/// named by StringTable.aSR(), and a non-RangeCondition result becomes null.
		/// </summary>
		public static RangeCondition ResolveSource(this object value, IOptionItem item)
		{
			if (item == null)
			{
				Diagnostics.Logger.LogError(StringTable.aSQ());
				return null;
			}
			if (value == null)
			{
				Diagnostics.Logger.LogError(StringTable.aSq());
				return null;
			}
			if (!Diagnostics.Logger.TryInvoke(value, StringTable.aSR(), new object[] { item }, out var result))
			{
				Diagnostics.Logger.LogError(StringTable.aSr() + item.GetType().Name + StringTable.QH());
				return null;
			}
			return result as RangeCondition;
		}
        /// <summary>
        /// Always returns a RangeCondition, even after an exception, carrying whatever keys and
        /// result were computed before the failure.
        /// </summary>
        public static RangeCondition EvaluateTimed(this object value, ItemRecord record)
        {
            if (record == null)
            {
                Diagnostics.Logger.LogError(StringTable.aSQ());
                return null;
            }
			IComparable recordKey = null;
			IComparable valueKey = null;
            FlagBase result = null;
			var entries = new List<RecordEntry>();
            var start = DateTime.UtcNow;
            try
			{
				recordKey = App.Conditions.ObjectExtensions.ToComparable(record);
				valueKey = value != null ? App.Conditions.ObjectExtensions.ToComparable(value) : null;
				// A null value gives a null valueKey, and ResolveOperand logs an error and returns
				// null unless the schema is an EmptyNode.
				result = value.ResolveOperand(record.Schema);
			}
			catch (Exception ex)
			{
				Diagnostics.Logger.LogError(StringTable.aSS() + ex.Message);
			}
			finally
			{
				// Entries logged since start are taken out of the logger and kept with this result
				// instead, whether or not evaluation threw.
				entries = Diagnostics2.Cloner.GetEntriesSince(start);
				Diagnostics2.Logger.DiscardEntries(entries);
            }
			return new RangeCondition(recordKey, valueKey, result, entries);
        }
		public static ClauseSpec ConvertToGroup(this IEnumerable<object> source, IDefinitionSpec spec)
		{
			if (source == null)
			{
				Diagnostics.Logger.LogError(StringTable.aSs());
				return null;
			}
			if (!Diagnostics.Logger.TryInvoke(source, StringTable.aST(), new object[] { spec }, out var result))
			{
				Diagnostics.Logger.LogError(StringTable.aSt() + spec.GetType().Name + StringTable.QH());
				return null;
			}
			// The direct cast means a result of another type throws InvalidCastException instead
			// of becoming null.
			return (ClauseSpec)result;
		}
		public static ClauseSpec ApplyGroup(this IEnumerable<object> source, ItemDefinition definition)
		{
            // If ToListUsing gives null, an empty list is used so the condition list is empty
            // instead of null.
            List<object> flist = source.ToListUsing(definition.Kind) ?? new List<object>();
			// Every item is paired with every option in item-major order. For example, two items
			// and three options give six conditions: item one with options one to three, then item
			// two.
			List<RangeCondition> conditions = flist.SelectMany(x => definition.Options.Select(option => x.ResolveSource(option))).ToList();
			return new ClauseSpec(definition, flist, conditions);
		}
	}
}
