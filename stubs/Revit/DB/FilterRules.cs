// Stand-in for the host's API (Autodesk.Revit.DB): the rules of a parameter filter (string,
// integer, double and element id rules with their evaluators, has (no) value, inverse) and the
// filter that passes an element when all its rules pass on the element's parameters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Autodesk.Revit.DB
{
    public class ParameterValueProvider
    {
        public ParameterValueProvider(ElementId parameter) { Parameter = parameter; }
        public ElementId Parameter { get; }
    }

    public abstract class FilterRule
    {
        public abstract ElementId GetRuleParameter();
        public abstract bool ElementPasses(Element element);
        protected static Parameter Find(Element element, ElementId parameter) => element.Parameters.FirstOrDefault(p => p.Id == parameter);
    }

    public class FilterInverseRule : FilterRule
    {
        private readonly FilterRule inner;
        public FilterInverseRule(FilterRule innerRule) { inner = innerRule; }
        public FilterRule GetInnerRule() => inner;
        public override ElementId GetRuleParameter() => inner.GetRuleParameter();
        public override bool ElementPasses(Element element) => !inner.ElementPasses(element);
    }

    public class HasValueFilterRule : FilterRule
    {
        private readonly ElementId parameter;
        public HasValueFilterRule(ElementId parameter) { this.parameter = parameter; }
        public override ElementId GetRuleParameter() => parameter;
        public override bool ElementPasses(Element element) => Find(element, parameter)?.HasValue == true;
    }

    public class HasNoValueFilterRule : FilterRule
    {
        private readonly ElementId parameter;
        public HasNoValueFilterRule(ElementId parameter) { this.parameter = parameter; }
        public override ElementId GetRuleParameter() => parameter;
        public override bool ElementPasses(Element element) => Find(element, parameter)?.HasValue != true;
    }

    public abstract class FilterStringRuleEvaluator { public abstract bool Evaluate(string value, string ruleString); }
    public class FilterStringBeginsWith : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => v.StartsWith(r, StringComparison.OrdinalIgnoreCase); }
    public class FilterStringEndsWith : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => v.EndsWith(r, StringComparison.OrdinalIgnoreCase); }
    public class FilterStringContains : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => v.IndexOf(r, StringComparison.OrdinalIgnoreCase) >= 0; }
    public class FilterStringEquals : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => string.Compare(v, r, StringComparison.OrdinalIgnoreCase) == 0; }
    public class FilterStringGreater : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => string.Compare(v, r, StringComparison.OrdinalIgnoreCase) > 0; }
    public class FilterStringGreaterOrEqual : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => string.Compare(v, r, StringComparison.OrdinalIgnoreCase) >= 0; }
    public class FilterStringLess : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => string.Compare(v, r, StringComparison.OrdinalIgnoreCase) < 0; }
    public class FilterStringLessOrEqual : FilterStringRuleEvaluator { public override bool Evaluate(string v, string r) => string.Compare(v, r, StringComparison.OrdinalIgnoreCase) <= 0; }

    public abstract class FilterNumericRuleEvaluator { public abstract bool Evaluate(int comparison); }
    public class FilterNumericEquals : FilterNumericRuleEvaluator { public override bool Evaluate(int c) => c == 0; }
    public class FilterNumericGreater : FilterNumericRuleEvaluator { public override bool Evaluate(int c) => c > 0; }
    public class FilterNumericGreaterOrEqual : FilterNumericRuleEvaluator { public override bool Evaluate(int c) => c >= 0; }
    public class FilterNumericLess : FilterNumericRuleEvaluator { public override bool Evaluate(int c) => c < 0; }
    public class FilterNumericLessOrEqual : FilterNumericRuleEvaluator { public override bool Evaluate(int c) => c <= 0; }

    public abstract class FilterValueRule : FilterRule
    {
        private readonly ParameterValueProvider provider;
        protected FilterValueRule(ParameterValueProvider provider) { this.provider = provider; }
        public override ElementId GetRuleParameter() => provider.Parameter;
        public override bool ElementPasses(Element element) { var p = Find(element, provider.Parameter); return p != null && p.HasValue && Passes(p); }
        protected abstract bool Passes(Parameter parameter);
    }

    public class FilterStringRule : FilterValueRule
    {
        private readonly FilterStringRuleEvaluator evaluator;
        public FilterStringRule(ParameterValueProvider provider, FilterStringRuleEvaluator evaluator, string ruleString) : base(provider) { this.evaluator = evaluator; RuleString = ruleString; }
        public string RuleString { get; }
        public FilterStringRuleEvaluator GetEvaluator() => evaluator;
        protected override bool Passes(Parameter parameter) => parameter.AsString() is string s && evaluator.Evaluate(s, RuleString);
    }

    public class FilterIntegerRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator evaluator;
        public FilterIntegerRule(ParameterValueProvider provider, FilterNumericRuleEvaluator evaluator, int ruleValue) : base(provider) { this.evaluator = evaluator; RuleValue = ruleValue; }
        public int RuleValue { get; }
        public FilterNumericRuleEvaluator GetEvaluator() => evaluator;
        protected override bool Passes(Parameter parameter) => evaluator.Evaluate(parameter.AsInteger().CompareTo(RuleValue));
    }

    public class FilterDoubleRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator evaluator;
        private readonly double epsilon;
        public FilterDoubleRule(ParameterValueProvider provider, FilterNumericRuleEvaluator evaluator, double ruleValue, double epsilon) : base(provider) { this.evaluator = evaluator; RuleValue = ruleValue; this.epsilon = epsilon; }
        public double RuleValue { get; }
        public FilterNumericRuleEvaluator GetEvaluator() => evaluator;
        protected override bool Passes(Parameter parameter) { double d = parameter.AsDouble() - RuleValue; return evaluator.Evaluate(Math.Abs(d) <= epsilon ? 0 : Math.Sign(d)); }
    }

    public class FilterElementIdRule : FilterValueRule
    {
        private readonly FilterNumericRuleEvaluator evaluator;
        public FilterElementIdRule(ParameterValueProvider provider, FilterNumericRuleEvaluator evaluator, ElementId ruleValue) : base(provider) { this.evaluator = evaluator; RuleValue = ruleValue; }
        public ElementId RuleValue { get; }
        public FilterNumericRuleEvaluator GetEvaluator() => evaluator;
        protected override bool Passes(Parameter parameter) => evaluator.Evaluate(parameter.AsElementId().Value.CompareTo(RuleValue?.Value ?? -1));
    }

    public class ElementParameterFilter : ElementFilter
    {
        private readonly List<FilterRule> rules;
        public ElementParameterFilter(FilterRule rule) { rules = new List<FilterRule> { rule }; }
        public ElementParameterFilter(IList<FilterRule> rules) { this.rules = rules.ToList(); }
        public IList<FilterRule> GetRules() => rules;
        public override bool PassesElement(Element element) => rules.All(r => r.ElementPasses(element));
    }
}
