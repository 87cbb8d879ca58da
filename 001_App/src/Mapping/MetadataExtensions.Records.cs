using System;
using System.Collections.Generic;
using System.IO.Packaging;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using App.Catalog;
using App.Contracts3;
using App.Geometry;
using App.Metrics2;
using App.Models3;
using App.Network;
using App.Records;
using ChartModel;
using DataBuilders;
using Diagnostics;
using Diffing;
using Geo.AngleUnits;
using Geometry;
using Model;
using Model.Groups;
using Model.Ports;
using Model4;
using Models5;
using Options;
using Preferences;
using Reflection.Documentation;
using Reporting.Options;
using Resources;
using Shared.Codes;
using Text;
using Valuation;
using Workspaces;
using IRecord = App.Records.IRecord;

namespace Mapping
{
    // Moved unchanged from MetadataExtensions.cs: the pivot value that Valuation.SectionExtensions
    // computes (ComputeItemResult and GetOffsetCurve are still pending there).
    public static partial class MetadataExtensions
    {
        /// <summary>
        /// The mode text is compared in lower case. The midpoint mode joins the average of the two
        /// curves' GetValue points to the average of their start points. An unknown or missing mode
        /// logs an error and falls back to the pivot.
        /// </summary>
        public static Curve2 ResolveValue(this IPivotBinding j)
        {
            if (j == null) return null;
            var mode = LookupValue(j, StringTable.CachedString1986())?.ToString().ToLower();

            if (mode == StringTable.CachedString1987()) return SectionExtensions.ComputeItemResult(j);
            if (mode == StringTable.CachedString1988()) return SectionExtensions.GetOffsetCurve(j);
            if (mode == StringTable.CachedString1989())
            {
                var itemCurve = SectionExtensions.ComputeItemResult(j);
                var offsetCurve = SectionExtensions.GetOffsetCurve(j);
                Vector3D first = (GeometryExtensions3.GetValue(itemCurve) + GeometryExtensions3.GetValue(offsetCurve)) * 0.5;
                Vector3D second = (GeometryExtensions3.StartPoint(itemCurve) + GeometryExtensions3.StartPoint(offsetCurve)) * 0.5;
                return new LineSegment { First = first, Second = second };
            }
            if (mode == StringTable.CachedString1990()) return j.Pivot;

            Logger.Error(StringTable.CachedString1991());
            return j.Pivot;
        }
    }
}
