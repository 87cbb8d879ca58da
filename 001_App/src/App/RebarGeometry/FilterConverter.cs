/*
 * Turns Revit parameter filter elements into a tree of App.Graph nodes. BuildFilterTree takes each
 * filter's element filter and hands it to AppendFilters. AppendFilters recurses through it:
 * logical AND groups become ContainerNode, logical OR groups become ListNode, and each parameter
 * rule becomes a node through the ConvertRule overloads. Double rules also need the parameter's
 * unit type name. ResolveParameterName looks this up and stores it in a static cache keyed by
 * document and parameter id. Rule types that are not handled are logged and dropped.
 */
using System.Collections.Generic;
using System.Linq;
using Autodesk.Revit.DB;
using Diagnostics;
using App.Graph;
using RevitExtensions;
using Model.Groups;
using Model.Choices;
using FilterModel;
using Resources;
using RevitElementExtensions = RevitExtensions.ElementExtensions;
using IParentNode = App.Graph.IParentNode;
using TextNode = App.Graph.TextNode;

namespace App.RebarGeometry
{
    public static class FilterConverter
    {
        /// <summary>
        /// Static, so every call and every open document shares these entries for the life of the
        /// process. Keys compare the Document reference together with the parameter id's integer
        /// value.
        /// </summary>
        private static readonly Dictionary<(Document, long), string> ParameterTypeCache = new Dictionary<(Document, long), string>();
        
        /// <summary>
        /// Builds one tree per filter element and lifts that tree's top-level children into a
        /// single ContainerNode. Each filter's own root container is therefore discarded, and the
        /// results of all the filters sit side by side. An empty list yields an empty container,
        /// not null.
        /// </summary>
        public static IParentNode BuildFilterTree(this List<ParameterFilterElement> parameterFilters, 
            Document document, BuiltInCategory category)
        {
            var result = new ContainerNode();
            
            foreach (var elementFilter in parameterFilters)
            {
                var filter = elementFilter.BuildFilterTree(document, category);
                
                // The single-filter overload returns null when its inputs or element filter are
                // missing. Such filters, and filters whose rules all failed to convert, add
                // nothing here.
                if (filter != null && filter.Children != null && filter.Children.Count > 0)
                    result.Children2.AddRange(filter.Children);
            }

            return result;
        }

        /// <summary>
        /// Returns null for null inputs or a filter element without an element filter. Otherwise it
        /// returns a ContainerNode, which may have no children if no rule converted.
        /// </summary>
        public static IParentNode BuildFilterTree(this ParameterFilterElement parameterFilter, Document document, BuiltInCategory category)
        {
            if (parameterFilter == null || document == null) return null;
            var filter = parameterFilter.GetElementFilter();
            if (filter == null) return null;
            IParentNode filterItem = new ContainerNode();
            filterItem.AppendFilters(filter, document, category);
            return filterItem;
        }

        /// <summary>
        /// A nested group is attached only when it has children. This way a group whose rules were
        /// all dropped vanishes instead of leaving an empty node. Filter types other than the three
        /// checked here are ignored without logging.
        /// </summary>
        public static void AppendFilters(this IParentNode parent, ElementFilter filter, Document document, BuiltInCategory category)
        {
            if (filter == null) return;
            if (filter is LogicalAndFilter logicalAndFilter)
            {
                IParentNode nestedAndItem = new ContainerNode();

                foreach (var elementFilter in logicalAndFilter.GetFilters())
                    nestedAndItem.AppendFilters(elementFilter, document, category);

                if (nestedAndItem.Children.Any())
                    parent.Children.Add((FilterItem)nestedAndItem);
            }

            else if (filter is LogicalOrFilter logicalOrFilter)
            {
                IParentNode nestedOrItem = new ListNode();

                foreach (var elementFilter in logicalOrFilter.GetFilters())
                    nestedOrItem.AppendFilters(elementFilter, document, category);

                if (nestedOrItem.Children.Any())
                    parent.Children.Add((FilterItem)nestedOrItem);
            }

            else if (filter is ElementParameterFilter parameterFilter)
            {
                // Rules of one parameter filter are added straight to the parent rather than
                // grouped, so they become siblings of whatever else the parent holds.
                var filterRules = parameterFilter.GetRules();
                foreach (var filterRule in filterRules)
                {
                    var filterRuleItem = filterRule.ConvertRule(document, category);
                    if (filterRuleItem != null)
                        parent.Children.Add(filterRuleItem);
                }
            }

        }

