// Members of ElementExtensions.13.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using App.Contracts3;
using App.Geometry;
using App.Settings;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Mechanical;
using Configuration2;
using Diagnostics;
using Diagram.Model;
using ElementNode = Diagram.Model.ElementNode;
using ElementTagExport;
using Geometry;
using Model.Groups;
using RevitExtensions;
using Routing;
using ExportOptions = App.Settings.ExportOptions;
using GeometryExtensions = Routing.GeometryExtensions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {

        public static ElementId[] CollectElementIds(this ExportOptions options)
        {
            // A set is used so that a type id shared by several sections is only returned once.
            var elementIds = new HashSet<ElementId>();

            foreach (var section in options.Sections)
            {
                var detail = section.Detail;
                if (!detail.IsEnabled) continue;
                var sectionSettings = section;
                foreach (var elementId in sectionSettings.CollectElementIds())
                {
                    elementIds.Add(elementId);
                }
            }

            return elementIds.ToArray();
        }

        public static bool AllEntriesMatch(this GeometrySettings settings)
        {
            return settings.Primary.Options.Segments.All(
                reading => reading.Collection.Where(
                    attribute => attribute.Kind == AttributeKind.TypeId && attribute.IsEnabled
                ).All(attribute => ((RecordEntry)attribute).Size is double &&
                                   Math.Abs((double)((RecordEntry)attribute).Size) > 1e-6));
        }
        public static List<ElementId> CollectElementIds(this SettingsBase settings)
        {
            var elementIds = new List<ElementId>();
            var detail = settings.Detail;
            // A disabled section gives an empty list, not null.
            if (!detail.IsEnabled) return elementIds;
            var source = GetSourceKey(settings);
            var segments = source.Options.Segments;

            foreach (var reading in segments)
            {
                var tagTypeId = reading.GetTagTypeId();

                if (tagTypeId != null)
                    elementIds.Add(tagTypeId);
            }

            return elementIds;
        }
        public static ElementId GetTagTypeId(this Reading reading)
        {
            // Only the first enabled TypeId attribute is used. A reading without one gives no id.
            var handle = reading.Collection
                .FirstOrDefault(
                    attribute => attribute.Kind == AttributeKind.TypeId &&
                                 attribute.IsEnabled
                );
            if (handle != null)
                return ElementConverters.ToElementId(((RecordEntry)handle).Size);
            return null;
        }

}
}
