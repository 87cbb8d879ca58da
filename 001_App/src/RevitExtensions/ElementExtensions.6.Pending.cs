// Members of ElementExtensions.6.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Collections;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using App.Contracts3;
using App.Graph;
using App.Graph2;
using App.Models4;
using Diagnostics;
using Loading;
using Mapping;
using Model;
using Model.Groups;
using Model.Ports;
using Options;
using Preferences;
using Resources;
using Shared.Codes;
using Text;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {

        public static List<ElementId> GetElementIdsByRule(this Document doc, ResourceHolder model, CodeB code, ConfigRoot tagModel = null, IEnumerable<ElementId> ids = null)
        {
            // Null signals missing input; an empty list signals an empty scope.
            if (doc == null || model?.Resource == null) return null;
            if (ids != null && !ids.Any()) return new List<ElementId>();

            var fec = ids == null ? new FilteredElementCollector(doc) : new FilteredElementCollector(doc, ids.ToList());

            // Type and non-type filters OR-ed together collect every element, both element types
            // and instances.
            var modelsRaw = fec.WherePasses(
                new LogicalOrFilter(
                    new ElementIsElementTypeFilter(),
                    new ElementIsElementTypeFilter(inverted: true)
                    )).ToList();

            // Only a node whose parent is an OptionalFlag is expanded into per-type rule groups;
            // otherwise each element is tested directly.
            if (model.Resource is IGraphNode node && node.Parent is OptionalFlag)
            {
                var dictionary = GroupElementsByFilter(node, modelsRaw, code, tagModel);

                return dictionary.SelectMany(x => x.Value).Select(x => x.Id).ToList();
            }

            return modelsRaw.Where(x => MatchesBoolParameter(model, x)).Select(x => x.Id).ToList();
        }

        /// <summary>
        /// Groups elements by the FilterItem tree built for their resolved element type. Elements
        /// whose type resolves to null end up under the original node.
        /// </summary>
        private static Dictionary<FilterItem, List<Element>> GroupElementsByFilter(IGraphNode node, IEnumerable<Element> allModels, CodeB code, ConfigRoot tagModel)
        {
            var key = ((OptionalFlag)node.Parent).Key;
            // ToDictionary throws if allModels contains the same element twice.
            var modelsByPriority = allModels.ToDictionary(x => x, x => ResolveElementType(code, x));
            var resultsIntermediate = new Dictionary<Type, FilterItem>();

            foreach (var elementType in modelsByPriority.Values.Distinct())
            {
                if (elementType == null) continue;
                FilterItem group = node;
                var templates = tagModel?.Templates;
                var entries = templates == null ? null : MetadataExtensions.FindEntryByType(templates, elementType);

                // Without templates or a matching entry the type keeps the plain node as its
                // group.
                if (entries != null)
                {
                    var flags = new List<OptionalFlag>();
                    flags.AddRange(entries.Entries.Where(x => IsFirstKindMatch(key, x)).SelectMany(x => GetTextValues(x)).Select(x => CreateTextRule(x)));
                    flags.AddRange(entries.Entries.Where(x => IsSecondKindMatch(key, x)).SelectMany(x => GetTextValuesSecond(x)).ToList().Select(x => CreateTextRuleWithFlag(x)));

                    // Create the hirearchical structure.
                    var results = new List<FilterItem>() { node };

                    // Each flag gets its own copy of the node so that setting Parent does not
                    // change the shared node or the other copies.
                    foreach (var flag in flags)
                    {
                        var newNode = Cloner.Clone<IGraphNode>(node);
                        newNode.Parent = flag;
                        results.Add(newNode);
                    }

                    group = new ListNode()
                    {
                        Nodes = results
                    };
                }

                resultsIntermediate[elementType] = group;
            }

            var ret = new Dictionary<FilterItem, List<Element>>();

            foreach (var result in resultsIntermediate)
            {
                var innerResult = modelsByPriority.Where(x => x.Value == result.Key).Select(x => x.Key).ToList();
                // Two types can share an equal group, in which case their elements are merged into
                // one list.
                var correspondingKey = ret.Keys.FirstOrDefault(x => x.Equals(result.Value));

                if (correspondingKey == null) ret[result.Value] = new List<Element>();
                ret[result.Value].AddRange(innerResult);
            }

            // Guarantees the original node is a key before adding the unresolved elements, even
            // when every type got its own ListNode.
            if (!ret.ContainsKey(node)) ret[node] = new List<Element>();
            ret[node].AddRange(modelsByPriority.Where(x => x.Value == null).Select(x => x.Key));

            return ret;
        }

    }
}