        /// <summary>
        /// Dispatches on the rule's runtime type. An inverse rule converts its inner rule
        /// recursively and wraps the result in a SingleChildNode. If the inner rule cannot be
        /// converted, the whole inverse rule yields null.
        /// </summary>
        public static FilterItem ConvertRule(this FilterRule filterRule, Document document, BuiltInCategory category)
        {
            if (filterRule == null || document == null) return null;
            if (filterRule is FilterInverseRule filterInverseRule)
            {
                var innerRule = filterInverseRule.GetInnerRule();
                var innerFilter = innerRule?.ConvertRule(document, category);
                if (innerFilter == null) return null;
                var findItem = new SingleChildNode() { Child = innerFilter };
                return findItem;
            }
            
            var rule = filterRule.GetRuleParameter();
            var parameter = RevitElementExtensions.GetParameterLabel(document, rule.GetIntegerId());
            // The unit type name is resolved for every rule, even though only the double case
            // below uses it. This happens before the blank-label check, so it also runs for rules
            // that are then dropped.
            var paramStrType = ResolveParameterName(document, rule, category);
            // A parameter without a label is dropped; AppendFilters skips the null result.
            if (string.IsNullOrWhiteSpace(parameter)) return null;
            
            switch (filterRule)
            {
                case FilterStringRule filterStringRule:
                    
                    return filterStringRule.ConvertRule(parameter);


                case FilterIntegerRule filterIntegerRule:
                    return filterIntegerRule.ConvertRule(parameter);


                
                case FilterDoubleRule filterDoubleRule:
                
                    return filterDoubleRule.ConvertRule(parameter, paramStrType);

                case HasValueFilterRule hasValueFilterRule:
                    return hasValueFilterRule.ConvertRule(parameter);

                case HasNoValueFilterRule hasNoValueFilterRule:
                    return hasNoValueFilterRule.ConvertRule(parameter);

                case FilterElementIdRule filterElementIdRule:
                    return filterElementIdRule.ConvertRule(parameter);

                // The returned null makes AppendFilters skip this rule. Only the log records that
                // it was lost.
                default:
                    Logger.Log(StringTable.UnsupportedRulePrefix() + filterRule.GetType().Name + StringTable.UnsupportedRuleSuffix());
                    return null;
            }
        }
        
        public static FilterItem ConvertRule(this FilterStringRule rule, string parameterName)
        {
            // Equal is the fallback, so an evaluator type not listed below is treated as an
            // equality test.
            var eb = ChoiceSlot.Equal;
            var evaluator = rule.GetEvaluator();
            switch (evaluator)
            {
                case FilterStringBeginsWith _: eb = ChoiceSlot.BeginsWith; break;
                case FilterStringEndsWith _: eb = ChoiceSlot.EndsWith; break;
                case FilterStringContains _: eb = ChoiceSlot.Contains; break;
                case FilterStringEquals _: eb = ChoiceSlot.Equal; break;
                case FilterStringGreater _: eb = ChoiceSlot.Greater; break;
                case FilterStringGreaterOrEqual _: eb = ChoiceSlot.GreaterOrEqual; break;
                case FilterStringLess _: eb = ChoiceSlot.Less; break;
                case FilterStringLessOrEqual _: eb = ChoiceSlot.LessOrEqual; break;
            }

            // Only the three keys known to ToLabel produce a display label and a TextNode owner.
            // Any other name gives null and falls back to an OptionalFlag keyed by the raw
            // parameter name.
            var parameter = parameterName.ToLabel();
            DataItem valueType;
            if (string.IsNullOrWhiteSpace(parameter))
            {
                valueType = new OptionalFlag(){Key = parameterName};
            }
            else
            {
                valueType = new TextNode() { Text = parameter };
            }
            
            var findItem = new Binding2()
            {
                Owner = valueType,
                Mode = eb,
                Data = rule.RuleString
            };
            return findItem;
        }
        
        /// <summary>
        /// Stores the raw integer as Data with no unit conversion. The operator comes from
        /// ToOperator, so evaluators it doesn't map default to Equal.
        /// </summary>
        public static FilterItem ConvertRule(this FilterIntegerRule rule, string parameterName)
        {
            var choice = ToOperator(rule.GetEvaluator());
            var findItem = new Binding2()
            {
                Mode = choice,
                Data = rule.RuleValue,
                Owner = new OptionalFlag(){Key = parameterName}
            };
            return findItem;

        }
        
        /// <summary>
        /// Revit stores double rule values in internal units. The type name is turned into a
        /// ForgeTypeId, then its measurable spec, then that spec's default unit, and the value is
        /// converted into that unit. For example, if the default unit were millimetres, an internal
        /// length of 1.0 feet would become 304.8.
        /// </summary>
        public static FilterItem ConvertRule(this FilterDoubleRule rule, string parameterName, string parameterType)
        {
            var choice = ToOperator(rule.GetEvaluator());
            var parameterValueForge = RevitElementExtensions.ToForgeTypeId2(parameterType);
            var unitValueForge = parameterValueForge.GetMeasurableSpec();
            var unitValueTemp = RevitElementExtensions.GetDefaultUnit(unitValueForge);
            var v = UnitUtils.ConvertFromInternalUnits(rule.RuleValue, unitValueTemp);
            var findItem = new Binding2()
            {
                Mode = choice,
                Owner = new OptionalFlag(){Key = parameterName},
                Data = new ValueRecord() { Amount = v , Text = parameterType}
            };
            return findItem;

        }
        
