/*
 * Checks and sets pipe and duct insulation against per-category rule sets, and moves elements from
 * one level to another. Priority.Critical stands for pipes and Priority.Urgent for ducts
 * throughout: it picks the settings group, the insulation type category and the collector used.
 * Each rule's filter is cloned, narrowed to the given element ids and run against the document.
 * Every element the filter returns is either evaluated or, in the issue path, corrected, and
 * elements no rule reached get a separate entry. Thickness comes from size bands sorted by
 * MinValue, and the type comes from a name match against the rule's label. The level change runs
 * in one transaction with a progress tracker that can roll all of it back.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using ElementSchema;
using App.Codes;
using Models3;
using Catalog;
using Geometry5;
using ElementSelection;
using Annotations5;
using Model.Options;
using Diagnostics;
using FilterModels;
using FilterModel;
using Rules;
using RevitHelpers;
using RevitExtensions;
using Models2;
using Resources;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        /// <summary>
        /// Walks every rule in the category's settings and, unlike CollectInsulationResults, writes
        /// insulation through CheckInsulationElement. Elements checked out by another user are
        /// reported and left untouched. Returns null when the category has no settings. An element
        /// matched by several rules yields one entry per rule and may be updated once per rule.
        /// </summary>
        static List<TypeReference> CollectInsulationIssues(Autodesk.Revit.DB.Document document, Priority category, List<Autodesk.Revit.DB.Element> elements)
        {
            List<TypeReference> ulAll = new List<TypeReference>();
            InsulationSettingsBase styles = category.GetSettingsFor();

            if (styles == null)
            {
                Logger.Log(StringTable.CachedString2074());
                return null;
            }

            // validElementIds collects elements skipped for ownership and validElementIdsValues
            // collects those that were checked; an element in either set counts as covered by a
            // rule.
            HashSet<long> validElementIds = new HashSet<long>();
            HashSet<long> validElementIdsValues = new HashSet<long>();
            var allElementsIds = elements.Select(d => d.Id.GetIntegerId()).ToHashSet();
            foreach (LayerDefinition kvp in styles.Items)
            {
                // Ranges are sorted by MinValue before conversion, which GetInsulationThickness
                // relies on because it stops at the first band that fits.
                List<ValueRange> insulationThicknessBySizes = kvp.Ranges.OrderBy(d => d.MinValue).Select(d => d.ConvertRangeToInternalUnits()).ToList();
                // The filter is deep-cloned so that adding the id restriction below leaves the
                // rule stored in the settings unchanged.
                var rule = Cloner.DeepClone<IElementFilter>(kvp.Filter) as ElementSelection2;
                //add filter
                rule.Dir.Add(new ElementIdCollection() { ElementIds = allElementsIds });

                // Only elements that pass both the rule's own filter and the added id collection
                // come back here.
                List<Autodesk.Revit.DB.Element> scopeElements = RevitDocumentExtensions.CollectElementsInScope(document, rule, true, true, false);
                foreach (var element in scopeElements)
                {
                    // val, the out value returned with the checkout status, is placed between two
                    // fixed strings in the entry's code.
                    if (element.GetCheckoutStatusWithOwner(out string val) == CheckoutStatus.OwnedByOtherUser)
                    {
                        TypeReference r = new TypeReference();
                        r.ReferenceId = element.Id;
                        r.ReferenceName = element.Name;
                        r.ReferenceCode = StringTable.CachedString2075() + val + StringTable.CachedString2076();
                        ulAll.Add(r);
                        validElementIds.Add(element.Id.GetIntegerId());
                    }
                    else
                    {
                        var debug = kvp.CheckInsulationElement(element, insulationThicknessBySizes);
                        validElementIdsValues.Add(element.Id.GetIntegerId());

                        // A null entry only comes from a null rule or element, which
                        // CheckInsulationElement logs.
                        if (debug != null)
                            ulAll.Add(debug);

                    }
                }
            }

            // Find Element is not in any rules

            List<Autodesk.Revit.DB.Element> invalidRules = elements.Where(d => !(validElementIdsValues.Contains(d.Id.GetIntegerId()) || validElementIds.Contains(d.Id.GetIntegerId()))).ToList();
            // Every input element not returned by any rule, whether it was checked or skipped,
            // gets CachedString2077, the same code CollectInsulationResults uses.
            foreach (var item in invalidRules)
            {
                TypeReference alert = new TypeReference();
                alert.ReferenceId = item.Id;
                alert.ReferenceName = item.Name;
                alert.ReferenceCode = StringTable.CachedString2077();
                ulAll.Add(alert);
            }

            return ulAll;
        }

        /// <summary>
        /// Checks one element against one rule and applies the target type and thickness when they
        /// differ. A null rule or element returns null. An element that is neither pipe nor duct,
        /// or whose size is NaN, returns an entry with a code and no change. The full comparison
        /// only runs when a type was found and a positive thickness is known.
        /// </summary>
        static TypeReference CheckInsulationElement(this LayerDefinition rule, Autodesk.Revit.DB.Element element, List<ValueRange> insulationThicknessBySizes)
        {
            if (rule == null)
            {
                Logger.Log(StringTable.CachedString2078());
                return null;
            }


            if (element == null)
            {
                Logger.Log(StringTable.CachedString2079());
                return null;
            }

            TypeReference r = new TypeReference();
            r.ReferenceId = element.Id;
            r.ReferenceName = element.Name;

            Priority system = element.GetInsulationKind();
            if (system == Priority.Low)
            {
                r.ReferenceCode = StringTable.CachedString2074();
                return r;
            }

            double size = DocumentHelpers.GetElementSize(element);
            if (double.IsNaN(size))
            {
                r.ReferenceCode = StringTable.CachedString2080();
                return r;
            }

            var targetInsulationType = element.FindMatchingInsulationType(rule, system);
            // targetThinkess is NaN when no band covers the element's size; further down, values
            // under 0.000001 count as zero thickness.
            double targetThinkess = element.GetInsulationThickness(insulationThicknessBySizes);

            // Branch order matters because a missing type is handled before thickness. With no
            // matching type and no existing lining, the element is only reported. With no matching
            // type but an existing lining, SetInsulation is called with the null type and the
            // computed thickness.
            if (targetInsulationType == null && element.GetInsulationLining() == null)
                r.ReferenceCode = StringTable.CachedString2081();
            else if (targetInsulationType == null)
            {
                element.SetInsulation(targetInsulationType, targetThinkess);
                r.ReferenceCode = StringTable.CachedString2082();
            }
            else if (double.IsNaN(targetThinkess))
                r.ReferenceCode = StringTable.CachedString2083();
            else if (targetThinkess < 0.000001)
                r.ReferenceCode = StringTable.CachedString2084();
            else
            {
                // EvaluateInsulation repeats the lookups and returns CachedString2085 only when
                // type id and thickness already match. In that case the element is left as it is;
                // otherwise it is updated and given a different code.
                TypeReference attribute = rule.EvaluateInsulation(element, insulationThicknessBySizes);
                if (attribute.ReferenceCode == StringTable.CachedString2085())
                    r.ReferenceCode = attribute.ReferenceCode;
                else
                {
                    // SetInsulation receives the found type and the band thickness that
                    // EvaluateInsulation reported as differing from the current lining.
                    element.SetInsulation(targetInsulationType, targetThinkess);
                    r.ReferenceCode = StringTable.CachedString2086();
                }
            }

            return r;
        }

        /// <summary>
        /// Read-only counterpart of CheckInsulationElement. It compares the element's current
        /// lining with the rule's target type and thickness and returns an entry whose code names
        /// the outcome, without changing the model.
        /// </summary>
        static TypeReference EvaluateInsulation(this LayerDefinition rule, Autodesk.Revit.DB.Element element, List<ValueRange> insulationThicknessBySizes)
        {
            if (rule == null)
            {
                Logger.Log(StringTable.CachedString2078());
                return null;
            }


            if (element == null)
            {
                Logger.Log(StringTable.CachedString2079());
                return null;
            }

            TypeReference r = new TypeReference();
            r.ReferenceId = element.Id;
            r.ReferenceName = element.Name;

            Priority system = element.GetInsulationKind();
            if (system == Priority.Low)
            {
                r.ReferenceCode = StringTable.CachedString2074();
                return r;
            }

            double size = DocumentHelpers.GetElementSize(element);
            if (double.IsNaN(size))
            {
                r.ReferenceCode = StringTable.CachedString2080();
                return r;
            }

            var targetInsulationType = element.FindMatchingInsulationType(rule, system);
            double targetThinkess = element.GetInsulationThickness(insulationThicknessBySizes);

            // NaN only stops here when a type was found. With no type, NaN fails the < 0.000001
            // test, as any comparison with NaN does, so the lining checks below still run and
            // report the missing type.
            if (double.IsNaN(targetThinkess) && targetInsulationType != null)
                r.ReferenceCode = StringTable.CachedString2083();
            else if (targetThinkess < 0.000001)
                r.ReferenceCode = StringTable.CachedString2084();
            else
            {
                // Each null/non-null combination of actual lining and target type gets its own
                // code; type id and thickness are compared only when both exist.
                InsulationLiningBase realInsulation = element.GetInsulationLining();
                if (targetInsulationType == null && realInsulation == null)
                    r.ReferenceCode = StringTable.CachedString2087();
                else if (realInsulation == null && targetInsulationType != null)
                    r.ReferenceCode = StringTable.CachedString2088();
                else if (realInsulation != null && targetInsulationType == null)
                    r.ReferenceCode = StringTable.CachedString2089();
                else if (realInsulation != null && targetInsulationType != null)
                {
                    var s_realInsulationTypeId = realInsulation.GetTypeId();
                    var s_realInsulationThickness = realInsulation.Thickness;

                    // Both comparisons are exact. The lining's type id must equal the found type's
                    // id, and Thickness must equal the computed value under ==, so any difference
                    // in the converted number counts as a mismatch.
                    var compare_InsulationType = (s_realInsulationTypeId == targetInsulationType.Id);
                    var compare_IntsulationThickness = (s_realInsulationThickness == targetThinkess);

                    // Both mismatching, type only, thickness only, and a full match
                    // (CachedString2085) each get a distinct code; CheckInsulationElement keys on
                    // the full-match code.
                    if (!compare_InsulationType && !compare_IntsulationThickness)
                        r.ReferenceCode = StringTable.CachedString2090();
                    else if (!compare_InsulationType)
                        r.ReferenceCode = StringTable.CachedString2091();
                    else if (!compare_IntsulationThickness)
                        r.ReferenceCode = StringTable.CachedString2092();
                    else
                    {
                        r.ReferenceCode = StringTable.CachedString2085();
                    }
                }

                else
                    r.ReferenceCode = StringTable.CachedString2090();
            }

            return r;
        }

        /// <summary>
        /// Shared body of the two check commands. An empty input list becomes null before it is
        /// handed to the collectors. For pipes and ducts the collected instances replace the given
        /// elements, and for any other category the given list is used as is. Results are wrapped
        /// in an EntryGroup with a fixed prefix.
        /// </summary>
        static EntryGroup<TypeReference> CheckInsulation(Autodesk.Revit.DB.Document document, Priority category, List<Autodesk.Revit.DB.Element> elements)
        {
            List<ElementId> ids = elements.Select(d => d.Id).ToList();
            if (ids.Count == 0)
                ids = null;

            if (category == Priority.Critical)
                elements = DocumentHelpers.CollectInstances(document, ids, true, true, true);

            else if (category == Priority.Urgent)
                elements = DocumentHelpers.CollectInstancesFiltered(document, ids, true, true, true);

            var alertItems = CollectInsulationResults(category, elements);
            EntryGroup<TypeReference> ret = new EntryGroup<TypeReference>() { Prefix = StringTable.CachedString2073(), Entries = alertItems };
            return ret;
        }

        /// <summary>
        /// Runs the same rule loop as CollectInsulationIssues, but read-only and without the
        /// ownership check. The document comes from elements[0], so the list must hold at least one
        /// element whenever the settings contain a rule. Returns null if the category has no
        /// settings.
        /// </summary>
        static List<TypeReference> CollectInsulationResults(Priority category, List<Autodesk.Revit.DB.Element> elements)
        {
            List<TypeReference> ulAll = new List<TypeReference>();
            InsulationSettingsBase styles = category.GetSettingsFor();

            if (styles == null)
            {
                Logger.Log(StringTable.CachedString2074());
                return null;
            }

            HashSet<long> allElementsIds = elements.Select(d => d.Id.GetIntegerId()).ToHashSet();
            HashSet<long> validElementIds = new HashSet<long>();
            foreach (LayerDefinition kvp in styles.Items)
            {
                List<ValueRange> insulationThicknessBySizes = kvp.Ranges.OrderBy(d => d.MinValue).Select(d => d.ConvertRangeToInternalUnits()).ToList();
                var rule = Cloner.DeepClone<IElementFilter>(kvp.Filter) as ElementSelection2;
                //add filter
                rule.Dir.Add(new ElementIdCollection() { ElementIds = allElementsIds });

                List<Autodesk.Revit.DB.Element> scopeElements = RevitDocumentExtensions.CollectElementsInScope(elements[0].Document, rule, true, true, false);
                foreach (var element in scopeElements)
                {
                    // Every in-scope element is marked as covered before evaluation, so it never
                    // appears among the elements no rule reached.
                    validElementIds.Add(element.Id.GetIntegerId());
                    var debug = kvp.EvaluateInsulation(element, insulationThicknessBySizes);

                    if (debug != null)
                        ulAll.Add(debug);
                }
            }

            // Find Element is not in any rules


            List<Autodesk.Revit.DB.Element> invalidRules = elements.Where(d => !validElementIds.Contains(d.Id.GetIntegerId())).ToList();
            // Elements that passed no rule's filter get CachedString2077.
            foreach (var item in invalidRules)
            {
                TypeReference alert = new TypeReference();
                alert.ReferenceId = item.Id;
                alert.ReferenceName = item.Name;
                alert.ReferenceCode = StringTable.CachedString2077();
                ulAll.Add(alert);
            }

            return ulAll;
        }

        /// <summary>
        /// The attributes describe the command: the views it is offered in, the categories accepted
        /// for the elements parameter, its labels and its icon. The pipe check passes
        /// Priority.Critical.
        /// </summary>
        [DisciplineAttribute(new Layer[] { Layer.ThreeD, Layer.FloorPlan })]
        [ElementGroupAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_FlexPipeCurves })]
        [LabelAttribute("Pipe Insulation", "")]
        [LabelAttribute2("CheckPipeInsulation.png")]
        [NameAttribute("Pipe Insulation")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        public static EntryGroup<TypeReference> CheckPipeInsulation(Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.Element> elements)
        {
            return CheckInsulation(document, Priority.Critical, elements);
        }

        /// <summary>
        /// Duct counterpart of CheckPipeInsulation, passing Priority.Urgent and offered only for
        /// the FloorPlan layer.
        /// </summary>
        [LabelAttribute2("CheckDuctInsulation.png")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan })]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        [ElementGroupAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_FlexDuctCurves })]
        [NameAttribute("Duct Insulation")]
        [LabelAttribute("Duct Insulation", "")]
        public static EntryGroup<TypeReference> CheckDuctInsulation(Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.Element> elements)
        {
            return CheckInsulation(document, Priority.Urgent, elements);
        }

        /// <summary>
        /// Passes the pipe category to PlaceFittingsWithResults and accepts the same element
        /// categories as the pipe check.
        /// </summary>
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        [DisciplineAttribute(new Layer[] { Layer.ThreeD, Layer.FloorPlan })]
        [LabelAttribute("Pipe Insulation", "")]
        [NameAttribute("Pipe Insulation")]
        [LabelAttribute2("ApplyPipeInsulation.png")]
        [ElementGroupAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_FlexPipeCurves })]
        public static EntryGroup<TypeReference> ApplyPipeInsulation(Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.Element> elements)
        {
            return PlaceFittingsWithResults(document, Priority.Critical, elements);
        }

        /// <summary>
        /// Duct counterpart of ApplyPipeInsulation, using Priority.Urgent.
        /// </summary>
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        [LabelAttribute("Duct Insulation", "")]
        [LabelAttribute2("ApplyDuctInsulation.png")]
        [NameAttribute("Duct Insulation")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan })]
        [ElementGroupAttribute("elements", new BuiltInCategory[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory, BuiltInCategory.OST_FlexDuctCurves })]
        public static EntryGroup<TypeReference> ApplyDuctInsulation(Autodesk.Revit.DB.Document document, List<Autodesk.Revit.DB.Element> elements)
        {
            return PlaceFittingsWithResults(document, Priority.Urgent, elements);
        }

        /// <summary>
        /// Finds the insulation type whose Name exactly equals the rule's label; the first match
        /// wins and null means none. Only Priority.Critical searches pipe insulation types, and any
        /// other value, Low included, searches duct insulation types.
        /// </summary>
        public static ElementType FindMatchingInsulationType(this Autodesk.Revit.DB.Element element, LayerDefinition rule, Priority category)
        {
            Autodesk.Revit.DB.Document doc = element.Document;

            BuiltInCategory bic = category == Priority.Critical ? BuiltInCategory.OST_PipeInsulations : BuiltInCategory.OST_DuctInsulations;
            IEnumerable<ElementType> insulationTypes = new FilteredElementCollector(doc).OfCategory(bic).WhereElementIsElementType().Cast<ElementType>();

            var target = insulationTypes.Where(d => rule.ToLabel() == d.Name).FirstOrDefault();

            return target;
        }

        /// <summary>
        /// Bands must be sorted by ascending MinValue. MinValue acts as a band's upper size limit
        /// and MaxValue as its thickness, and the first band whose MinValue is at least the size
        /// wins. Example with bands (50, 25) and (100, 40): size 80 skips 50, matches 100 and
        /// yields 40, while size 150 matches no band and yields NaN.
        /// </summary>
        public static double GetInsulationThickness(this Autodesk.Revit.DB.Element element, List<ValueRange> insulationThicknessBySizes)
        {
            double ret = double.NaN;
            double size = DocumentHelpers.GetElementSize(element);
            foreach (var limit in insulationThicknessBySizes)
            {
                if (size <= limit.MinValue)
                {
                    ret = limit.MaxValue;
                    break;
                }
            }

            //if there is no item valid
            return ret;
        }

        /// <summary>
        /// The pipe filter is tested first, so an element passing both filters counts as pipe. Both
        /// filters are built afresh on every call.
        /// </summary>
        public static Priority GetInsulationKind(this Autodesk.Revit.DB.Element element)
        {
            if (ElementFilterFactory.CreatePipeOrFilter(true, true, true).PassesFilter(element))
                return Priority.Critical;


            if (ElementFilterFactory.CreateDuctOrFilter(true, true, true).PassesFilter(element))
                return Priority.Urgent;
            return Priority.Low;
        }

        /// <summary>
        /// Both bounds go through ConvertFromInternal with the length spec, giving the values
        /// GetInsulationThickness compares against GetElementSize; the input range is not modified.
        /// </summary>
        static ValueRange ConvertRangeToInternalUnits(this ValueRange ruleCell)
        {
            ValueRange r = new ValueRange();
            r.MinValue = ruleCell.MinValue.ConvertFromInternal(SpecTypeId.Length);
            r.MaxValue = ruleCell.MaxValue.ConvertFromInternal(SpecTypeId.Length);
            return r;
        }

        /// <summary>
        /// Critical maps to the same group ShowPipeSettings opens and Urgent to the one
        /// ShowDuctSettings opens. Any other value yields null, which both collectors handle by
        /// logging and returning null.
        /// </summary>
        static InsulationSettingsBase GetSettingsFor(this Priority r)
        {
            if (r == Priority.Critical)
                return DocumentHelpers.ResolveTertiaryGroup();
            else if (r == Priority.Urgent)
                return DocumentHelpers.ResolveRecordGroup();
            return null;
        }



        [LabelAttribute2("PipeSettings.png")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        [LabelAttribute("Pipe Insulation", "")]
        [NameAttribute("Pipe Insulation")]
        [DisciplineAttribute(new Layer[] { Layer.ThreeD, Layer.FloorPlan })]
        public static void ShowPipeSettings()
        {
            // Opens the same plugin entry as ShowDuctSettings, but with the pipe settings object.
            var styles = DocumentHelpers.ResolveTertiaryGroup();
            LaunchPlugin(StringTable.CachedString2093(), styles);
        }

        [NameAttribute("Duct Insulation")]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan })]
        [LabelAttribute2("DuctSettings.png")]
        [LabelAttribute("Duct Insulation", "")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        public static void ShowDuctSettings()
        {
            var styles = DocumentHelpers.ResolveRecordGroup();
            LaunchPlugin(StringTable.CachedString2093(), styles);
        }

        /// <summary>
        /// Moves every element tied to old onto newLevel. A null level, or the same level on both
        /// sides, only logs and returns.
        /// </summary>
        [LabelAttribute2("ChangeReferenceLevel.png")]
        [DisciplineAttribute(new Layer[] { Layer.ModelView })]
        [MarkerAttribute]
        [LabelAttribute("Reference Level", "")]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
        public static void ChangeReferenceLevel(Autodesk.Revit.DB.Document document, Autodesk.Revit.DB.Level old, Autodesk.Revit.DB.Level newLevel)
        {
            if (old == null || newLevel == null)
            {
                Logger.Log(StringTable.CachedString2094());
                return;
            }

            if (old.Equals(newLevel))
            {
                Logger.Log(StringTable.CachedString2095());
                return;
            }

            // ExcludedId holds the old level's id while the elements are moved and is set back to
            // null when the call finishes normally; other members of the class can read it during
            // that time.
            ExcludedId = old.Id;

            // Scans all non-type elements in the document, then keeps those whose GetElementLevels
            // includes old or whose type id equals old's id.
            List<Autodesk.Revit.DB.Element> belongTo = new FilteredElementCollector(document).WhereElementIsNotElementType().ToElements().ToList();

            belongTo = belongTo.Where(d => d.GetElementLevels().Any(l => l.Id == old.Id) || d.GetTypeId().Equals(old.Id)).ToList();

            ChangeReferenceLevelOfElements(belongTo, newLevel);

            ExcludedId = null;
        }
        /// <summary>
        /// Moves the given elements to newLevel in a single transaction, then shows a result list.
        /// Elements without a location are dropped first and the document is taken from the first
        /// remaining one, so at least one located element is needed.
        /// </summary>
        [DisciplineAttribute(new Layer[] { Layer.ModelView })]
        [MarkerAttribute]
        [GroupAttribute("https://portal.example/sites/DesignTechnology/SitePages/BIM-Tools.aspx#reference-level-tools")]
        [LabelAttribute("Reference Level", "")]
        [LabelAttribute2("ChangeReferenceLevel.png")]
        public static void ChangeReferenceLevelOfElements(List<Autodesk.Revit.DB.Element> elements, Autodesk.Revit.DB.Level newLevel)
        {
            if (newLevel == null)
            {
                Logger.Log(StringTable.CachedString2096());
                return;
            }




            // An empty list returns before any progress tracking or transaction starts.
            if (elements.Any() == false)
                return;


            List<ViewReference> debug = new List<ViewReference>();
            elements = elements.Where(d => d.HasLocation()).ToList();
            Autodesk.Revit.DB.Document doc = elements[0].Document;
            // The tracker is sized to the filtered count and polled once per element.
            ProgressTracker viewLivelyField = RevitApplication.Current.TransactionGuard;
            viewLivelyField.Start(StringTable.CachedString2097(), elements.Count(), StringTable.CachedString2098());
            // Volumes are taken before the transaction, so ApplyVolumeWarnings can set them
            // against the entries produced after the move.
            var infos = GetSolidVolumes(elements);
            using (Transaction tsx = new Transaction(doc, StringTable.CachedString2099()))
            {
                tsx.Start();
                foreach (var item in elements)
                {
                    // When Update returns NameKind.Kind4, the tracker is reset and the transaction
                    // rolled back, so every element changed so far reverts and no result window
                    // appears.
                    if (viewLivelyField.Update(null) == NameKind.Kind4)
                    {
                        viewLivelyField.Reset();
                        tsx.RollBack();
                        return;
                    }

                    // One entry is added per element, in input order.
                    ViewReference alert = ValidateElementLevel(item, newLevel);

                    debug.Add(alert);
                }
                // The tracker is reset before Commit, so it is cleared on the normal path as well
                // as on rollback.
                viewLivelyField.Reset();
                tsx.Commit();
            }
            // Warnings are applied after the commit; the entries are then shown in a
            // SelectionWindow under the same prefix string the progress tracker was started with.
            ApplyVolumeWarnings(doc, debug, infos);
            EntryGroup<ViewReference> resultDebug = new EntryGroup<ViewReference>() { Prefix = StringTable.CachedString2097(), Entries = debug };
            SelectionWindow frm = new SelectionWindow(resultDebug, new List<string>() { StringTable.CachedString2009() }, new List<string>() { StringTable.CachedString2100() }, false, System.Windows.Controls.VirtualizationMode.Recycling, null, false);
            frm.Show();
        }


    }
}
