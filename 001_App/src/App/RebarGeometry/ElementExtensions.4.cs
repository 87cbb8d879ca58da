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
using ExportOptions = App.Settings.ExportOptions;

namespace App.RebarGeometry
{
    public static partial class ElementExtensions
    {
        public static List<LinkElementId> ToLinkElementIds(this IExportSettings settings, TagLists tagLists)
        {
            var ids = tagLists.RoomTags.Select(x => new LinkElementId(x.Id)).ToList();
            foreach (var spaceTag in tagLists.SpaceTags)
            {
                ElementId linkId = null;
                var document = spaceTag.Space.Document;
                // A space from a linked document gets the id of its link, looked up by path; a
                // host space, or a link not found by name, keeps a null link id.
                if (document.IsLinked && settings.LinksByName.TryGetValue(document.PathName, out var link)) linkId = link.Id;
                ids.Add(new LinkElementId(linkId, spaceTag.Space.Id));
            }
            return ids;
        }

    }
}
