// Members of ElementExtensions.5.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using Diagnostics;
using Mapping;
using Models5;
using Options;
using Preferences;
using Resources;
using Shared.Codes;
using Document = Autodesk.Revit.DB.Document;

namespace RevitExtensions
{
    public static partial class ElementExtensions
    {
        public static IEnumerable<ElementId> GetElementIds(this NoteProfile node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) =>
            GetFilteredElementIds(document, node, mode, config, scope);

        public static IEnumerable<ElementId> GetElementIds(this TypedValueNode node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null)
        {
            // Both filters below are optional and applied in sequence, each narrowing the previous
            // result; with neither present the scope is returned unchanged, and that can be null.
            IEnumerable<ElementId> result = scope;
            // The ids-or-names filter applies only when the property holds a list; any other value
            // is ignored.
            if (node.Properties.TryGetValue(StringTable.GetCachedText504(), out object value) && value is System.Collections.IList list)
                result = GetElementIdsByIdsOrNames(document, list, result);
            if (node.ValueType != null) result = GetElementIdsOfType(document, node.ValueType, config, result);
            // A name on this node does not take part in matching, so it is only reported as an
            // error and the ids are still returned.
            if (!string.IsNullOrWhiteSpace(node.Name)) Logger.LogError(StringTable.NameIgnoredText());
            return result;
        }

        public static IEnumerable<ElementId> GetElementIds(this ResourceHolder node, Document document, CodeB mode = CodeB.Code0,
            ConfigRoot config = null, IEnumerable<ElementId> scope = null) => GetElementIdsByRule(document, node, mode, config, scope);
    }
}
