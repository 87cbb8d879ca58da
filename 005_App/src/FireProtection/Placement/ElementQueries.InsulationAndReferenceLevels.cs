/*
 * Provides Revit commands for MEP insulation and for reassigning element reference levels, plus
 * the helpers they share. The insulation commands pass the element list with a pipe or duct format
 * to a report builder, and helper methods pick an insulation type by Mark, pick a thickness from a
 * size table, and classify an element as pipe or duct. The reference-level commands reduce the
 * input to eligible elements and capture per-element values with GetVolumesById. They then
 * reassign levels inside one transaction under a cancellable progress bar, run ValidateVolumes
 * after the commit, and show the per-element results in a selection window. UpdateReferenceLevels
 * first picks a target level for each element from an elevation-sorted level list.
 */
using ApiHelpers;
using App.Queries;
using App.Scheduling;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using CollectionModels;
using Families;
using Modes;
using Options;
using ParameterFilters;
using App.Options;
using Alignment = Modes.Alignment;
using RevitExtensions;
using RevitToolsCore;
using RuleSets;
using ScheduleModels;
using ElementSelectionWindow2 = ElementSelection.SelectionWindow;
using System;
using System.Collections.Generic;
using System.Linq;

namespace FireProtection.Placement;

public static partial class ElementQueries
{
    /// <summary>
    /// Unlike the two insulation commands below, which use BuildInsulationReport, this duct command
    /// routes through CheckInsulationElements with the same duct format value.
    /// </summary>
    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
    [CommandNameAttribute("Duct Insulation")]
    [PairAttribute("Duct Insulation", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4 })]
    [DescriptionAttribute2("CheckDuctInsulation.png")]
    [CategoryAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_FlexDuctCurves })]
    public static ItemGroup<ViewRecord> PlanDuctInsulation(Document doc, List<Element> elements) => CheckInsulationElements(doc, ExportFormat.Value3, elements);

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
    [CommandNameAttribute("Pipe Insulation")]
    [PairAttribute("Pipe Insulation", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value6, ScheduleSort.Value4 })]
    [DescriptionAttribute2("ApplyPipeInsulation.png")]
    [CategoryAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_FlexPipeCurves })]
    public static ItemGroup<ViewRecord> PlanPipeInsulation(Document doc, List<Element> elements) => BuildInsulationReport(doc, ExportFormat.Value4, elements);

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
    [CommandNameAttribute("Duct Insulation")]
    [PairAttribute("Duct Insulation", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4 })]
    [DescriptionAttribute2("ApplyDuctInsulation.png")]
    [CategoryAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_FlexDuctCurves })]
    public static ItemGroup<ViewRecord> PlanDuctInsulationApply(Document doc, List<Element> elements) => BuildInsulationReport(doc, ExportFormat.Value3, elements);

    /// <summary>
    /// Format Value4 searches pipe insulation types and any other format searches duct insulation
    /// types. The first type whose Mark contains the selection label wins, in collector order.
    /// Because this is a substring test, a label "A" matches both "A" and "AB". Types without a
    /// Mark value are skipped by the "?? false", and null is returned when nothing matches.
    /// </summary>
    public static ElementType FindInsulationType(this Element ele, FilterGroup selType, ExportFormat fabType)
    {
        var doc = ele.Document;
        var category = fabType == ExportFormat.Value4 ? BuiltInCategory.OST_PipeInsulations : BuiltInCategory.OST_DuctInsulations;
        var sysIns = new FilteredElementCollector(doc).OfCategory(category).WhereElementIsElementType().Cast<ElementType>();
        var markComparestr = selType.ToLabel();
        var typeMatch = sysIns.Where(t => (t.get_Parameter(BuiltInParameter.ALL_MODEL_MARK)?.AsString()?.Contains(markComparestr) ?? false)).FirstOrDefault();
        return typeMatch;
    }

    /// <summary>
    /// The first row whose Horizontal is at least the element's nominal size supplies its Vertical
    /// value, so rows are expected in ascending Horizontal order. For rows (2, 0.5) and (4, 1.0), a
    /// size of 3 gives 1.0 and a size of 5 gives NaN. Callers must test with double.IsNaN, because
    /// NaN compares false with everything.
    /// </summary>
    public static double LookupInsulationThickness(this Element ele, List<Margin> thkVals)
    {
        var thkVal = double.NaN;
        var maxTopSize = ElementExtensions.GetNominalSize(ele);
        foreach (var val in thkVals)
        {
            if (maxTopSize <= val.Horizontal)
            {
                thkVal = val.Vertical;
                break;
            }
        }
        return thkVal;
    }

    /// <summary>
    /// The pipe filter is tested first, so an element passing both filters is classed as pipe, and
    /// Value0 means neither.
    /// </summary>
    public static ExportFormat ClassifyInsulationKind(this Element ele)
    {
        if (ElementFilterFactory.CreatePipeFilter(true, true, true).PassesFilter(ele)) return ExportFormat.Value4;
        else if (ElementFilterFactory.CreateDuctFilter(true, true, true).PassesFilter(ele)) return ExportFormat.Value3;
        else return ExportFormat.Value0;
    }

    /// <summary>
    /// Builds a new Margin with both values converted from internal length units and leaves the
    /// input unchanged.
    /// </summary>
    private static Margin ConvertUnits(this Margin margin)
    {
        return new Margin
        {
            Horizontal = ElementConverters.ConvertFromInternal(margin.Horizontal, SpecTypeId.Length),
            Vertical = ElementConverters.ConvertFromInternal(margin.Vertical, SpecTypeId.Length)
        };
    }

    /// <summary>
    /// Only Value4 and Value3 have settings, and every other format yields null, which callers must
    /// handle.
    /// </summary>
    private static InsulationSettings GetInsulationSettings(this ExportFormat format)
    {
        if (format == ExportFormat.Value4) return ElementExtensions.GetNetworkList();
        else if (format == ExportFormat.Value3) return ElementExtensions.GetSegmentList();
        else return null;
    }

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
    [CommandNameAttribute("Pipe Insulation")]
    [PairAttribute("Pipe Insulation", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value6, ScheduleSort.Value4 })]
    [DescriptionAttribute2("PipeSettings.png")]
    public static void OpenPipeSettings()
    {
        NetworkList settings = ElementExtensions.GetNetworkList();
        RunPlugin(StringTable.SettingsPluginName(), settings);
    }

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
    [CommandNameAttribute("Duct Insulation")]
    [PairAttribute("Duct Insulation", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value4 })]
    [DescriptionAttribute2("DuctSettings.png")]
    public static void OpenDuctSettings()
    {
        SegmentList settings = ElementExtensions.GetSegmentList();
        RunPlugin(StringTable.SettingsPluginName(), settings);
    }

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
    [PairAttribute("Reference Level", "")]
    [DescriptionAttribute2("ChangeReferenceLevel.png")]
    [MarkerAttribute]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value1 })]
    public static void ChangeReferenceLevel(Document doc, Level selectedLevel, Level refLevel)
    {
        // The null check must precede Equals, which would otherwise be called on a null level.
        if (selectedLevel == null || refLevel == null)
        {
            Logger.ShowMessage(StringTable.NoLevelFoundMessage());
            return;
        }
        if (selectedLevel.Equals(refLevel))
        {
            Logger.ShowMessage(StringTable.LevelAlreadyReferenceMessage());
            return;
        }
        NoElementId = selectedLevel.Id;
        // Every non-type element in the document is scanned, not just a selection. NoElementId holds the
        // selected level id only for the duration of the call below.
        var allSelFabrications = new FilteredElementCollector(doc).WhereElementIsNotElementType().ToElements().ToList();
        // An element qualifies when either its own level or its family host level is the selected
        // level.
        allSelFabrications = allSelFabrications.Where(e => e.GetElementLevels().Any(x => x.Id == selectedLevel.Id)).ToList();
        ChangeReferenceLevel(allSelFabrications, refLevel);
        NoElementId = null;
    }

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
    [PairAttribute("Reference Level", "")]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value1 })]
    [DescriptionAttribute2("ChangeReferenceLevel.png")]
    [MarkerAttribute]
    public static void ChangeReferenceLevel(List<Element> allSel, Level refLevel)
    {
        if (refLevel == null)
        {
            Logger.ShowMessage(StringTable.NoReferenceLevelMessage());
            return;
        }
        // An empty list returns silently, whereas a missing level shows a message.
        if (!allSel.Any()) return;

        var records = new List<SheetRecord>();

        // Only elements passing ValidateIfItsInsulation are changed. The count check below must
        // run before allSel[0] is read.
        allSel = allSel.Where(e => e.ValidateIfItsInsulation()).ToList();
        if (allSel.Count == 0) return;
        // The transaction is opened on the first element's document, so all elements are expected
        // to belong to that document.
        var doc = allSel[0].Document;

        ProgressReporter progress = KnownValues.ConstantGroup.Progress;
        progress.Start(StringTable.ReferenceLevelTitle(), allSel.Count, StringTable.ProgressDetailText());
        // These values are captured before the transaction so that ValidateVolumes can compare
        // them with the values after the change.
        Dictionary<ElementId, double> orgOffset = GetVolumesById(allSel);
        using (var tx = new Transaction(doc, StringTable.ChangeReferenceLevelTransaction()))
        {
            tx.Start();
            foreach (var ele in allSel)
            {
                // Cancelling rolls back every change made so far in this run, and no results
                // window is shown.
                if (progress.Step(null) == ButtonResult.ReportOutcome)
                {
                    progress.Close();
                    tx.RollBack();
                    return;
                }
                // Each element yields exactly one record, whether it was changed, skipped or
                // failed.
                var msg = ele.UpdateReferenceLevel(refLevel);
                records.Add(msg);
            }
            progress.Close();
            tx.Commit();
        }
        // Runs after Commit, so it sees the committed state of the document.
        ValidateVolumes(doc, records, orgOffset);
        var ob = new ItemGroup<SheetRecord>() { GroupName = StringTable.ReferenceLevelTitle(), Entries = records };
        var rec = new ElementSelectionWindow2(ob, new List<string>() { StringTable.ElementColumnHeader() }, new List<string>() { StringTable.MethodColumnHeader() }, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
        rec.Show();
    }

    [TagAttribute("https://intranet.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
    [MarkerAttribute]
    [DisciplineListAttribute(new ScheduleSort[] { ScheduleSort.Value1 })]
    [DescriptionAttribute2("UpdateReferenceLevel.png")]
    [PairAttribute("Reference Level", "")]
    public static void UpdateReferenceLevels(Document doc, List<Element> sel, List<Level> levels, Priority method, Alignment referenceLevel)
    {
        // These guards show a message and return before any transaction opens.
        if (levels.Count == 0)
        {
            Logger.ShowMessage(StringTable.NoLevelsInModelMessage());
            return;
        }
        if (sel.Count == 0)
        {
            Logger.ShowMessage(StringTable.NoElementsSelectedMessage());
            return;
        }

        var records = new List<SheetRecord>();
        // Ascending elevation order is required by the directional searches in GetElementMidLevel.
        levels = levels.OrderBy(e => e.ProjectElevation).ToList();
        // Drops elements for which no target level can be found, such as those without a reference
        // point when there is more than one level.
        sel = sel.Where(e => e.GetElementMidLevel(levels, method, referenceLevel) != null).ToList();
        // Grouping by target level id lets each group share one Level lookup inside the
        // transaction.
        var groups = sel.GroupBy(e => e.GetElementMidLevel(levels, method, referenceLevel).Id)
                            .ToDictionary(e => e.Key, e => e.ToList());
        Dictionary<ElementId, double> orgOffset = GetVolumesById(sel);
        using (var tx = new Transaction(doc, StringTable.UpdateReferenceLevelTransaction()))
        {
            tx.Start();
            ProgressReporter progress = KnownValues.ConstantGroup.Progress;
            // The progress total is the filtered count, which equals the number of elements across
            // all groups.
            progress.Start(StringTable.UpdateReferenceLevelTitle(), sel.Count, StringTable.ProgressDetailText());
            foreach (var kv in groups)
            {
                var level = doc.GetElement(kv.Key) as Level;
                // From here sel holds only the current group, not the full selection.
                sel = kv.Value;
                foreach (var ele in sel)
                {
                    // This is the same reporter instance as progress, so a cancel here closes it
                    // and rolls back everything done in earlier groups too.
                    if (KnownValues.ConstantGroup.Progress.Step(null) == ButtonResult.ReportOutcome)
                    {
                        progress.Close();
                        tx.RollBack();
                        return;
                    }
                    var msg = ele.UpdateReferenceLevel(level);
                    records.Add(msg);
                }
            }
            progress.Close();
            tx.Commit();
        }
        ValidateVolumes(doc, records, orgOffset);
        var ob = new ItemGroup<SheetRecord>() { GroupName = StringTable.UpdateReferenceLevelTitle(), Entries = records };
        var rec = new ElementSelectionWindow2(ob, new List<string>() { StringTable.ElementColumnHeader() }, new List<string>() { StringTable.MethodColumnHeader() }, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
        rec.Show();
    }

    /// <summary>
    /// Checks run in order and the first match wins, with Value5 marking a skip or failure and
    /// Value3 marking success or no change needed. An element is refused when it has no reference
    /// point, belongs to a group, is hosted on a level, or has neither a level nor a host-level
    /// parameter. An element already on the target level is reported as matching. Sketch-based
    /// walls are refused, and only then is TryAssignLevel attempted.
    /// </summary>
    private static SheetRecord UpdateReferenceLevel(this Element ele, Level refLevel)
    {
        if (ele.GetCurveMidPoint(Alignment.Value1) == null) return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.NoReferencePointMessage());
        else if (ElementExtensions2.ToLongId(ele.GroupId) != -1)
            return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.GroupedElementMessage());
        else if (IsLevelHosted(ele))
            return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.LevelHostedMessage());
        else if (ElementExtensions2.FindLevelParameter(ele) == null && ElementExtensions2.FindHostLevelParameter(ele) == null)
            return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.HostNotDefinedMessage());
        else if (ele.GetElementLevels().Any() && ele.GetElementLevels().All(x => x.Id == refLevel.Id))
            return CreateElementRecord(ele, ScheduleGroup.Value3, string.Concat(StringTable.MatchingLevelPrefix(), ele.GetElementLevels().FirstOrDefault().Name, StringTable.MatchingLevelSuffix()));
        else if (ele is Wall wall && ElementExtensions2.ToLongId(wall.SketchId) != -1)
            return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.SketchHostedMessage());
        else if (TryAssignLevel(ele, refLevel))
            return CreateElementRecord(ele, ScheduleGroup.Value3, string.Concat(StringTable.AssignedLevelPrefix(), refLevel.Name, StringTable.Text168()));
        else
            return CreateElementRecord(ele, ScheduleGroup.Value5, StringTable.LevelChangeFailedMessage());
    }

    /// <summary>
    /// For curve-located elements, Value0 takes the lower endpoint, Value2 the higher endpoint, and
    /// any other value the normalized midpoint. On equal endpoint heights, Value0 returns the start
    /// point and Value2 returns the end point. Other elements use the centre of the combined
    /// bounding box, falling back to the element's own box, and the result is null when neither
    /// exists.
    /// </summary>
    private static XYZ? GetCurveMidPoint(this Element ele, Alignment fabRefLevel = Alignment.Value1)
    {
        XYZ? returnPoint = null;
        var crv = (ele.Location as LocationCurve)?.Curve;
        if (crv != null)
        {
            var pt1 = crv.Evaluate(0.0, true);
            var pt2 = crv.Evaluate(1.0, true);
            if (fabRefLevel == Alignment.Value0) returnPoint = pt1.Z > pt2.Z ? pt2 : pt1;
            else if (fabRefLevel == Alignment.Value2) returnPoint = pt1.Z > pt2.Z ? pt1 : pt2;
            else returnPoint = crv.Evaluate(0.5, true);
        }
        else
        {
            var box = RevitExtensions.ElementExtensions.GetCombinedBoundingBox(ele, null) ?? ele.get_BoundingBox(null);
            if (box != null) returnPoint = (box.Max + box.Min) / 2;
        }
        return returnPoint;
    }

    /// <summary>
    /// Returns the first parameter the element has from Fb, in array order, or null when it has
    /// none of them.
    /// </summary>
    private static Parameter? GetLevelParameter(this Element ele)
    {
        var listBip = new List<BuiltInParameter>(Fb);
        return listBip.Select(x => ele.get_Parameter(x)).Where(x => x != null).FirstOrDefault();
    }

    /// <summary>
    /// Same first-match lookup as above, over FC.
    /// </summary>
    private static Parameter? GetApiRefLevelParameter(this Element ele)
    {
        var listBip = new List<BuiltInParameter>(FC);
        return listBip.Select(x => ele.get_Parameter(x)).Where(x => x != null).FirstOrDefault();
    }

    /// <summary>
    /// Same first-match lookup as above, over Fc.
    /// </summary>
    private static Parameter? GetHeightParameter(this Element ele)
    {
        var listHBip = new List<BuiltInParameter>(Fc);
        return listHBip.Select(x => ele.get_Parameter(x)).Where(x => x != null).FirstOrDefault();
    }

    /// <summary>
    /// Holds at most two entries, the element's own level followed by the level its family level
    /// parameter refers to. The same level can appear twice, and a referenced id that is not a
    /// Level is skipped.
    /// </summary>
    private static List<Level> GetElementLevels(this Element ele)
    {
        var levels = new List<Level>();
        var refLevel = ElementExtensions2.GetElementLevel(ele);
        if (refLevel != null) levels.Add(refLevel);
        var doc = ele.Document;
        var host = ElementExtensions2.FindFamilyLevelParameter(ele);
        if (host == null) return levels;
        var hLvl = doc.GetElement(host.AsElementId()) as Level;
        if (hLvl != null) levels.Add(hLvl);
        return levels;
    }

    private static bool IsLevelHosted(this Element ele)
    {
        // Only work-plane-based family instances qualify, and their host must itself be a Level.
        if (ele is not FamilyInstance fi || fi.Symbol.Family.FamilyPlacementType != FamilyPlacementType.WorkPlaneBased) return false;
        return fi.Host is Level;
    }

    /// <summary>
    /// Expects levels sorted by ascending ProjectElevation. A Priority value other than the three
    /// handled returns null.
    /// </summary>
    private static Level? GetElementMidLevel(this Element ele, List<Level> levels, Priority levelMethod, Alignment fabRefLevel)
    {
        // A single level is returned even for an element without a reference point.
        if (levels.Count == 1) return levels[0];
        Level? midLevel = null;
        var midPt = ele.GetCurveMidPoint(fabRefLevel);
        if (midPt == null) return midLevel;
        // Value0 picks the highest level at or below the point and falls back to the lowest level.
        // For levels at 0, 10 and 20, a point at Z=15 gives 10 and a point at Z=-5 gives 0.
        if (levelMethod == Priority.Value0)
        {
            midLevel = levels.FirstOrDefault();
            for (int i = levels.Count - 1; i >= 0; i--)
            {
                var refLevel2 = levels[i];
                // The 1e-06 tolerance lets a point a hair below a level still count as on it.
                if (midPt.Z + 1e-06 >= refLevel2.ProjectElevation)
                {
                    midLevel = refLevel2;
                    break;
                }
            }
        }
        else if (levelMethod == Priority.Value1)
        {
            // Value1 picks the lowest level at or above the point and falls back to the highest
            // level. For levels at 0, 10 and 20, a point at Z=15 gives 20 and a point at Z=25
            // gives 20.
            midLevel = levels.LastOrDefault();
            foreach (var refLevel2 in levels)
            {
                if (midPt.Z - 1e-06 <= refLevel2.ProjectElevation)
                {
                    midLevel = refLevel2;
                    break;
                }
            }
        }
        else if (levelMethod == Priority.Value2)
        {
            // Value2 picks the nearest level by absolute height difference. Because OrderBy is
            // stable over the ascending list, a tie goes to the lower level, so Z=5 between 0 and
            // 10 gives 0.
            midLevel = levels.OrderBy(x => Math.Abs(x.ProjectElevation - midPt.Z)).FirstOrDefault();
        }
        return midLevel;
    }
}
