using System;
using System.Collections.Generic;
using System.Linq;
using App.Geometry;
using Geometry;
using Measurement.Aggregation;
using Valuation;
using Resources;
using App.Contracts3;
using Records4;
using App.Quoting;
using Pricing;
using Annotations3;
using App.Graph2;
using App.Models3;
using Ledger.Scaling;
using Diagnostics;
using FillStyle = Pricing.FillStyle;

namespace Geometry4
{
    public static partial class DynamicBindingHelpers
    {

        public static NodeSet ToWeighted(this Plan ad)
        {
            if (ad.Validate(StringTable.ToWeightedName(), StringTable.Text010()))
                return null;

            if (ad.Config.Validate(StringTable.Text010(), StringTable.ToWeightedName()) || ad.Config.Baseline.Validate(StringTable.Text010(), StringTable.ToWeightedName()))
                return null;

            return ad.Config.DispatchToWeighted();
        }

        /// <summary>
        /// The dynamic call picks the most specific ToWeighted overload at run time from the
        /// concrete type. The private interface overload below serves as the fallback when nothing
        /// more specific matches.
        /// </summary>
        public static NodeSet DispatchToWeighted(this IAnalysisMetrics ad) =>
            ad.Validate(StringTable.Text010(), nameof(DispatchToWeighted)) ? null : ToWeighted((dynamic)ad);

        public static CoreRole GetRole(this ShapeSummary ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role1;

        public static CoreRole GetRole(this ScoreRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role2;

        public static CoreRole GetRole(this ShapeDetail ad) =>
            ad.Validate(false, StringTable.GetRoleName(), StringTable.Text010()) ? CoreRole.Role8 : CoreRole.Role3;
        public static CoreRole GetRole(this Annotation ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role0;
        public static CoreRole GetRole(this SummaryRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role8;
        public static CoreRole GetRole(this ItemRecord ad) =>
            ad.Validate(StringTable.Text010(), StringTable.GetRoleName()) ? CoreRole.Role8 : CoreRole.Role8;

        /// <summary>
        /// The dynamic call picks a role by concrete type. Types with no specific overload fall
        /// back to Role8, the same role an input that fails validation gets.
        /// </summary>
        public static CoreRole DispatchGetRole(this IAnalysisBase ad) =>
            ad.Validate(StringTable.Text010(), nameof(DispatchGetRole)) ? CoreRole.Role8 : GetRole((dynamic)ad);

        private static CoreRole GetRole(this IAnalysisBase ad) => CoreRole.Role8;

    }
}
