/*
 * Static lookup data for the view types the tool accepts, plus a display name for most of them.
 */
using Autodesk.Revit.DB;
using System.Collections.Generic;
using App.Strings;

namespace App.Slots;

public class ViewTypeCatalog {
    public static string Title = StringTable.LazyString246();
    
    /// <summary>
    /// The tool accepts eight view types in all.
    /// </summary>
    public static List<ViewType> SupportedViewTypes = new List<ViewType> {
        ViewType.FloorPlan,
        ViewType.CeilingPlan,
        ViewType.EngineeringPlan,
        ViewType.AreaPlan,
        ViewType.Section,
        ViewType.Elevation,
        ViewType.DrawingSheet,
        ViewType.Detail
    };

    public ViewTypeCatalog() {}

    /// <summary>
    /// DrawingSheet appears in SupportedViewTypes but has no entry here, so an indexer lookup for
    /// it throws KeyNotFoundException.
    /// </summary>
    public static Dictionary<ViewType, string> ViewTypeNames = new Dictionary<ViewType, string> {
        { ViewType.FloorPlan, StringTable.LazyString247() },
        { ViewType.CeilingPlan, StringTable.LazyString248() },
        { ViewType.EngineeringPlan, StringTable.LazyString249() },
        { ViewType.AreaPlan, StringTable.LazyString250() },
        { ViewType.Section, StringTable.LazyString251() },
        { ViewType.Elevation, StringTable.LazyString252() },
        { ViewType.Detail, StringTable.LazyString253() }
    };
}
