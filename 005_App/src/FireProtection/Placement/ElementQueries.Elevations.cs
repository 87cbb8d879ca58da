/*
 * Works out ceiling and floor heights for a room record by casting a vertical ray through linked
 * models and comparing the results with values read from the record's mechanical space. It also
 * writes a reference-level height onto elements. A caller creates a phased 3D view with
 * CreateIsolatedView, builds a ReferenceIntersector on it with CreateElevationIntersector, and
 * passes both into ApplyElevationMetrics for each record. ApplyElevationMetrics reads the space,
 * runs the ray, writes one style per matched metric and then sets the record's status;
 * DeleteIsolatedView removes the temporary view and its phase filter afterwards. SetReferenceLevel
 * runs separately, producing one SheetRecord remark per element.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using App.Options;
using App.Queries;
using App.Scheduling;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using CollectionModels;
using Core;
using Modes;
using RevitExtensions;
using RoomData;
using ScheduleModels;

namespace FireProtection.Placement;
using Metrics = RoomData.Metrics; // 001 has a namespace Metrics (Metrics.Profiles); the room record is meant here

public static partial class ElementQueries
{
    #region Private

    /// <summary>
    /// Builds an intersector that reports only Floor, Ceiling and RoofBase elements as
    /// whole-element references, so the upward ray in CollectLinkedCeilingHits sees nothing else.
    /// </summary>
    private static ReferenceIntersector CreateElevationIntersector(this View3D view3D)
    {
        List<ElementFilter> elementFilters = new List<ElementFilter>();
        elementFilters.Add(new ElementClassFilter(typeof(Floor)));
        elementFilters.Add(new ElementClassFilter(typeof(Ceiling)));
        elementFilters.Add(new ElementClassFilter(typeof(RoofBase)));
        var logicalOrFilter = new LogicalOrFilter(elementFilters);

        var refIntersector = new ReferenceIntersector(logicalOrFilter, FindReferenceTarget.Element, view3D);
        // Link hits are required because CollectLinkedCeilingHits keeps only references whose
        // ElementId is a link instance and resolves them through LinkedElementId; with this flag
        // off, every hit would be dropped.
        refIntersector.FindReferencesInRevitLinks = true;
        return refIntersector;
    }

    /// <summary>
    /// The order matters: WriteParameterValues must fill report.Styles before SetElevationStatus
    /// reads them through HasChangedValue.
    /// </summary>
    private static void ApplyElevationMetrics(
        this RoomRecord report,
        RoomDisplaySettings settings,
        List<RevitLinkInstance> revitLinkInstances,
        ReferenceIntersector refIntersector)
    {
        Metrics sDataSpace = ReadRoomParameters(report.MechanicalSpace, settings); // basepoint since space is the Model
        Metrics sDataBelow = ComputeCeilingMetrics(report, refIntersector, revitLinkInstances);

        WriteParameterValues(report, sDataSpace, sDataBelow, settings);
        SetElevationStatus(report, sDataSpace, sDataBelow);
    }

    /// <summary>
    /// Returns the nearest floor or roof hit in linked models as DDd and at most one ceiling hit as
    /// DDD; hits on host-model elements are ignored.
    /// </summary>
    private static Pair<List<ElementDistance>, ElementDistance> CollectLinkedCeilingHits(RoomRecord report, ReferenceIntersector refIntersector, List<RevitLinkInstance> linkInstances)
    {
        List<ElementDistance> resultsModelSurfaces = new();
        List<ElementDistance> resultsFurtherGeneric = new();

        // Maps each link instance id to its linked document, so a hit's reference can be resolved
        // to the element inside that link.
        var dict = linkInstances.ToDictionary(item => item.Id, item => item.GetLinkDocument());

        double elevation = 0;
        XYZ point;

        // When BottomLimit is Value1, the record's own Location is used as the ray start;
        // otherwise the space's point is raised to its level's project elevation plus base offset
        // plus 1 internal unit, so the ray starts just above the floor it stands on.
        if (report.BottomLimit == Density.Value1)
        {
            point = report.Location;
        }
        else
        {
            point = (report.MechanicalSpace.Location as LocationPoint).Point;
            elevation = report.MechanicalSpace.Level.ProjectElevation + report.MechanicalSpace.BaseOffset + 1;
            point = new XYZ(point.X, point.Y, elevation);
        }

        // Casts straight up along +Z; distances come back as Proximity from the start point.
        var intersectionPoints = refIntersector.Find(point, XYZ.BasisZ);
        foreach (var item in intersectionPoints)
        {
            var elemRef = item.GetReference();
            if (dict.TryGetValue(elemRef.ElementId, out var elemDoc))
            {
                var elem = elemDoc.GetElement(elemRef.LinkedElementId);
                ElementDistance data = new()
                {
                    Subject = elem,
                    Distance = item.Proximity + 1 // +1 because the reference starts after an offset of 1
                };

                // Ceilings and everything else (floors, roofs) go to separate lists, because only
                // the floor or roof hit limits which ceilings count.
                if (ElementExtensions2.ToLongId(elem.Category.Id) == (long)BuiltInCategory.OST_Ceilings)
                    resultsFurtherGeneric.Add(data);
                else
                    resultsModelSurfaces.Add(data);
            }
        }

        // group by category and filter for closest
        var morePreffered = resultsModelSurfaces
            .OrderBy(item => item.Distance)
            .GroupBy(item => item.Subject.Category.Id)
            .Select(grouping => grouping.ToList())
            .ToList();

        // Sorting before grouping keeps each category's nearest hit first, so taking the first
        // item of each group yields the nearest hit per category, and the next step picks the
        // nearest of those overall.
        var morePrefferedFlat = morePreffered
            .Select(item => item.FirstOrDefault())
            .ToList();

        var firstPreferred = morePrefferedFlat
            .Where(item => item is not null)
            .OrderBy(item => item.Distance)
            .FirstOrDefault();

        if (firstPreferred is not null)
        {
            // When a floor or roof was hit, only ceilings no farther from the start point than the
            // nearest of them are kept; with no floor or roof hit, every ceiling stays.
            resultsFurtherGeneric = resultsFurtherGeneric.Where(item => item.Distance <= firstPreferred.Distance).ToList();
        }

        // finally filter ceilings by category, keeping the nearest
        resultsFurtherGeneric = resultsFurtherGeneric
            .OrderBy(item => item.Distance)
            .GroupBy(item => item.Subject.Category.Id)
            .Select(grouping => grouping.FirstOrDefault())
            .ToList();

        // Every entry left in the ceiling list shares the ceilings category, so the grouping
        // leaves at most one entry in DDD: the nearest ceiling.
        return new() { DDD = resultsFurtherGeneric, DDd = firstPreferred };
    }

    /// <summary>
    /// Creates an isometric view set to the given phase and to a new phase filter that shows New
    /// and Existing elements by category and hides Demolished and Temporary ones. Revit needs an
    /// open transaction for these creations, and none is started here. Returns null after logging
    /// if either phase parameter is read-only.
    /// </summary>
    private static View3D CreateIsolatedView(this Document doc, ElementId phaseId)
    {
        View3D view3D = null;
        ElementId typeIsoViewId3d = ElementExtensions.FindViewFamilyTypeId(doc);
        view3D = View3D.CreateIsometric(doc, typeIsoViewId3d);

        Parameter phaseParamView3d = view3D.get_Parameter(BuiltInParameter.VIEW_PHASE);
        if (phaseParamView3d.IsReadOnly)
        {
            Logger.Log(StringTable.CachedText2106());
            return null;
        }

        Parameter phaseParam3d = view3D.get_Parameter(BuiltInParameter.VIEW_PHASE_FILTER);
        if (phaseParam3d.IsReadOnly)
        {
            Logger.Log(StringTable.CachedText2107());
            return null;
        }

        phaseParamView3d.Set(phaseId);
        // The filter name comes from the current tick count so that each call gets a distinct
        // name.
        PhaseFilter newPhaseFilter = PhaseFilter.Create(doc, DateTime.Now.Ticks.ToString());
        newPhaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.New, PhaseStatusPresentation.ShowByCategory);
        newPhaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Existing, PhaseStatusPresentation.ShowByCategory);
        newPhaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Demolished, PhaseStatusPresentation.DontShow);
        newPhaseFilter.SetPhaseStatusPresentation(ElementOnPhaseStatus.Temporary, PhaseStatusPresentation.DontShow);
        phaseParam3d.Set(newPhaseFilter.Id);
        return view3D;
    }

    /// <summary>
    /// Deletes the phase filter and then the view inside one transaction; the filter id is read
    /// from the view first, while the view still exists.
    /// </summary>
    private static void DeleteIsolatedView(this View3D view3D)
    {
        var doc = view3D.Document;
        var phaseFilterId = view3D.get_Parameter(BuiltInParameter.VIEW_PHASE_FILTER).AsElementId();

        using (var trans = new Transaction(doc, StringTable.GetString2108()))
        {
            trans.Start();
            doc.Delete(phaseFilterId);
            doc.Delete(view3D.Id);
            trans.Commit();
        }
    }

    /// <summary>
    /// Fills a Metrics from the space's parameters, using only bands whose Pattern is Value2. Each
    /// band's Background name is looked up on the space, and its normalised Foreground name picks
    /// the target: Index from an integer, or Scale, Weight or Offset from a length double converted
    /// out of internal units. Returns null for a null space.
    /// </summary>
    private static Metrics ReadRoomParameters(Space space, RoomDisplaySettings settings)
    {
        if (space is null)
            return null;

        Metrics data = new Metrics();
        // The hash of a fresh record is kept so that, at the end, a record that no band changed
        // (as far as GetHashCode sees) can be reported as null rather than as an all-default
        // record.
        int comparisonHash = data.GetHashCode();

        foreach (var parameterUser in settings.Bands)
        {
            if (parameterUser.Pattern != CursorShape.Value2)
                continue;

            Parameter paramInternal = space.LookupParameter(parameterUser.Background.Name);
            if (paramInternal is null)
            {
                continue;
            }

            // Band names are compared after one StringTable text is replaced by another, so the
            // match does not depend on that text appearing in the name.
            var paramName = parameterUser.Foreground.Name.Replace(StringTable.Text0(), StringTable.Text9());
            if (paramName == StringTable.CachedText2064())
                data.Index = paramInternal.AsInteger();
            else if (paramInternal.StorageType == StorageType.Double)
            {
                var value = ElementBuilders.FromInternalUnits(paramInternal.AsDouble(), SpecTypeId.Length);
                if (paramName == StringTable.GetString2109())
                    data.Scale = value;
                else if (paramName == StringTable.GetString2110())
                    data.Weight = value;
                else if (paramName == StringTable.GetString2111())
                    data.Offset = value;
            }
        }

        return comparisonHash == data.GetHashCode() ? null : data;
    }

    /// <summary>
    /// Turns the ray hits into a Metrics: Index is the number of ceilings kept (0 or 1), Scale is
    /// the distance to the nearest floor or roof, and Weight is the distance to the ceiling, each
    /// converted out of internal length units.
    /// </summary>
    private static Metrics ComputeCeilingMetrics(
        RoomRecord report,
        ReferenceIntersector refIntersector,
        List<RevitLinkInstance> linkInstances)
    {
        var ceiling = CollectLinkedCeilingHits(report, refIntersector, linkInstances);
        var aCeiling = ceiling.DDD.FirstOrDefault();
        var other = ceiling.DDd;

        Metrics surfaceData = new();
        // An Index of 0 means no ceiling was found; SetElevationStatus then treats the ray data as
        // absent.
        surfaceData.Index = ceiling.DDD.Count;

        if (other is not null)
            surfaceData.Scale = ElementBuilders.FromInternalUnits(other.Distance, SpecTypeId.Length);

        if (aCeiling != null)
        {
            var ceilingElement = aCeiling.Subject as Ceiling;
            // When the ceiling's type is not a CeilingType, the method logs and returns early, so
            // Weight and Offset keep their defaults while Index and Scale are already set.
            var aCeilingType = ceilingElement.Document.GetElement(ceilingElement.GetTypeId()) as CeilingType;
            if (aCeilingType is null)
            {
                Logger.Log(StringTable.GetString2112() + ceilingElement.Id + StringTable.GetString2113() + aCeiling.Subject.Document.Title + StringTable.GetString2114());
                return surfaceData;
            }

            // get offset above floor-to-finish
            double heightAboveFinish = 0;
            Parameter paramHeightAboveFloorToFinish = aCeilingType.get_Parameter(BuiltInParameter.CEILING_HEIGHTABOVELEVEL_PARAM);
            if (paramHeightAboveFloorToFinish is not null)
                heightAboveFinish = ElementBuilders.FromInternalUnits(paramHeightAboveFloorToFinish.AsDouble(), SpecTypeId.Length);

            surfaceData.Weight = ElementBuilders.FromInternalUnits(aCeiling.Distance, SpecTypeId.Length);

            // Offset is the gap left between slab and ceiling after the type's height above level;
            // for example, Scale 3.0, Weight 2.7 and heightAboveFinish 0 give 0.3. With no floor
            // or roof hit, Scale stays 0 and Offset is not computed.
            if (surfaceData.Scale != 0)
                surfaceData.Offset = Math.Abs(surfaceData.Scale - surfaceData.Weight - heightAboveFinish);
        }

        return surfaceData;
    }

    /// <summary>
    /// Chooses TopLimit from which sources have a positive Index. Ray data only gives Value1, space
    /// data only gives Value4, and neither gives Value11. When both exist, the result is Value2 if
    /// any style reports a changed value and Value0 otherwise.
    /// </summary>
    private static void SetElevationStatus(
        this RoomRecord report,
        Metrics elevationData,
        Metrics otherData)
    {
        bool hasElevationData = elevationData is not null && elevationData.Index > 0;
        bool hasOtherData = otherData is not null && otherData.Index > 0;

        Density state = Density.Value8;

        if (hasOtherData && !hasElevationData)
        {
            state = Density.Value1;
        }
        else if (!hasOtherData && hasElevationData)
        {
            state = Density.Value4;
        }
        else if (!hasOtherData && !hasElevationData)
        {
            state = Density.Value11;
        }
        else
        {
            if (report.Styles.Any(HasChangedValue))
                state = Density.Value2;
            else
                state = Density.Value0;
        }

        report.TopLimit = state;
    }

    /// <summary>
    /// Adds one ElementStyle per Metrics property that a Value2 band names, pairing the ray value
    /// (Prefix) with the space value (Label) and, for doubles, their absolute difference (Suffix).
    /// </summary>
    private static void WriteParameterValues(
        this RoomRecord report,
        Metrics elevationData,
        Metrics otherData,
        RoomDisplaySettings settings)
    {
        // Property names are read by reflection; each normalised name is matched as a substring of
        // a band's Foreground name, and the first matching band is used.
        string[] propertyNames = typeof(Metrics).GetProperties().Select(property => property.Name).ToArray();
        string[] names = propertyNames.Select(Normalize).ToArray();

        for (int index = 0; index < propertyNames.Length; index++)
        {
            var band = settings.Bands
                .Where(item => item.Pattern == CursorShape.Value2)
                .FirstOrDefault(item => item.Foreground.Name.Contains(names[index]));
            if (band is null)
                continue;

            Parameter sourceParameter = null;
            // A source parameter is searched for only when the ray did not start from the record's
            // own Location; it is the first parameter on the space, other than an ElementId one,
            // whose name equals the band's Background name.
            if (report.BottomLimit != Density.Value1)
            {
                foreach (Parameter parameter in report.MechanicalSpace.Parameters)
                {
                    if (parameter.StorageType != StorageType.ElementId && parameter.Definition.Name == band.Background.Name)
                    {
                        sourceParameter = parameter;
                        break;
                    }
                }
            }

            PropertyInfo property = typeof(Metrics).GetProperty(propertyNames[index]);
            // otherData always comes from ComputeCeilingMetrics and is never null here;
            // elevationData may be null when the space had nothing to read.
            string otherValue = property.GetValue(otherData).ToString();
            string difference = null;
            string ownValue = null;
            if (elevationData is not null)
                ownValue = property.GetValue(elevationData).ToString();

            if (property.PropertyType == typeof(double))
            {
                double other = double.Parse(otherValue);
                // A double that is 0 on the ray side and has no space-side value produces no style
                // at all.
                if (ownValue is null && other == 0)
                    continue;

                double own = 0;
                if (ownValue is not null)
                    own = double.Parse(ownValue);

                // A value of -1 counts as missing; it is left unconverted, and no difference is
                // computed for it.
                bool hasOther = other != -1;
                bool hasOwn = own != -1;

                if (hasOther)
                {
                    // Values are treated as meters and converted to the unit held in cachedLock,
                    // then rounded to 3 decimals for display.
                    other = UnitUtils.Convert(other, UnitTypeId.Meters, cachedLock);
                    otherValue = Math.Round(other, 3).ToString();
                }

                if (hasOwn)
                {
                    own = UnitUtils.Convert(own, UnitTypeId.Meters, cachedLock);
                    ownValue = Math.Round(own, 3).ToString();
                }

                // The difference is computed only when both sides hold a real value; for example,
                // other 2.750 and own 2.700 give "0.05". Non-double properties such as Index keep
                // their plain ToString text and never get a difference.
                if (hasOwn && hasOther)
                {
                    if (own == -1)
                        own = 0;
                    difference = Math.Round(Math.Abs(other - own), 3).ToString();
                }
            }

            // IsVisible and Title come from the matched band, so the style carries the band's
            // display settings and parameter name.
            ElementStyle style = new ElementStyle()
            {
                Prefix = otherValue,
                Label = ownValue,
                TargetId = report.MechanicalSpace?.Id,
                Source = sourceParameter,
                Suffix = difference,
                Kind = CursorShape.Value2,
                IsVisible = band.Highlighted,
                Title = band.Background.Name
            };
            report.Styles.Add(style);
        }
    }
    #endregion

    #region Parameters
    /// <summary>
    /// Runs the single-element overload on each element and collects one SheetRecord per element
    /// into a named group; a null level is logged and yields null instead of a group.
    /// </summary>
    [DescriptionAttribute2("ElevationFromLevelByElement.png")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4, ScheduleSort.Value6, ScheduleSort.Value5 })]
    [TagAttribute("https://portal.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
    [PairAttribute("Reference Level", "")]
    public static ItemGroup<SheetRecord> SetReferenceLevel(
        this IList<Element> elements,
        Level level,
        string parameterName,
        bool checkForInclinedElements = true)
    {
        if (level is null)
        {
            Logger.Log(StringTable.GetString2115());
            return null;
        }

        List<SheetRecord> results = new List<SheetRecord>();
        foreach (var elem in elements)
        {
            results.Add(elem.SetReferenceLevel(level, parameterName, checkForInclinedElements));
        }

        return new ItemGroup<SheetRecord>()
        {
            GroupName = StringTable.GetString2116(),
            Entries = results
        };
    }

    /// <summary>
    /// Writes the element's height above the level into the named parameter. The checks run in
    /// order: the parameter exists, it stores a Double or a String, the element is not
    /// view-specific, it is in a tracked category and, when checkForInclinedElements is set, its
    /// location curve is level. The first check that fails sets the remark and returns.
    /// </summary>
    private static SheetRecord SetReferenceLevel(
        this Element elem,
        Level level,
        string parameterName,
        bool checkForInclinedElements = true)
    {
        Document doc = level.Document;
        SheetRecord result = new SheetRecord()
        {
            SheetId = elem.Id,
            Revision = elem.Name,
            Remark = StringTable.Text9(),
        };

        Parameter param = elem.LookupParameter(parameterName);
        if (param is null)
        {
            result.Remark = StringTable.GetString1210() + parameterName + StringTable.GetString2117();
            return result;
        }
        if (param.StorageType != StorageType.Double && param.StorageType != StorageType.String)
        {
            result.Remark = StringTable.GetString2118() + parameterName + StringTable.GetString2119();
            return result;
        }

        if (elem.ViewSpecific)
        {
            result.Remark = StringTable.GetString2120();
            return result;
        }
        if (!ElementExtensions.IsInTrackedCategories(elem))
        {
            result.Remark = StringTable.GetString2121();
            return result;
        }

        var locationCurve = elem.Location as LocationCurve;
        bool inclined = false;
        // This is the largest end-point Z difference, in internal units, that still counts as
        // level.
        double tolerance = 3.2808398950131235e-06;
        if (locationCurve is not null)
        {
            double z0 = locationCurve.Curve.GetEndPoint(0).Z;
            double z1 = locationCurve.Curve.GetEndPoint(1).Z;
            if (Math.Abs(z0 - z1) > tolerance)                        // compares the start and end point Z Values
                inclined = true;
            // When the check is turned off, an inclined element is still written, and a note is
            // appended to its remark further down.
            if (checkForInclinedElements && inclined)
            {
                result.Remark = StringTable.GetString2122();
                return result;
            }
        }
        // A NaN result means no height could be found for the element, and the parameter is left
        // untouched.
        double elevationFromLevel = GetHeightAboveLevel(elem, level);
        if (!double.IsNaN(elevationFromLevel))
        {
            // A Double parameter takes the value directly in internal units.
            if (param.StorageType == StorageType.Double)
            {
                if (param.Set(elevationFromLevel))
                    result.Remark = StringTable.GetString2118() + parameterName + StringTable.GetString2123();
                else
                    result.Remark = StringTable.GetString2118() + parameterName + StringTable.GetString2124();
            }
            else if (param.StorageType == StorageType.String)                             // For Strings parameters, we want to work units for the user, not 'Display Unit Type'. Only the Accuracy of the user shall be used.
            {
                // String parameters get the document's length units and an accuracy-driven number
                // of decimals, so the text reads like a value Revit would display.
                FormatOptions wLenOptions = doc.GetUnits().GetFormatOptions(SpecTypeId.Length);          // Get Units of Doc to convert Elevation to string
                ForgeTypeId fUnitTypeId = wLenOptions.GetUnitTypeId();                                   // get Units type
                string wUnitAccuracy = wLenOptions.Accuracy.ToString();                                     // get Accuracy value
                int wCountDigit = 0;
                var wFormatString = StringTable.GetString2125();
                if (wUnitAccuracy.Contains(StringTable.Text168()))                                              // e.g 0.003 feet
                {
                    // For example, an accuracy whose text is "0.001" (length 5) gives 3 digits and
                    // a format ending in three zeros. When the accuracy text does not match, 0
                    // digits are used, and the value is rounded to a whole number with the default
                    // format.
                    wCountDigit = (wUnitAccuracy.Length) - 2;                                                                   // number of zero-digits needed
                    wFormatString = StringTable.GetString2126() + new string('0', wCountDigit);                     //  set the new number formatting
                }
                double wElevInWorkUnits = UnitUtils.ConvertFromInternalUnits(elevationFromLevel, fUnitTypeId);    // convert from internal to our work unit
                wElevInWorkUnits = Math.Round(wElevInWorkUnits, wCountDigit);                                          // round Distance to relevant counts
                var wStringElevation = wElevInWorkUnits.ToString(wFormatString);                                        // convert to string as shown in parameter.

                if (param.Set(wStringElevation))
                    result.Remark = StringTable.GetString2118() + parameterName + StringTable.GetString2123();
                else
                    result.Remark = StringTable.GetString2118() + parameterName + StringTable.GetString2124();
            }
            // Inclined elements only reach this point when checkForInclinedElements is false;
            // their remark gets the extra text after the success or failure message.
            if (inclined == true)
                result.Remark += StringTable.GetString2127();
        }
        else
        {
            result.Remark = StringTable.GetString2128();
        }

        return result;
    }
    #endregion
}
