/*
 * Assembles filter trees from App.Graph nodes and wraps them into a config entry or an
 * ObjectRegistry. The field helpers each return a node whose Owner is a TextNode holding the field
 * name, plus a value or range. CreateConjunction, CreateDisjunction and CreateFormula nest such
 * nodes into ContainerNode or ListNode groups. BuildMapping pairs filter items with targets by
 * position. No state is kept between calls, so the methods can be called in any order.
 */
using System.Collections.Generic;
using System.Linq;

namespace App.Conditions {
    public static class FormulaFactory
    {
        /// <summary>
        /// Builds the range from average and standartDeviation with CreateRange and stores reject
        /// unchanged as Ratio; when reject is omitted, Ratio is 1e-06.
        /// </summary>
        public static App.Graph.Positioning CreateBoundedTerm(string fieldName, double average, double standartDeviation, double reject = 1e-06)
        {
            Analytics.Interval range = DataBuilders.Builders.CreateRange(average, standartDeviation);
            var ScheduleFieldCondition = new App.Graph.Positioning() { Owner = new App.Graph.TextNode { Text = fieldName }, Anchor = range, Ratio = reject };
            return ScheduleFieldCondition;
        }

        /// <summary>
        /// The two items go into Children2 in argument order; neither is checked for null.
        /// </summary>
        public static App.Graph.ContainerNode CreateConjunction(App.Graph.FilterItem first, App.Graph.FilterItem second)
        {
            var ruleGroup = new App.Graph.ContainerNode
            {
                Children2 = new List<App.Graph.FilterItem>()
            {
                first,
                second
            }
            };
            return ruleGroup;
        }

        /// <summary>
        /// Same shape as CreateConjunction, but the pair goes into the Nodes list of a ListNode.
        /// </summary>
        public static App.Graph.ListNode CreateDisjunction(App.Graph.FilterItem first, App.Graph.FilterItem second)
        {
            var rGroup = new App.Graph.ListNode
            {
                Nodes = new List<App.Graph.FilterItem>()
            {
                first,
                second
            }
            };
            return rGroup;
        }

        public static App.Entries.ConfigEntry CreateFormula(List<App.Graph.FilterItem> rules, List<App.Items.IRecord> elements, string familyName = "", string typeName = "", string tagName = "")
        {
            App.Graph.FilterItem rule;

            // A single rule is used as it is, without a wrapper. Zero or several rules become the
            // Children2 of one ContainerNode, so an empty list yields an empty container. A null
            // rules list throws on Count.
            if (rules.Count != 1)
            {
                var r = new App.Graph.ContainerNode() { Children2 = rules };
                rule = r;
            }
            else
            {
                rule = rules[0];
            }
            var tag = new App.Entries.ConfigEntry {Options =
            new App.Options2.ElementReference
           {
               Target = rule
           },
                Items = elements.Where(a=>a!=null).ToList(),
                Description = familyName,
                Description2 = typeName,
                Name2 = tagName
            };
            return tag;
        }

        /// <summary>
        /// Each of the five value helpers below builds the same Binding2 and differs only in Mode;
        /// here it is Equal.
        /// </summary>
        public static App.Graph.Binding2 CreateLabelledValue(string fieldName, object value, object extra = null)
        {
            var condition = new App.Graph.Binding2()
            {
                Owner = new App.Graph.TextNode { Text = fieldName },
                Data = value,
                Mode = global::Model.Choices.ChoiceSlot.Equal,
                Extra = extra
            };
            return condition;
        }

        public static App.Graph.Binding2 CreateValueNamed(string fieldName, object value, object extra = null)
        {
            var condition = new App.Graph.Binding2()
            {
                Owner = new App.Graph.TextNode { Text = fieldName },
                Data = value,
                Mode = global::Model.Choices.ChoiceSlot.Greater,
                Extra = extra
            };
            return condition;
        }

        public static App.Graph.Binding2 CreateTaggedValue(string fieldName, object value, object extra = null)
        {
            var condition = new App.Graph.Binding2()
            {
                Owner = new App.Graph.TextNode { Text = fieldName },
                Data = value,
                Mode = global::Model.Choices.ChoiceSlot.GreaterOrEqual,
                Extra = extra
            };
            return condition;
        }

        public static App.Graph.Binding2 CreateCountedValue(string fieldName, object value, object extra = null)
        {
            var condition = new App.Graph.Binding2()
            {
                Owner = new App.Graph.TextNode { Text = fieldName },
                Data = value,
                Mode = global::Model.Choices.ChoiceSlot.NotEqual,
                Extra = extra
            };
            return condition;
        }

        public static App.Graph.Binding2 CreateIndexedValue(string fieldName, object value, object extra = null)
        {
            var condition = new App.Graph.Binding2()
            {
                Owner = new App.Graph.TextNode { Text = fieldName },
                Data = value,
                Mode = global::Model.Choices.ChoiceSlot.Less,
                Extra = extra
            };
            return condition;
        }

        public static Metadata.ObjectRegistry BuildMapping(IEnumerable<App.Graph.FilterItem> keys, IEnumerable<Metadata.Target2> values)
        {
            // A null input is logged and yields null, not an exception.
            if (keys == null || values == null)
            {
                Diagnostics.Logger.Log(Resources.StringTable.MappingInputMissing());
                return null;
            }
            else
            {
                // Count() walks each sequence once here, and keys is walked again below. Unequal
                // counts, such as three keys and two values, are logged and yield null.
                if (!(keys.Count() == values.Count()))
                {
                    Diagnostics.Logger.Log(Resources.StringTable.MappingCountMismatch());
                    return null;
                }
                else
                {
                    var registry = new Metadata.ObjectRegistry();

                    // Values are paired with keys by position: the enumerator moves one step per
                    // key, and the count check above keeps it from running out. Two empty
                    // sequences give an empty registry.
                    var valueEnumerator = values.GetEnumerator();
                    foreach (var key in keys)
                    {
                        valueEnumerator.MoveNext();
                        registry.Registry.Add(key, valueEnumerator.Current);

                    }
                    return registry;
                }
            }
        }
    }
}
