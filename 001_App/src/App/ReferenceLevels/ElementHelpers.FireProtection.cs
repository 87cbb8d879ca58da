/*
 * Places fire dampers on ducts and fire collars on pipes where they pass through elements picked
 * by configured filter pairs, and reports placements, failures and reasons for skipping. Each
 * public command checks its settings, resets the shared bounding-box cache and result list, then
 * runs every filter pair inside one transaction group. PlaceFittingsOnElement screens candidates
 * by bounding box and solid intersection. PlaceFittingsAlongCurve gets crossing points from the
 * candidates' solids and hands each one to PlaceSingleFitting, which commits or rolls back its own
 * transaction. RecordFitting fills four shared parallel lists in step, and AddResult appends each
 * outcome to the shared placementResults list.
 */
using Annotations5;
using App.Codes;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Catalog;
using Diagnostics;
using ElementSchema;
using FilterModel;
using FilterModels;
using Geometry5;
using Model.Options;
using Models2;
using Models3;
using Resources;
using RevitExtensions;
using RevitHelpers;
using Rules;
using System.Collections.Generic;
using System.Linq;

namespace App.ReferenceLevels
{
    public static partial class ElementHelpers
    {
        /// <summary>
        /// Runs each damper setting pair over the given ducts, or over collected instances when
        /// none are given. Returns the result group, or null when the settings are missing or
        /// invalid or the progress update reports NameKind.Kind4.
        /// </summary>
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan })]
        [LabelAttribute2("PlaceFireDamper.png")]
        [NameAttribute("Fire Damper")]
        [ElementGroupAttribute("mepElements", new BuiltInCategory[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory })]
        [LabelAttribute("Fire Damper", "")]
        [MarkerAttribute]
        [GroupAttribute("https://docs.example/SitePages/MEP-Tools.aspx#fire-damper-placement")]
        public static EntryGroup<FamilyReference> PlaceFireDampers(Document document, List<Element> mepElements)
        {
            var setting = DocumentHelpers.ResolveSecondaryGroup();
            // An empty settings group stops the run before any transaction is opened.
            if (setting.SecondaryItems.Count == 0)
            {
                Logger.ShowMessage(StringTable.NoSettingsFoundMessage());
                return null;
            }

            // Every pair is checked before the model is touched, so one bad pair aborts the whole
            // run. Items of other types are skipped here and in the placement loop. Subheading
            // names the symbol used for rectangular ducts and Remarks the one used for round
            // ducts.
            foreach (var item in setting.SecondaryItems.OfType<TargetFilterPair>())
            {
                var dFamilySymbol = FindFamilySymbolByName(item.Subheading, document, Priority.Urgent);
                var fFamilySymbol = FindFamilySymbolByName(item.Remarks, document, Priority.Urgent);
                if (dFamilySymbol == null || fFamilySymbol == null)
                {
                    Logger.ShowMessage(StringTable.InvalidSettingPrefix() + item.Heading + StringTable.InvalidDamperFamilySuffix());
                    return null;
                }
            }

            // With no input elements, candidates come from CollectInstancesFiltered; the collar
            // command uses CollectInstances instead.
            if (mepElements.Count == 0) mepElements = DocumentHelpers.CollectInstancesFiltered(document, null, true, true, false);
            // The cache and the result list are static and outlive a run, so both are reset first;
            // AddResult needs placementResults to be non-null.
            boundingBoxCache.Clear();
            placementResults = new List<FamilyReference>();
            // Each fitting gets its own transaction in PlaceSingleFitting; the group lets all of
            // them be rolled back together or merged by Assimilate into one undo step.
            using (TransactionGroup transactionGroup = new TransactionGroup(document, StringTable.FireDamperGroupName()))
            {
                transactionGroup.Start();
                foreach (var item in setting.SecondaryItems.OfType<TargetFilterPair>())
                {
                    var dFamilySymbol = FindFamilySymbolByName(item.Subheading, document, Priority.Urgent);
                    var fFamilySymbol = FindFamilySymbolByName(item.Remarks, document, Priority.Urgent);
                    // LeftFilter narrows the input list to host ducts, while RightFilter picks the
                    // penetrated elements from the whole document scope.
                    var filteredElements1 = CollectFilteredElements(mepElements, item.LeftFilter);
                    var filteredElements2 = RevitDocumentExtensions.GetElementsByScope(document, item.RightFilter, true, true, false);
                    var tMaximumRemainingTimeProgressBar = RevitApplication.Current.TransactionGuard;
                    tMaximumRemainingTimeProgressBar.Start(StringTable.FireDamperProgressPrefix() + item.Heading + StringTable.GetCachedText545(), filteredElements1.Count(), StringTable.ProgressDetailText());
                    foreach (var duct in filteredElements1)
                    {
                        // On Kind4 the group rollback also undoes fittings placed for earlier
                        // pairs, and null is returned instead of partial results.
                        if (tMaximumRemainingTimeProgressBar.Update(null) == NameKind.Kind4)
                        {
                            tMaximumRemainingTimeProgressBar.Reset();
                            transactionGroup.RollBack();
                            return null;
                        }
                        // Damper placement passes both damper symbols and no collar symbol or
                        // parameter name.
                        PlaceFittingsOnElement(duct, filteredElements2, Priority.Urgent, dFamilySymbol, fFamilySymbol, null, null);
                    }
                    tMaximumRemainingTimeProgressBar.Reset();
                }
                transactionGroup.Assimilate();
            }
            // Entries holds results from all pairs of this run, because placementResults is only
            // reset at the start.
            return new EntryGroup<FamilyReference>() { Prefix = StringTable.FireDamperResultPrefix(), Entries = placementResults };
        }

        /// <summary>
        /// Same flow as PlaceFireDampers, but with one pipe accessory symbol per pair and a
        /// parameter name that receives the penetration length.
        /// </summary>
        [NameAttribute("Fire Collar")]
        [ElementGroupAttribute("mepElements", new BuiltInCategory[] { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory })]
        [MarkerAttribute]
        [GroupAttribute("https://docs.example/SitePages/MEP-Tools.aspx#fire-collar-placement")]
        [LabelAttribute("Fire Collar", "")]
        [DisciplineAttribute(new Layer[] { Layer.ThreeD })]
        [LabelAttribute2("PlaceFireCollar.png")]
        public static EntryGroup<FamilyReference> PlaceFireCollars(Document document, List<Element> mepElements)
        {
            var setting = DocumentHelpers.ResolvePrimaryGroup();
            if (setting.PrimaryItems.Count == 0)
            {
                Logger.ShowMessage(StringTable.NoSettingsFoundMessage());
                return null;
            }

            // Caption names the collar symbol. Notes names the parameter that PlaceSingleFitting
            // sets to the length of pipe inside the penetrated element, so it must be present.
            foreach (var item in setting.PrimaryItems.OfType<SourceFilterPair>())
            {
                var familySymbol = FindFamilySymbolByName(item.Caption, document, Priority.Critical);
                if (familySymbol == null)
                {
                    Logger.ShowMessage(StringTable.InvalidSettingPrefix() + item.Title + StringTable.InvalidCollarFamilySuffix());
                    return null;
                }

                if (item.Notes == null)
                {
                    Logger.ShowMessage(StringTable.InvalidSettingPrefix() + item.Title + StringTable.InvalidCollarParameterSuffix());
                    return null;
                }
            }

            if (mepElements.Count == 0) mepElements = DocumentHelpers.CollectInstances(document, null, true, true, false);
            boundingBoxCache.Clear();
            placementResults = new List<FamilyReference>();
            using (TransactionGroup transactionGroup = new TransactionGroup(document, StringTable.FireCollarGroupName()))
            {
                transactionGroup.Start();
                foreach (var item in setting.PrimaryItems.OfType<SourceFilterPair>())
                {
                    var familySymbol = FindFamilySymbolByName(item.Caption, document, Priority.Critical);
                    var filteredElements1 = CollectFilteredElements(mepElements, item.PrimaryFilter);
                    var filteredElements2 = RevitDocumentExtensions.GetElementsByScope(document, item.SecondaryFilter, true, true, false);
                    var tMaximumRemainingTimeProgressBar = RevitApplication.Current.TransactionGuard;
                    tMaximumRemainingTimeProgressBar.Start(StringTable.FireCollarProgressPrefix() + item.Title + StringTable.GetCachedText545(), filteredElements1.Count(), StringTable.ProgressDetailText());
                    foreach (var pipe in filteredElements1)
                    {
                        if (tMaximumRemainingTimeProgressBar.Update(null) == NameKind.Kind4)
                        {
                            tMaximumRemainingTimeProgressBar.Reset();
                            transactionGroup.RollBack();
                            return null;
                        }
                        // Collar placement passes no damper symbols, only the collar symbol and
                        // the parameter name.
                        PlaceFittingsOnElement(pipe, filteredElements2, Priority.Critical, null, null, familySymbol, item.Notes);
                    }
                    tMaximumRemainingTimeProgressBar.Reset();
                }
                transactionGroup.Assimilate();
            }
            return new EntryGroup<FamilyReference>() { Prefix = StringTable.FireCollarResultPrefix(), Entries = placementResults };
        }

        /// <summary>
        /// Limits the filter to the listed elements by adding an id rule to a deep clone, so the
        /// stored setting filter is not changed. The query runs in the document of the first
        /// element; an empty list returns an empty result without querying.
        /// </summary>
        private static List<Element> CollectFilteredElements(this List<Element> list, IElementFilter filter)
        {
            if (list.Count == 0) return new List<Element>();
            HashSet<long> uniqueId = list.Select(x => ElementExtensions.GetIntegerId(x.Id)).ToHashSet();
            ElementSelection2 clone = Cloner.DeepClone(filter) as ElementSelection2;
            clone.Rules.Add(new ElementIdCollection() { ElementIds = uniqueId });
            var document = list[0].Document;
            return RevitDocumentExtensions.GetElementsByScope(document, clone, true, true, false);
        }

        /// <summary>
        /// Decides whether a host curve gets fittings and records the outcome. Hosts whose type is
        /// already the fitting type are skipped silently. Candidates are screened by bounding box
        /// before the more costly solid intersection. When no candidate intersects, nothing is
        /// recorded.
        /// </summary>
        private static void PlaceFittingsOnElement(this Element element, List<Element> list, Priority mepElementType, FamilySymbol type1 = null, FamilySymbol type2 = null, FamilySymbol fireCollarType = null, string currentFireCollarParameterName = null)
        {
            if (element == null || !element.IsValidObject) return;
            if (mepElementType == Priority.Critical && element.GetTypeId().Equals(fireCollarType.Id)) return;
            if (mepElementType == Priority.Urgent && (element.GetTypeId().Equals(type1.Id) || element.GetTypeId().Equals(type2.Id))) return;
            // The host box is used in host coordinates, while candidate boxes are moved through
            // their link transform by GetCachedBoundingBox.
            var boundingBox1 = element.get_BoundingBox(null);
            var document = element.Document;
            var intersect = new List<Element>();
            // The three returning checks below fire on the first candidate whose box overlaps, so
            // a pipe with a fitting rule or an element owned by another user is reported once and
            // then skipped.
            foreach (var cc in list)
            {
                var boundingBox2 = cc.GetCachedBoundingBox();
                if (!ElementExtensions.BoxesOverlap(boundingBox1, boundingBox2, 1e-06)) continue;
                // A non-curve host, such as a fitting or accessory, that intersects a candidate
                // gets a remark and no fitting.
                if (!(element is MEPCurve) && ElementExtensions.IntersectsElement(element, cc))
                {
                    AddResult(element, cc, null, StringTable.IntersectsHostRemark());
                    return;
                }
                if (element is Pipe && HasFittingRule(element as Pipe))
                {
                    AddResult(element, cc, null, StringTable.PipeHasFittingRuleRemark());
                    return;
                }
                if (ElementExtensions.GetCheckoutStatusWithOwner(element, out var remark) == CheckoutStatus.OwnedByOtherUser)
                {
                    AddResult(element, null, null, $"{StringTable.OwnershipRemarkPrefix()}{remark}{StringTable.OwnershipRemarkSuffix()}");
                    return;
                }
                if (ElementExtensions.IntersectsElement(element, cc)) intersect.Add(cc);
            }
            if (intersect.Count == 0) return;
            var familyInstances = new List<FamilyInstance>();
            var cachedTreeSaver1Element = new List<Element>();
            var currentRemarks = new List<string>();
            // For dampers, rectangular profiles take type1 and round profiles take type2; any
            // other profile is reported and skipped.
            if (mepElementType == Priority.Urgent)
            {
                if (ElementExtensions.GetConnectorProfileType(element as MEPCurve, null) == ConnectorProfileType.Rectangular)
                    familyInstances = document.PlaceFittingsAlongCurve(element as MEPCurve, intersect, type1, out cachedTreeSaver1Element, out currentRemarks, mepElementType, null);
                else if (ElementExtensions.GetConnectorProfileType(element as MEPCurve, null) == ConnectorProfileType.Round)
                    familyInstances = document.PlaceFittingsAlongCurve(element as MEPCurve, intersect, type2, out cachedTreeSaver1Element, out currentRemarks, mepElementType, null);
                else
                {
                    AddResult(element, null, null, StringTable.UnsupportedProfileRemark());
                    return;
                }
            }
            else if (mepElementType == Priority.Critical)
            {
                familyInstances = document.PlaceFittingsAlongCurve(element as MEPCurve, intersect, fireCollarType, out cachedTreeSaver1Element, out currentRemarks, mepElementType, currentFireCollarParameterName);
            }
            // The three lists are parallel by index. Failed placements have a null instance and
            // are still recorded with the penetrated element and the failure remark.
            for (int i = 0; i < familyInstances.Count; i++)
            {
                if (familyInstances[i] == null) AddResult(element, cachedTreeSaver1Element[i], null, currentRemarks[i]);
                else AddResult(element, cachedTreeSaver1Element[i], familyInstances[i], currentRemarks[i]);
            }
        }

        /// <summary>
        /// True when any MechanicalJoints routing rule of the pipe type names a part whose id is
        /// not -1, the integer value of an invalid element id. A type with zero such rules returns
        /// false.
        /// </summary>
        private static bool HasFittingRule(this Pipe pipe)
        {
            var routingPreferenceManager = (pipe.PipeType as MEPCurveType).RoutingPreferenceManager;
            int ruleNumber = routingPreferenceManager.GetNumberOfRules(RoutingPreferenceRuleGroupType.MechanicalJoints);
            if (ruleNumber != 0)
            {
                for (int index = 0; index < ruleNumber; index++)
                {
                    ElementId eleId = routingPreferenceManager.GetRule(RoutingPreferenceRuleGroupType.MechanicalJoints, index)?.MEPPartId;
                    if (!(ElementExtensions.GetIntegerId(eleId) == -1))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        private static FamilySymbol FindFamilySymbolByName(this string familyName, Document document, Priority mepElementType)
        {
            var collector = new FilteredElementCollector(document).WhereElementIsElementType();
            // OfCategory narrows the collector in place, so its return value can be ignored.
            // Dampers search duct accessory types and collars search pipe accessory types.
            if (mepElementType == Priority.Urgent) collector.OfCategory(BuiltInCategory.OST_DuctAccessory).WhereElementIsElementType();
            else if (mepElementType == Priority.Critical) collector.OfCategory(BuiltInCategory.OST_PipeAccessory).WhereElementIsElementType();
            var types = collector.ToList();
            FamilySymbol type1 = null;
            foreach (ElementType type in types)
            {
                var tempFamilyName = ElementExtensions.GetFamilyAndTypeName(type);
                // Uses an exact string comparison and keeps the first match. The result is null
                // when nothing matches or the match is not a FamilySymbol.
                if (tempFamilyName == familyName)
                {
                    type1 = type as FamilySymbol;
                    break;
                }
            }
            return type1;
        }

        /// <summary>
        /// Maps the host to FamilyId/FamilyName, the penetrated element to TypeId/TypeName and the
        /// placed instance to OwnerId/OwnerName. OwnerName is the family-and-type name of the
        /// instance's type. Missing parts leave their fields unset.
        /// </summary>
        private static void AddResult(this Element element1, Element element2 = null, FamilyInstance element3 = null, string remark = null)
        {
            var data1 = new FamilyReference();
            if (element1 != null)
            {
                data1.FamilyId = element1.Id;
                data1.FamilyName = element1.Name;
            }
            if (element2 != null)
            {
                data1.TypeId = element2.Id;
                data1.TypeName = element2.Name;
            }
            if (element3 != null)
            {
                var document = element1.Document;
                data1.OwnerId = element3.Id;
                data1.OwnerName = ElementExtensions.GetFamilyAndTypeName(document.GetElement(element3.GetTypeId()) as ElementType);
            }
            if (remark != null) data1.Notes = remark;
            placementResults.Add(data1);
        }

        /// <summary>
        /// Computes each element's box once per run, moved through the link transform of its
        /// document. The cache is keyed by element id alone.
        /// </summary>
        private static BoundingBoxXYZ GetCachedBoundingBox(this Element element)
        {
            boundingBoxCache.TryGetValue(element.Id, out var bb);
            if (bb == null)
            {
                bb = element.get_BoundingBox(null);
                Transform rt = ElementExtensions.GetLinkTransform(element.Document);
                bb = ElementExtensions.TransformBoundingBox(bb, rt);
                boundingBoxCache.Add(element.Id, bb);
            }
            return bb;
        }

        /// <summary>
        /// Opens the settings plugin with the same settings group that PlaceFireDampers reads.
        /// </summary>
        [MarkerAttribute]
        [DisciplineAttribute(new Layer[] { Layer.FloorPlan })]
        [LabelAttribute("Fire Damper", "")]
        [LabelAttribute2("FireDamperSettings.png")]
        [GroupAttribute("https://docs.example/SitePages/MEP-Tools.aspx#fire-damper-placement")]
        [NameAttribute("Fire Damper")]
        public static void OpenDamperSettings(Document document)
        {
            var setting = DocumentHelpers.ResolveSecondaryGroup();
            LaunchPlugin(StringTable.DamperSettingsName(), setting);
        }

        /// <summary>
        /// Opens the settings plugin with the same settings group that PlaceFireCollars reads.
        /// </summary>
        [GroupAttribute("https://docs.example/SitePages/MEP-Tools.aspx#fire-collar-placement")]
        [LabelAttribute("Fire Collar", "")]
        [MarkerAttribute]
        [NameAttribute("Fire Collar")]
        [DisciplineAttribute(new Layer[] { Layer.ThreeD })]
        [LabelAttribute2("FireCollarSettings.png")]
        public static void OpenCollarSettings(Document document)
        {
            var setting = DocumentHelpers.ResolvePrimaryGroup();
            LaunchPlugin(StringTable.CollarSettingsName(), setting);
        }

        /// <summary>
        /// Places one fitting per crossing point. Placing a fitting splits the curve, so a later
        /// point may no longer lie on the original curve. Example: with crossings A, B and C, A is
        /// placed on the duct and its split-off segment S1 goes into createdCurves. If B now lies
        /// on S1, B is placed on S1. The outputs are parallel lists, one entry per attempted point.
        /// </summary>
        public static List<FamilyInstance> PlaceFittingsAlongCurve(this Document document, MEPCurve mEPCurve, List<Element> treeSaver1Elements, FamilySymbol familyType, out List<Element> cachedTreeSaver1Element, out List<string> remarks, Priority mepElementType, string currentFireCollarParameterName = null)
        {
            List<Curve> allIntersectCurve;
            List<Element> allNonNullIntersectElement;
            List<XYZ> cachedTreeSaver1 = mEPCurve.CollectJoinPointsForElements(treeSaver1Elements, out allIntersectCurve, out allNonNullIntersectElement);
            // These lists are static and shared with RecordFitting. Fresh lists are assigned here,
            // so lists returned by an earlier call are not changed.
            createdInstances = new List<FamilyInstance>();
            elements = new List<Element>();
            createdCurves = new List<MEPCurve>();
            messages = new List<string>();
            for (int i = 0; i < cachedTreeSaver1.Count; i++)
            {
                var mepLocationCurve = (mEPCurve.Location as LocationCurve).Curve;
                // The tolerance 1e-06 matches the bounding-box check. Points from the buffered
                // extension beyond the curve ends match neither the curve nor any new segment, so
                // they are dropped without a record.
                if (mepLocationCurve.Distance(cachedTreeSaver1[i]) < 1e-06)
                {
                    if (mepElementType == Priority.Urgent) RecordFitting(document, mEPCurve, cachedTreeSaver1[i], familyType, allNonNullIntersectElement[i]);
                    else if (mepElementType == Priority.Critical) RecordFitting(document, mEPCurve, cachedTreeSaver1[i], familyType, allNonNullIntersectElement[i], allIntersectCurve[i], currentFireCollarParameterName);
                }
                else
                {
                    // Only segments created earlier in this call are searched, and the first
                    // segment that contains the point takes the fitting.
                    foreach (var item in createdCurves)
                    {
                        if (item == null) continue;
                        var itemLocationCurve = (item.Location as LocationCurve).Curve;
                        if (itemLocationCurve.Distance(cachedTreeSaver1[i]) < 1e-06)
                        {
                            if (mepElementType == Priority.Urgent)
                            {
                                RecordFitting(document, item, cachedTreeSaver1[i], familyType, allNonNullIntersectElement[i]);
                                break;
                            }
                            else if (mepElementType == Priority.Critical)
                            {
                                RecordFitting(document, item, cachedTreeSaver1[i], familyType, allNonNullIntersectElement[i], allIntersectCurve[i], currentFireCollarParameterName);
                                break;
                            }
                        }
                    }
                }
            }
            cachedTreeSaver1Element = elements;
            remarks = messages;
            return createdInstances;
        }

        /// <summary>
        /// Appends one entry to each of the four shared lists on every attempt, including failures,
        /// where the instance and new segment are null. This keeps index i aligned across them.
        /// </summary>
        private static void RecordFitting(Document document, MEPCurve mEPCurve, XYZ cachedTreeSaver1, FamilySymbol type, Element element, Curve currentIntersectCurve = null, string currentFireCollarParameterName = null)
        {
            document.PlaceSingleFitting(mEPCurve, cachedTreeSaver1, type, out var familyInstance, out var cachedTreeSaver2Element1, out var remark, currentIntersectCurve, currentFireCollarParameterName);
            createdInstances.Add(familyInstance);
            createdCurves.Add(cachedTreeSaver2Element1);
            elements.Add(element);
            messages.Add(remark);
        }

        /// <summary>
        /// Places a single fitting in its own transaction. The fitting is kept only if it splits
        /// the host into at least two pipe or duct pieces and no piece is shorter than the minimum
        /// length. On success, the new segment is returned for use with later points; every failure
        /// path rolls back and returns a null instance with a remark.
        /// </summary>
        private static void PlaceSingleFitting(this Document document, MEPCurve mEPCurve, XYZ cachedTreeSaver1, FamilySymbol type, out FamilyInstance familyInstance, out MEPCurve cachedTreeSaver2Element, out string remark, Curve currentIntersectCurve = null, string currentFireCollarParameterName = null)
        {
            cachedTreeSaver2Element = null;
            familyInstance = null;
            remark = null;
            List<Element> newElements = new List<Element>();
            using (Transaction transaction = new Transaction(document, StringTable.PlaceFittingTransactionName()))
            {
                transaction.Start();
                try
                {
                    // Any exception from placement becomes the failure remark instead of ending
                    // the run.
                    familyInstance = RevitHelpers2.PlaceFamilyInstance(document, type, cachedTreeSaver1, null, mEPCurve, null);
                }
                catch
                {
                    remark = StringTable.PlacementFailedRemark();
                    transaction.RollBack();
                    return;
                }
                if (familyInstance == null)
                {
                    remark = StringTable.PlacementFailedRemark();
                    transaction.RollBack();
                    return;
                }
                // Regeneration makes the insulation or lining and the split pieces exist before
                // they are queried.
                document.Regenerate();
                var mepNewElement = ElementExtensions.GetInsulationLining(familyInstance);
                if (mepNewElement != null) document.Delete(mepNewElement.Id);
                // In a workshared model the fitting is moved to the host's workset when the two
                // differ.
                if (document.IsWorkshared)
                {
                    int mEPCurveId = mEPCurve.WorksetId.IntegerValue;
                    if (mEPCurveId != familyInstance.WorksetId.IntegerValue)
                        familyInstance.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM).Set(mEPCurveId);
                }
                // Only collar placement passes both values. The parameter gets the length of the
                // curve segment inside the penetrated solid, and the model is regenerated only
                // when SetValue reports success.
                if (currentIntersectCurve != null && currentFireCollarParameterName != null)
                {
                    if (PointTransforms.SetValue(familyInstance.LookupParameter(currentFireCollarParameterName), ElementConverters.ConvertToInternal(currentIntersectCurve.Length, SpecTypeId.Length), null)) document.Regenerate();
                }
                newElements = ElementExtensions.CollectNewlyAddedElements(familyInstance).Where(x => x is Pipe || x is Duct).ToList();
                // The minimum piece length, in the internal length units that Curve.Length
                // returns.
                double maxLength = 0.016404199475065617;
                if (newElements.Count < 2 || newElements.Any(x => (x.Location as LocationCurve).Curve.Length < maxLength))
                {
                    // SetClearAfterRollback discards failure messages posted during this
                    // transaction when it is rolled back.
                    var pCommitStatus = transaction.GetFailureHandlingOptions();
                    pCommitStatus.SetClearAfterRollback(true);
                    transaction.SetFailureHandlingOptions(pCommitStatus);
                    transaction.RollBack();
                    familyInstance = null;
                    remark = StringTable.FittingTooSmallRemark();
                    return;
                }
                else
                {
                    remark = StringTable.PlacementSucceededRemark();
                    transaction.Commit();
                }
            }
            // Runs only after a commit. When more than one new curve differs from the host, the
            // last one in the list is kept.
            foreach (var item in newElements)
            {
                if (item is MEPCurve && item.Id != mEPCurve.Id) cachedTreeSaver2Element = item as MEPCurve;
            }
        }

        /// <summary>
        /// Collects the results for all penetrated elements into flat lists. Each element is added
        /// once per point it produced, and each intersect curve gives exactly one point, so points,
        /// curves and elements share indexes.
        /// </summary>
        private static List<XYZ> CollectJoinPointsForElements(this MEPCurve mEPCurve, List<Element> treeSaver1Elements, out List<Curve> allIntersectCurve, out List<Element> allNonNullIntersectElement)
        {
            List<XYZ> allPoint = new List<XYZ>();
            allIntersectCurve = new List<Curve>();
            allNonNullIntersectElement = new List<Element>();
            foreach (var item in treeSaver1Elements)
            {
                List<Curve> intersectCurves;
                List<XYZ> analyzingMep = mEPCurve.CollectJoinPointsForElement(item, out intersectCurves);
                for (int i = 0; i < analyzingMep.Count; i++) allNonNullIntersectElement.Add(item);
                allPoint.AddRange(analyzingMep);
                allIntersectCurve.AddRange(intersectCurves);
            }
            return allPoint;
        }

        /// <summary>
        /// Intersects the host curve, extended at both ends, with each solid of the element. It
        /// returns the midpoint of every piece of curve inside a solid, together with those pieces.
        /// </summary>
        private static List<XYZ> CollectJoinPointsForElement(this MEPCurve mEPCurve, Element treeSaver1Element, out List<Curve> intersectCurves)
        {
            // Solids of an element from a linked document are moved into host coordinates; host
            // elements get the identity transform and are used as-is.
            var trans = ElementExtensions.GetLinkTransform(treeSaver1Element.Document) ?? Transform.Identity;
            var mepCurveWithBuffer = (mEPCurve.Location as LocationCurve).Curve;
            var startParameter = mepCurveWithBuffer.GetEndParameter(0);
            var endParameter = mepCurveWithBuffer.GetEndParameter(1);
            // The curve is cloned so the host's location curve is not changed. Bounds of 0..10,
            // for example, become -3..13, so solids lying just past the ends are still hit.
            mepCurveWithBuffer = mepCurveWithBuffer.Clone();
            mepCurveWithBuffer.MakeBound(startParameter - 3.0, endParameter + 3.0);
            List<Solid> solids = ElementExtensions.GetSolids(treeSaver1Element, new Autodesk.Revit.DB.Options(), null);
            var intersectPoints = new List<XYZ>();
            intersectCurves = new List<Curve>();
            foreach (var item in solids)
            {
                // Solids without faces are skipped before the intersection.
                if (item.Faces.Size == 0) continue;
                Solid tempSolid;
                if (trans.IsIdentity) tempSolid = item;
                else tempSolid = SolidUtils.CreateTransformed(item, trans);
                var curves = ElementExtensions.IntersectCurveWithSolid(mepCurveWithBuffer, tempSolid);
                intersectCurves.AddRange(curves);
                foreach (var curve in curves)
                {
                    // Normalized parameter 0.5 is the middle of the piece of curve inside the
                    // solid, where the fitting is centred.
                    var intersectPoint = curve.Evaluate(0.5, true);
                    intersectPoints.Add(intersectPoint);
                }
            }
            return intersectPoints;
        }

        /// <summary>
        /// Collects instances for the given selection, passing null instead of an empty id list.
        /// Critical uses CollectInstances and Urgent uses CollectInstancesFiltered, the same
        /// pairing as the collar and damper commands. Other priorities keep the source list, which
        /// then goes to CollectInsulationIssues.
        /// </summary>
        private static EntryGroup<TypeReference> PlaceFittingsWithResults(Document document, Priority mepElementType, List<Element> source)
        {
            List<ElementId> ids = source.Select(x => x.Id).ToList();
            if (ids.Count == 0) ids = null;
            if (mepElementType == Priority.Critical)
            {
                source = DocumentHelpers.CollectInstances(document, ids, true, true, true);
            }
            else if (mepElementType == Priority.Urgent)
            {
                source = DocumentHelpers.CollectInstancesFiltered(document, ids, true, true, true);
            }
            List<TypeReference> result = CollectInsulationIssues(document, mepElementType, source);
            return new EntryGroup<TypeReference>() { Prefix = StringTable.InsulationResultPrefix(), Entries = result };
        }
    }
}
