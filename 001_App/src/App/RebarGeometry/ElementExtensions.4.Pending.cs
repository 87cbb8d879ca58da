// Members of ElementExtensions.4.cs moved out unchanged: they do not compile yet (see the README,
// Part 001); the rest of the file builds. This file stays out of the build.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using Autodesk.Revit.UI;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Analysis;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Electrical;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.UI.Events;
using Autodesk.Revit.UI.Selection;
using Autodesk.Revit.DB.ExtensibleStorage;

using ElementTagExport;
using Geometry5;
using App.Settings;
using UnitConversions;
using App.Geometry;
using Geometry;
using RevitExtensions;
using Diagram.Model;
using Routing;
using App.Contracts3;
using Resources;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static ChangeSets GroupSpaces(this IExportSettings settings, List<ElementKey2> keys, ExportOptions options)
        {
            ProgressTracker progress = RevitApplication.Current.Progress;
            // The progress count of 5 matches the five Update calls below, so the steps must stay
            // in step with it.
            progress.Start(StringTable.ProgressTitle(), 5, StringTable.ProgressMessage());
            TagLists tagLists = settings.Options;
            List<BuiltInCategory> categories = settings.IncludedCategories;
            List<ElementGroup> tagSources = settings.GatherTagSources(tagLists, keys, options);
            progress.Update(null);
            List<ElementGroup> groups = settings.CollectGroups(tagLists, keys, categories, options);
            progress.Update(null);
            var linked = settings.CollectLinkedElements(tagLists, keys, options);
            progress.Update(null);
            var primary = linked.First;
            var panels = linked.Second;
            // Only the aligned panel elements are regrouped, and the primary elements are passed
            // through as notes.
            panels = GroupElementsInPanels(panels, settings);
            progress.Update(null);
            ChangeLog log = PartitionElements(groups, panels, tagLists, settings, options);
            progress.Update(null);

            progress.Stop();
            return new ChangeSets()
            {
                Outputs = log.Primaries,
                Warnings = log.Secondaries,
                Errors = log.Tertiaries,
                Notes = primary,
                Tags = tagSources
            };
        }
}
}
