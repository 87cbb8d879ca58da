// The form of the family loader's ReportMissingFamilies that 001's GetElementIdsOfType calls (its
// templates instead of a requirements map); forwards to the loader's member.
using System;
using System.Collections.Generic;
using Autodesk.Revit.DB;
using Families;

namespace RevitExtensions
{
    public static partial class FamilyLoaderExtensions
    {
        /// <summary>The families the templates' mappings name for the type (a mapping's aliases are family names) checked as loaded.</summary>
        public static void ReportMissingFamilies(this Type type, Document document, Options.TemplateSettings templates)
        {
            var requirements = new FamilyRequirements();
            foreach (App.Records.TypeBinding mapping in templates?.Mappings ?? new List<App.Records.TypeBinding>())
                if (type != null && mapping?.ElementType == type && mapping.Aliases != null) requirements[type] = mapping.Aliases;
            ReportMissingFamilies(type, document, requirements);
        }
    }
}
