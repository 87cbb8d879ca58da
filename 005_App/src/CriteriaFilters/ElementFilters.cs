// The element query engine of the rule sets. Criteria held as ModelOptions are run like part 001's
// RevitDocumentExtensions.CollectElementsInScope: the documents of their scope (Context), closed
// user worksets and secondary design options left out, every rule turned into a host filter by
// ElementFiltering.FilterConverters, then the Provider rule and, unless asked for, no nested family
// instances. Other criteria keep the document's elements they match.
using System.Collections.Generic;
using System.Linq;
using App.Lookups;
using Autodesk.Revit.DB;
using ElementFiltering;
using FilterRules;
using RevitHelpers;
using RevitExtensions;

namespace CriteriaFilters
{
    public static class ElementFilters
    {
        public static List<Element> GetElements(Document document, FilterCriteria criteria, bool skipClosedWorksets = true, bool primaryOptionsOnly = true, bool withNested = false)
        {
            if (document == null || criteria == null) return null;
            var options = criteria as ModelOptions;
            IEnumerable<Document> documents = options == null ? new List<Document> { document } : GetScopedDocuments(document, options.Context);
            return documents.SelectMany(d => Collect(d, criteria, skipClosedWorksets, primaryOptionsOnly, withNested)).ToList();
        }

        public static List<Element> CollectElements(Document document, ModelOptions options, bool skipClosedWorksets = true, bool primaryOptionsOnly = true, bool withNested = false)
            => GetElements(document, options, skipClosedWorksets, primaryOptionsOnly, withNested);

        /// <summary>Whether the element passes the rule; null when the rule gives no host filter.</summary>
        public static bool? Passes(Element element, IFilterCondition rule)
            => element == null ? null : rule?.ToElementFilter(element.Document)?.PassesFilter(element);

        public static bool? Passes(Element element, Items.FilterRule rule) => Passes(element, rule as IFilterCondition);

        /// <summary>The documents a scope names: the current one, listed links, or both.</summary>
        public static List<Document> GetScopedDocuments(Document document, QueryContext scope)
        {
            switch (scope)
            {
                case App.Lookups.IdSetFilter links: return GetLinkDocuments(document, links.AllowedIds).ToList();
                case ElementIdFilter ids:
                    var documents = new List<Document>();
                    if (ids.IsEnabled) documents.Add(document);
                    documents.AddRange(GetLinkDocuments(document, ids.ExcludedIds));
                    return documents;
                case BasicFilter _: return document.GetWithLinkedDocuments();
                default: return new List<Document> { document };
            }
        }

        private static IEnumerable<Document> GetLinkDocuments(Document document, IEnumerable<long> ids)
            => (ids ?? Enumerable.Empty<long>()).Select(id => (document.GetElement(new ElementId(id)) as RevitLinkInstance)?.GetLinkDocument()).Where(d => d != null);

        private static List<Element> Collect(Document document, FilterCriteria criteria, bool skipClosedWorksets, bool primaryOptionsOnly, bool withNested)
        {
            var collector = new FilteredElementCollector(document);
            if (skipClosedWorksets && document.IsWorkshared)
            {
                var closed = new FilteredWorksetCollector(document).OfKind(WorksetKind.UserWorkset).Where(w => !w.IsOpen).ToList();
                if (closed.Count > 0)
                    collector = collector.WherePasses(new LogicalAndFilter(closed.Select(w => new ElementWorksetFilter(w.Id, true)).ToList<ElementFilter>()));
            }
            if (primaryOptionsOnly)
            {
                var primary = new FilteredElementCollector(document).OfClass(typeof(DesignOption)).Cast<DesignOption>().Where(o => o.IsPrimary).Select(o => o.Id).ToList();
                if (primary.Count > 0)
                {
                    var optionFilters = new List<ElementFilter> { new ElementDesignOptionFilter(ElementId.InvalidElementId) };
                    optionFilters.AddRange(primary.Select(id => new ElementDesignOptionFilter(id)));
                    collector = collector.WherePasses(new LogicalOrFilter(optionFilters));
                }
            }
            var options = criteria as ModelOptions;
            if (options?.Rules != null)
                foreach (IFilterCondition rule in options.Rules)
                {
                    ElementFilter filter = rule?.ToElementFilter(document);
                    if (filter != null) collector = collector.WherePasses(filter);
                }
            List<Element> elements = collector.ToList();
            if (options == null) elements = elements.Where(criteria.Matches).ToList();
            else if (options.Provider != null) elements = elements.Where(e => Passes(e, options.Provider) == true).ToList();
            if (!withNested) elements = elements.Where(e => (e as FamilyInstance)?.SuperComponent == null).ToList();
            return elements;
        }
    }
}