        /// <summary>
        /// A has-value test carries no operator or value, only the parameter it targets.
        /// </summary>
        public static FilterItem ConvertRule(this HasValueFilterRule rule, string parameterName)
        {
            var findItem = new ValueHolder() { Target = new OptionalFlag() { Key = parameterName } };
            return findItem;
        }
        
        public static FilterItem ConvertRule(this HasNoValueFilterRule rule, string parameterName)
        {
            // Built like the has-value node but wrapped in a SingleChildNode, the same wrapper
            // used for inverse rules.
            var findItem = new SingleChildNode() { Child = new ValueHolder() { Target = new OptionalFlag() { Key = parameterName } } };
            return findItem;
        }

        public static FilterItem ConvertRule(this FilterElementIdRule rule, string parameterName)
        {
            var choice = ToOperator(rule.GetEvaluator());
            var ruleValue = rule.RuleValue;
            long value;
            // A missing element id becomes 0. Otherwise Data holds the id's integer value, not the
            // element itself.
            if (ruleValue == null)
            {
                value = 0;
            }
            else
            {
                value = ruleValue.GetIntegerId();
            }

            var findItem = new Binding2()
            {
                Mode = choice,
                Data = value,
                Owner = new OptionalFlag(){Key = parameterName}
            };
            return findItem;
        }

        /// <summary>
        /// Returns null when neither lookup finds a non-blank type name. Because only successful
        /// results are cached, those misses repeat the element scan on every call.
        /// </summary>
        public static string ResolveParameterName(Document document, ElementId parameterId, BuiltInCategory category)
        {
            
                // Cache key is the document and the parameter id's integer value; category is
                // not part of the key, so one id maps to a single type name per document.
                // Only non-blank names are stored, so a failed lookup is retried on every call.
                if (ParameterTypeCache.TryGetValue((document, parameterId.GetIntegerId()), out var v))
                    return v;
                
                // Built-in parameters have negative ids in Revit and have no ParameterElement.
                // Only positive ids try the definition's data type; the rest go straight to the
                // category scan.
                if (parameterId.GetIntegerId() > 0)
                {
                    var type = (document.GetElement(parameterId) as ParameterElement)?.GetDefinition()?.GetDataType()?.GetUnitTypeName();
                    if (!string.IsNullOrWhiteSpace(type))
                    {
                        ParameterTypeCache[(document, parameterId.GetIntegerId())] = type;
                        return type;
                    }

                }
                
                // Fallback: takes the type name from the first matching parameter found on an
                // element of the category.
                var param = document.FindParameter(parameterId, category);
                var paramStrType = param?.GetParameterUnitTypeName();
                if (!string.IsNullOrWhiteSpace(paramStrType))
                  {
                      ParameterTypeCache[(document, parameterId.GetIntegerId())] = paramStrType;
                      return paramStrType;
                  }
                return null;
        }
        
        /// <summary>
        /// Walks every element of the category and every parameter on each element, returning the
        /// first parameter whose id matches. Cost grows with elements times parameters. The result
        /// is null when the category has no elements or none carries the parameter.
        /// </summary>
        public static Parameter FindParameter(this Document document, ElementId parameterId, BuiltInCategory category)
        {
            
            foreach (Element element in new FilteredElementCollector(document).OfCategory(category).ToElements())
            {
                foreach (Parameter parameter in element.Parameters)
                {
                    if (parameter.Id == parameterId)
                    {
                        return parameter;
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Shared by the integer, double and element-id rules. Any evaluator other than these five
        /// maps to Equal.
        /// </summary>
        public static ChoiceSlot ToOperator(FilterNumericRuleEvaluator evaluator)
        {
            if (evaluator is FilterNumericEquals) return ChoiceSlot.Equal;
            if (evaluator is FilterNumericGreater) return ChoiceSlot.Greater;
            if (evaluator is FilterNumericGreaterOrEqual) return ChoiceSlot.GreaterOrEqual;
            if (evaluator is FilterNumericLess) return ChoiceSlot.Less;
            if (evaluator is FilterNumericLessOrEqual) return ChoiceSlot.LessOrEqual;
            return ChoiceSlot.Equal;
        }
        /// <summary>
        /// Matches the text exactly against three string-table keys; the third key maps to Text117.
        /// Every other input, including null, returns null, and the string-rule converter relies on
        /// that null to pick an OptionalFlag owner.
        /// </summary>
        public static string ToLabel(this string text)
        {
            if (text == StringTable.LabelKey1())
                return StringTable.Label1();
            if (text == StringTable.LabelKey2())
                return StringTable.Label2();
            if (text == StringTable.LabelKey3())
                return StringTable.Text117();
            return null;
        }
    }
}
