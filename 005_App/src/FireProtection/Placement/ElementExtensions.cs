/*
 * Static helpers for Revit documents and elements. They collect filtered elements, match levels
 * between documents by elevation, read nominal sizes and parameter kinds, and load typed objects
 * from the shared settings store. Three results are cached in static fields for the life of the
 * process: the window style, the solid fill pattern and the extensible storage schema. Only the
 * fill pattern cache is checked against the calling document. The static constructor fills the
 * category list that IsInTrackedCategories checks and parses the schema GUID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using ApiHelpers;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.ExtensibleStorage;
using CollectionModels;
using Geometry;
using RevitExtensions;
using RevitToolsCore;
using RoomData;
using RuleSets;
using Document = Autodesk.Revit.DB.Document;
using Element = Autodesk.Revit.DB.Element;
using Level = Autodesk.Revit.DB.Level;
using Transform = Autodesk.Revit.DB.Transform;

namespace FireProtection.Placement;

public static partial class ElementExtensions
{
    /// <summary>
    /// Set only after a successful load, so a failed load is retried on the next call.
    /// </summary>
    private static Style windowStyle;
    /// <summary>
    /// Set only by GetSolidFillPattern, which checks its validity and document before reusing it.
    /// </summary>
    private static Element solidFillPattern;
    /// <summary>
    /// Set once by GetOrCreateSchema and then returned for every document.
    /// </summary>
    private static Schema schema;
    private static Guid schemaGuid;

    /// <summary>
    /// Returns one fixed table string when the group or its Summary is null. Otherwise it returns
    /// the Summary wrapped between two other table strings.
    /// </summary>
    public static string ToLabel(this FilterGroup a)
    {
        return a?.Summary == null ? StringTable.vF() :
            StringTable.vf() + a.Summary + StringTable.vG();
    }

    static ElementExtensions()
    {
        // Categories that IsInTrackedCategories accepts; several entries are written as raw
        // numeric ids cast to BuiltInCategory.
        ElementExtensions.trackedCategories = new List<BuiltInCategory>()
        {
            BuiltInCategory.OST_DuctCurves,
            BuiltInCategory.OST_DuctTerminal,
            BuiltInCategory.OST_DuctAccessory,
            BuiltInCategory.OST_DuctFitting,
            BuiltInCategory.OST_DuctLinings,
            (BuiltInCategory)(-2008068),
            (BuiltInCategory)(-2008064),
            BuiltInCategory.OST_DuctInsulations,
            (BuiltInCategory)(-2008067),
            (BuiltInCategory)(-2008063),
            BuiltInCategory.OST_FlexDuctCurves,
            (BuiltInCategory)(-2008065),
            BuiltInCategory.OST_PipeCurves,
            BuiltInCategory.OST_PipeAccessory,
            BuiltInCategory.OST_PipeFitting,
            BuiltInCategory.OST_PipeInsulations,
            (BuiltInCategory)(-2008073),
            (BuiltInCategory)(-2008070),
            BuiltInCategory.OST_FlexPipeCurves,
            (BuiltInCategory)(-2008071),
            BuiltInCategory.OST_CableTray,
            BuiltInCategory.OST_CableTrayFitting,
            BuiltInCategory.OST_Conduit,
            BuiltInCategory.OST_ConduitFitting,
            BuiltInCategory.OST_MechanicalEquipment,
            BuiltInCategory.OST_CommunicationDevices,
            BuiltInCategory.OST_DataDevices,
            BuiltInCategory.OST_ElectricalEquipment,
            BuiltInCategory.OST_ElectricalFixtures,
            BuiltInCategory.OST_FireAlarmDevices,
            BuiltInCategory.OST_GenericModel,
            BuiltInCategory.OST_LightingDevices,
            BuiltInCategory.OST_LightingFixtures,
            BuiltInCategory.OST_NurseCallDevices,
            BuiltInCategory.OST_PlumbingFixtures,
            BuiltInCategory.OST_SecurityDevices,
            BuiltInCategory.OST_Sprinklers,
            BuiltInCategory.OST_TelephoneDevices
        };
        ElementExtensions.solidFillPattern = (Element) null;
        // Parsed once here; every schema lookup and creation uses this GUID.
        ElementExtensions.schemaGuid = new Guid(StringTable.vk());
    }

    public static Style LoadStyle()
    {
        // A cached style is returned without building the resource dictionary again.
        if (ElementExtensions.windowStyle != null)
            return ElementExtensions.windowStyle;
        try
        {
            string name = Assembly.GetExecutingAssembly().GetName().Name;
            // Builds a relative URI from table strings and the running assembly name, with one
            // substring of the name replaced.
            Uri uri = new Uri(StringTable.Text354() + name.Replace(StringTable.vg(), StringTable.vH()) + StringTable.vh(), UriKind.Relative);
            ResourceDictionary resourceDictionary1 = new ResourceDictionary();
            // Setting Source loads the dictionary, so a missing resource throws here and is
            // handled by the catch.
            resourceDictionary1.Source = uri;
            ResourceDictionary resourceDictionary2 = resourceDictionary1;
            // If the key is absent or not a Style, null is stored, and the next call treats that
            // as not yet loaded.
            return ElementExtensions.windowStyle = resourceDictionary2[StringTable.vI()] as Style;
        }
        catch (Exception ex)
        {
            // The failure is logged and null is returned; nothing is cached, so a later call tries
            // again.
            Logger.RecordError(StringTable.CachedString661() + ex.Message);
            return (Style) null;
        }
    }

    public static ElementId FindViewFamilyTypeId(this Document a)
    {
        // Returns the id of the first view family type whose family name equals a fixed table
        // string, or null when none matches.
        foreach (Element element in new FilteredElementCollector(a).OfClass(typeof (ViewFamilyType)))
        {
            string str = element.get_Parameter(BuiltInParameter.ALL_MODEL_FAMILY_NAME).AsString();
            if (str == StringTable.vi())
                return element.Id;
        }
        return (ElementId) null;
    }

    public static List<Element> CollectPrimaryElements(
        this Document a,
        ICollection<ElementId> b,
        bool c,
        bool d,
        bool e)
    {
        // A null id set searches the whole document; otherwise only the given ids are searched.
        // The three flags pass unchanged to the filter factory, and element types are dropped so
        // that only non-type elements remain.
        return (b == null
            ? new FilteredElementCollector(a)
            : new FilteredElementCollector(a, b)).WherePasses((ElementFilter) ElementFilterFactory.CreatePipeFilter(c, d, e)).WhereElementIsNotElementType().ToList<Element>();
    }

    public static List<Element> CollectSecondaryElements(
        this Document a,
        ICollection<ElementId> b,
        bool c,
        bool d,
        bool e)
    {
        // Same shape as CollectPrimaryElements, but uses the filter from CreateDuctFilter.
        return (b == null
            ? new FilteredElementCollector(a)
            : new FilteredElementCollector(a, b)).WherePasses((ElementFilter) ElementFilterFactory.CreateDuctFilter(c, d, e)).WhereElementIsNotElementType().ToList<Element>();
    }

    public static RouteList GetRouteList()
    {
        // Reads a RouteList from the shared settings store; the next three getters do the same for
        // their own types.
        return KnownValues.ConstantGroup.SettingsStore.GetSettings<RouteList>();
    }

    public static BranchList GetBranchList()
    {
        return KnownValues.ConstantGroup.SettingsStore.GetSettings<BranchList>();
    }

    public static NetworkList GetNetworkList()
    {
        return KnownValues.ConstantGroup.SettingsStore.GetSettings<NetworkList>();
    }

    public static SegmentList GetSegmentList()
    {
        return KnownValues.ConstantGroup.SettingsStore.GetSettings<SegmentList>();
    }

    public static bool IsAreaParameter(this Parameter a)
    {
        // True only when the parameter's data type is the Area spec.
        return a.Definition.GetDataType() == SpecTypeId.Area;
    }

    public static bool IsMeasurableParameter(this Parameter a)
    {
        // Delegates to UnitUtils, which reports whether the parameter's spec carries units.
        return UnitUtils.IsMeasurableSpec(a.Definition.GetDataType());
    }

    public static bool IsInTrackedCategories(this Element a)
    {
        // Elements with no category are never tracked.
        if (a.Category == null)
            return false;
        // The category id is read as a long and cast, so any id not in the list, including a
        // non-built-in category, gives false.
        BuiltInCategory builtInCategory = (BuiltInCategory) ElementExtensions2.ToLongId(a.Category.Id);
        return ElementExtensions.trackedCategories.Contains(builtInCategory);
    }

    public static System.Collections.Generic.Dictionary<long, Level> MapLevelsByElevation(
        this Document source,
        Document target,
        Transform tr,
        double elevationTolerance)
    {
        // Only the vertical shift of the transform's origin is used; it moves each source
        // elevation into the target's frame.
        double z = tr.OfPoint(XYZ.Zero).Z;
        System.Collections.Generic.Dictionary<long, Level> dictionary = new System.Collections.Generic.Dictionary<long, Level>();
        FilteredElementCollector elementCollector = new FilteredElementCollector(target).OfClass(typeof (Level));
        foreach (Level level1 in new FilteredElementCollector(source).OfClass(typeof (Level)))
        {
            // Best difference so far for this source level; it starts at MaxValue so that the
            // tolerance is the first bound.
            double num1 = double.MaxValue;
            foreach (Level level2 in elementCollector)
            {
                double num2 = Math.Abs(level2.ProjectElevation - (level1.ProjectElevation + z));
                // Accepts a target level only if it is within tolerance and no farther than the
                // best so far; because of <=, a later level that is equally close replaces an
                // earlier one. Example: with a shift of 10, a source level at 0 and tolerance 0.1,
                // targets at 9.99 and 10.5 differ by 0.01 and 0.5, so only 9.99 is mapped.
                if (num2 <= Math.Min(elevationTolerance, num1))
                {
                    // Keyed by the source level's id as a long; source levels with no target
                    // within tolerance get no entry.
                    dictionary[ElementExtensions2.ToLongId(level1.Id)] = level2;
                    num1 = num2;
                }
            }
        }
        return dictionary;
    }

    public static string FormatIdPair(this RoomRecord a)
    {
        // If either reference is missing, a fixed table string is returned. Otherwise the link
        // instance id and the room element id, as longs, are joined by a table separator.
        return a.LinkInstance == null || a.RoomElement == null
            ? StringTable.Text9()
            : $"{ElementExtensions2.ToLongId(a.LinkInstance.Id)}{StringTable.Text216()}{ElementExtensions2.ToLongId(a.RoomElement.Id)}";
    }

    public static double GetNominalSize(this Element e)
    {
        BuiltInCategory builtInCategory = (BuiltInCategory) ElementExtensions2.ToLongId(e.Category.Id);
        double d = double.NaN;
        // Pipes and one other category read the size from a built-in parameter given by number.
        if (e is Autodesk.Revit.DB.Plumbing.Pipe || (long) builtInCategory == -2008050L)
        {
            d = ElementExtensions2.GetDoubleBuiltInParameter(e, (BuiltInParameter)(-1140225), false);
        }
        else if ((long) builtInCategory == -2008055L || (long) builtInCategory == -2008049L)
        {
            // Two other categories read a different built-in parameter, through the same helper
            // with the same false argument.
            d = ElementExtensions2.GetDoubleBuiltInParameter(e, (BuiltInParameter)(-1140284), false);
        }
        else if (e is Autodesk.Revit.DB.Mechanical.Duct || (long) builtInCategory == -2008020L)
        {
            // Ducts and one other category take the size from connector geometry instead.
            ConnectorSet connectors = (e as MEPCurve).ConnectorManager.Connectors;
            // Only the first connector decides, since every path through the body either breaks or
            // returns.
            foreach (Connector connector in connectors)
            {
                if (connector.Shape == ConnectorProfileType.Rectangular || connector.Shape == ConnectorProfileType.Oval)
                {
                    // Rectangular and oval connectors give their width.
                    d = connector.Width;
                    break;
                }
                if (connector.Shape == ConnectorProfileType.Round)
                {
                    // Round connectors give the diameter; for example, a radius of 0.25 gives 0.5.
                    d = connector.Radius * 2.0;
                    break;
                }
                // Any other shape is logged and NaN is returned.
                Logger.RecordError(StringTable.vJ());
                return d;
            }
        }
        else if ((long) builtInCategory == -2008016L || (long) builtInCategory == -2008010L)
        {
            // Two more categories read connectors from the family instance's MEP model; a missing
            // model or connector manager gives NaN.
            ConnectorSet connectors = (e as FamilyInstance).MEPModel?.ConnectorManager?.Connectors;
            if (connectors == null)
                return double.NaN;
            foreach (Connector connector in connectors)
            {
                // Non-primary connectors are skipped, so if there is no primary connector the
                // result stays NaN.
                if (connector.GetMEPConnectorInfo().IsPrimary)
                {
                    // The primary connector's shape is handled the same way as in the duct branch.
                    if (connector.Shape == ConnectorProfileType.Rectangular || connector.Shape == ConnectorProfileType.Oval)
                    {
                        d = connector.Width;
                        break;
                    }
                    if (connector.Shape == ConnectorProfileType.Round)
                    {
                        d = connector.Radius * 2.0;
                        break;
                    }
                    Logger.RecordError(StringTable.vj());
                    return d;
                }
            }
        }
        else
        {
            // Any category not matched above is logged and gives NaN.
            Logger.RecordError(StringTable.vK());
            return d;
        }
        // Callers must expect NaN from any branch that found no size.
        return d;
    }

    public static ElementFilter GetNonPrimaryDesignOptionFilter(this Document a)
    {
        List<ElementFilter> elementFilterList = new List<ElementFilter>();
        foreach (DesignOption designOption in new FilteredElementCollector(a).OfClass(typeof (DesignOption)))
        {
            // Each non-primary option adds an inverted filter, which rejects that option's
            // elements.
            if (!designOption.IsPrimary)
                elementFilterList.Add((ElementFilter) new ElementDesignOptionFilter(designOption.Id, true));
        }
        // AND-ing the inverted filters keeps only elements that belong to no non-primary option.
        // With no non-primary option the result is null, so callers must handle null.
        return elementFilterList.Count > 0 ? (ElementFilter) new LogicalAndFilter((IList<ElementFilter>) elementFilterList) : (ElementFilter) null;
    }

    public static Element GetSolidFillPattern(this Document a)
    {
        // A cached pattern from a closed document, or from another document, is searched again.
        if (ElementExtensions.solidFillPattern != null && ElementExtensions.solidFillPattern.IsValidObject && ElementExtensions.solidFillPattern.Document.Equals(a))
            return ElementExtensions.solidFillPattern;
        // Cleared first so that a failed search returns null rather than a stale pattern.
        ElementExtensions.solidFillPattern = null;
        foreach (FillPatternElement element in new FilteredElementCollector(a).OfClass(typeof (FillPatternElement)))
        {
            // The first solid fill found is cached. If none exists, null is returned and the
            // search runs again on the next call.
            if (element.GetFillPattern().IsSolidFill)
            {
                ElementExtensions.solidFillPattern = element;
                break;
            }
        }
        return ElementExtensions.solidFillPattern;
    }

    public static Schema GetOrCreateSchema(this Document a)
    {
        // Once set, the cached schema is returned whatever document is passed.
        if (ElementExtensions.schema != null)
            return ElementExtensions.schema;
        // Looks up by the fixed GUID; ElementFilterFactory creates the schema only when that
        // lookup finds nothing.
        ElementExtensions.schema = Schema.Lookup(ElementExtensions.schemaGuid);
        if (ElementExtensions.schema == null)
            ElementExtensions.schema = ElementFilterFactory.CreateSchema(a, ElementExtensions.schemaGuid);
        return ElementExtensions.schema;
    }

    public static RoomDisplaySettings GetMrList()
    {
        // Reads RoomDisplaySettings from the shared settings store.
        return KnownValues.ConstantGroup.SettingsStore.GetSettings<RoomDisplaySettings>();
    }

    public static string GetSpatialText(this SpatialElement a)
    {
        // Returns the MARK parameter's text, or null when the element has no such parameter.
        return a.get_Parameter(BuiltInParameter.MARK)?.AsString();
    }
}
