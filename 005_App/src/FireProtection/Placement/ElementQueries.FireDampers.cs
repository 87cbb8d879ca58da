/*
 * Places fire dampers on ducts and fire collars on pipes where they cross host elements picked by
 * configured rules, and records one result per attempt in the shared Results list. Each public
 * command first checks every rule and resolves its accessory types. If any rule fails, it stops
 * with a message before changing the model; otherwise it walks each rule inside a single
 * transaction group. For each candidate element, PlaceDamperOnElement finds crossing hosts by
 * bounding-box overlap and an intersection test, picks a type, and hands off to
 * PlaceFamilyInstances. Damper sizes come from ConnectorSizes, which LoadFamilySizes fills by
 * opening each family, so it must run before size matching.
 */
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using Autodesk.Revit.UI.Selection;
using System;
using System.Collections.Generic;
using System.Linq;
using App.Lookups;
using CriteriaFilters;
using App.Options;
using App.Queries;
using App.Scheduling;
using App.Strings;
using AssemblyHooks;
using CollectionModels;
using ElementFiltering;
using Families;
using FilterRules;
using Modes;
using Options;
using RevitExtensions;
using RevitToolsCore;
using RuleSets;
using ScheduleModels;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        /// <summary>
        /// Places fire dampers on ducts where they cross the host elements selected by each rule.
        /// </summary>
        /// <fullName>Fire Damper</fullName>
        /// <image source = "PlaceFireDamper.png"></image >
        [Category("mepElements", new[] { BuiltInCategory.OST_DuctCurves, BuiltInCategory.OST_DuctFitting, BuiltInCategory.OST_DuctAccessory })]
        [Pair("Fire Damper", "")]
        [CommandName("Fire Damper")]
        [DisciplineList(new[] { ScheduleSort.Value4 })]
        [Marker()]
        [Tag("https://intranet.example/mep-tools#fire-damper-placement")]
        [DescriptionAttribute2("PlaceFireDamper.png")]
        public static ItemGroup<ElementRecord> PlaceFireDampers(Document doc, List<Element> mepElements)
        {
            // Only the ViewRule entries of the branch list are damper rules; an empty set ends the
            // command with a message and a null result.
            List<ViewRule> fireRatings = ElementExtensions.GetBranchList().Branches.OfType<ViewRule>().ToList();
            if (fireRatings.Count == 0)
            {
                Logger.ShowMessage(StringTable.Mcp_FireRatingRulesNotFound());
                return null;
            }

            // Maps each rule to its resolved rectangular and round damper types. The map is built
            // in full before any placement, so a bad rule aborts without touching the model.
            Dictionary<ViewRule, (List<FamilySymbol> Rect, List<FamilySymbol> Round)> dampers =
                new Dictionary<ViewRule, (List<FamilySymbol>, List<FamilySymbol>)>();

            foreach (ViewRule spec in fireRatings)
            {
                List<FamilySymbol> rect = new List<FamilySymbol>();
                List<FamilySymbol> round = new List<FamilySymbol>();
                // Rules of kind ThemeMode.Value0 name at most one rectangular type in Category and
                // one round type in Label. Other kinds list several candidates in Tags and
                // Aliases. Names that match no duct accessory type are dropped.
                if (spec.Kind == ThemeMode.Value0)
                {
                    if (!string.IsNullOrEmpty(spec.Category))
                    {
                        FamilySymbol rs = FindFamilySymbol(spec.Category, doc, ExportFormat.Duct2);
                        if (rs != null) rect.Add(rs);
                    }
                    if (!string.IsNullOrEmpty(spec.Label))
                    {
                        FamilySymbol rs = FindFamilySymbol(spec.Label, doc, ExportFormat.Duct2);
                        if (rs != null) round.Add(rs);
                    }
                }
                else
                {
                    // A null Tags or Aliases list yields an empty list rather than null, so the
                    // count check below still works.
                    rect = spec.Tags?.Select(n => FindFamilySymbol(n, doc, ExportFormat.Duct2))
                        .Where(n => n != null).ToList() ?? new List<FamilySymbol>();
                    round = spec.Aliases?.Select(n => FindFamilySymbol(n, doc, ExportFormat.Duct2))
                        .Where(n => n != null).ToList() ?? new List<FamilySymbol>();
                }

                // A rule needs at least one type of either profile; a missing profile is allowed
                // here and shows up later as a per-duct result.
                if (rect.Count == 0 && round.Count == 0)
                {
                    Logger.ShowMessage(string.Concat(StringTable.Mcp_RulePrefix(), spec.Caption, StringTable.Mcp_FireDamperNotFoundSuffix()));
                    return null;
                }

                // Caches connector sizes for every chosen type now, because size matching in
                // PlaceDamperOnElement reads only the cache.
                LoadFamilySizes(rect.ToList());
                LoadFamilySizes(round.ToList());

                dampers[spec] = (rect, round);
            }

            // With no preselected elements, every secondary element of the document is checked.
            if (mepElements.Count == 0) mepElements = ElementExtensions.CollectSecondaryElements(doc, null, true, true, false);

            // Per-run state is reset here; AddPlacementResult appends to Results throughout the
            // run, and the returned group exposes that same list.
            PlacedIds.Clear();
            Results = new List<ElementRecord>();

            // All rules run in one transaction group, so Assimilate merges the whole command into
            // one undo step, or a cancel discards it all at once.
            using (TransactionGroup trGroup = new TransactionGroup(doc, StringTable.Mcp_PlaceFireDampers()))
            {
                trGroup.Start();

                foreach (ViewRule spec in fireRatings)
                {
                    if (!dampers.TryGetValue(spec, out var sels))
                    {
                        Logger.ShowMessage(string.Concat(StringTable.Mcp_RulePrefix(), spec.Caption, StringTable.Mcp_FireDamperTypeNotFoundSuffix()));
                        continue;
                    }

                    var (rect, round) = sels;
                    // The rule's primary filter narrows the candidates, while its secondary filter
                    // selects hosts from the whole document.
                    List<Element> objsToCheck = mepElements.FilterElementsByIds(spec.PrimaryFilter);
                    List<Element> walls = ElementFilters.GetElements(doc, spec.SecondaryFilter, true, true, false);

                    ProgressReporter pB = KnownValues.ConstantGroup.Progress;
                    pB.Start(string.Concat(StringTable.Mcp_PlaceFireDamperProgressCaption(), spec.Caption, StringTable.CachedString559()), objsToCheck.Count(), StringTable.Mcp_ProgressTitle());

                    foreach (Element el in objsToCheck)
                    {
                        // Cancelling from the progress dialog rolls back the placements of every
                        // rule already processed, not just the current one, and returns null.
                        if (pB.Step(null) == ButtonResult.ReportOutcome)
                        {
                            pB.Close();
                            trGroup.RollBack();
                            return null;
                        }

                        // Duct rules pass both type lists and the rule kind, which decides between
                        // first-type and size-matched selection.
                        PlaceDamperOnElement(el, walls, ExportFormat.Duct2, rect, round, specBV: spec.Kind);
                    }

                    pB.Close();
                }

                trGroup.Assimilate();
            }

            return new ItemGroup<ElementRecord>() { GroupName = StringTable.Mcp_PlaceFireDamperFinalMessage(), Entries = Results };
        }

        /// <summary>
        /// Places fire collars on pipes where they cross the host elements selected by each rule and returns the placement results.
        /// </summary>
        /// <fullName>Fire Collar</fullName>
        /// <image source = "PlaceFireCollar.png"></image >
        [Tag("https://intranet.example/mep-tools#fire-collar-placement")]
        [Category("mepElements", new[]  { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory })]
        [Pair("Fire Collar", "")]
        [CommandName("Fire Collar")]
        [DisciplineList(new[] { ScheduleSort.Value6 })]
        [Marker()]
        [DescriptionAttribute2("PlaceFireCollar.png")]
        public static ItemGroup<ElementRecord> PlaceFireCollars(Document doc, List<Element> mepElements)
        {
            // Collar rules are the LabelRule entries of the route list.
            List<LabelRule> fireRatings = ElementExtensions.GetRouteList().Routes.OfType<LabelRule>().ToList();
            if (fireRatings.Count == 0)
            {
                Logger.ShowMessage(StringTable.Mcp_FireRatingRulesNotFound());
                return null;
            }

            // Each rule needs a pipe accessory type resolvable from Prefix and a non-null Suffix,
            // which is passed on as the fire-shaft value. The first failure aborts with a message
            // before any change.
            foreach (LabelRule fireRating in fireRatings)
            {
                FamilySymbol fireFamilySymbol = FindFamilySymbol(fireRating.Prefix, doc, ExportFormat.Pipe2);
                if (fireFamilySymbol is null)
                {
                    Logger.ShowMessage(string.Concat(StringTable.Mcp_RulePrefix(), fireRating.Title, StringTable.Mcp_FireCollarNotFoundSuffix()));
                    return null;
                }

                if (fireRating.Suffix is null)
                {
                    Logger.ShowMessage(string.Concat(StringTable.Mcp_RulePrefix(), fireRating.Title, StringTable.Mcp_FireShaftNotSetSuffix()));
                    return null;
                }
            }

            // With no preselected elements, every primary element of the document is checked.
            if (mepElements.Count == 0) mepElements = ElementExtensions.CollectPrimaryElements(doc, null, true, true, false);

            PlacedIds.Clear();
            Results = new List<ElementRecord>();

            using (TransactionGroup trGroup = new TransactionGroup(doc, StringTable.Mcp_PlaceFireCollars()))
            {
                trGroup.Start();

                foreach (LabelRule fireRating in fireRatings)
                {
                    // Resolved again by the same lookup that succeeded in the check pass above.
                    FamilySymbol fireFamilySymbol = FindFamilySymbol(fireRating.Prefix, doc, ExportFormat.Pipe2);
                    List<Element> objsToCheck = mepElements.FilterElementsByIds(fireRating.IncludeFilter);
                    // IncludeFilter narrows the pipes, while ExcludeFilter selects hosts from the
                    // whole document.
                    List<Element> floors = ElementFilters.GetElements(doc, fireRating.ExcludeFilter, true, true, false);

                    ProgressReporter pB = KnownValues.ConstantGroup.Progress;
                    pB.Start(string.Concat(StringTable.Mcp_PlaceFireCollarProgressCaption(), fireRating.Title, StringTable.CachedString559()), objsToCheck.Count(), StringTable.Mcp_ProgressTitle());

                    foreach (Element el in objsToCheck)
                    {
                        if (pB.Step(null) == ButtonResult.ReportOutcome)
                        {
                            pB.Close();
                            trGroup.RollBack();
                            return null;
                        }

                        // Collars use one fixed type per rule, so the duct type lists stay null
                        // and no size matching happens.
                        PlaceDamperOnElement(el, floors, ExportFormat.Pipe2, null, null, fireFamilySymbol, fireRating.Suffix);
                    }

                    pB.Close();
                }

                trGroup.Assimilate();
            }

            return new ItemGroup<ElementRecord>() { GroupName = StringTable.Mcp_PlaceFireCollarFinalMessage(), Entries = Results };
        }

        /// <summary>
        /// Returns the document's elements that pass a clone of the given criteria, with an added
        /// IdSetExclusion rule holding the candidates' ids.
        /// </summary>
        private static List<Element> FilterElementsByIds(this List<Element> elements,
            FilterCriteria bSC)
        {
            // Empty input returns at once; the code below needs elements[0] to reach the document.
            if (elements.Count == 0) return new List<Element>();
            HashSet<long> elIds = elements.Select(n => n.Id.Value).ToHashSet();
            // Deep-cloning keeps the added id rule out of the criteria object stored on the rule,
            // so repeated runs do not pile up id rules.
            ModelOptions meSC = Cloner.DeepClone<FilterCriteria>(bSC) as ModelOptions;
            meSC.Rules.Add(new IdSetExclusion() { Ids = elIds });
            Document doc = elements[0].Document;

            return ElementFilters.GetElements(doc, meSC, true, true, false);
        }

        /// <summary>
        /// Tests one MEP element against the hosts, places accessories where it crosses them and
        /// records each outcome through AddPlacementResult. The format picks the duct path, with
        /// two type lists, or the pipe path, with one type.
        /// </summary>
        private static void PlaceDamperOnElement(this Element elementToCheck, List<Element> objsToCheck, ExportFormat format,
            List<FamilySymbol> dampersSymbols = null, List<FamilySymbol> dampersRoundSymbols = null, FamilySymbol damperFamilySymbol = null, string fireshaft = null,
            ThemeMode? specBV = default)
        {
            // Tolerance for the bounding-box overlap test.
            const double accMm = 0.000001;

            if (elementToCheck is null || !elementToCheck.IsValidObject) return;

            // Elements whose type is one of the accessory types being placed are skipped, so
            // existing dampers or collars are not handled as ducts or pipes.
            if (format == ExportFormat.Pipe2 && elementToCheck.GetTypeId().Equals(damperFamilySymbol.Id)) return;
            if (format == ExportFormat.Duct2 && (dampersSymbols.Any(n => n.Id.Equals(elementToCheck.GetTypeId()))
                || dampersRoundSymbols.Any(n => n.Id.Equals(elementToCheck.GetTypeId())))) return;

            BoundingBoxXYZ elbb = elementToCheck.get_BoundingBox(null);
            Document doc2 = elementToCheck.Document;

            List<Element> crossingElements = new List<Element>();

            // Hosts are screened by cached bounding boxes first, and only overlapping ones reach
            // the checks below. An element that overlaps nothing, or crosses nothing, gets no
            // result entry.
            foreach (Element el in objsToCheck)
            {
                BoundingBoxXYZ el2bb = GetCachedBoundingBox(el);
                if (!RevitExtensions.ElementExtensions.BoxesOverlap(elbb, el2bb, accMm)) continue;
                // A fitting or accessory (anything not an MEPCurve) that truly intersects a host
                // is reported as an incorrect crossing, and the element is abandoned.
                if (!(elementToCheck is MEPCurve) && RevitExtensions.ElementExtensions.IntersectsElement(elementToCheck, el))
                {
                    AddPlacementResult(elementToCheck, el, null, StringTable.Mcp_IncorrectCrossing());
                    return;
                }
                // A pipe whose type has a segment routing rule with a set part id is reported and
                // abandoned as soon as any host box overlaps it.
                if (elementToCheck is Pipe pp && pp.PipeHasRoutingRule())
                {
                    AddPlacementResult(elementToCheck, el, null, StringTable.Mcp_IncorrectCenterLines());
                    return;
                }
                // An element another user holds is reported once, with no host and that user's
                // name, and processing stops.
                if (RevitExtensions.ElementExtensions.GetCheckoutStatusWithOwner(elementToCheck, out string cat) == CheckoutStatus.OwnedByOtherUser)
                {
                    AddPlacementResult(elementToCheck, null, null, string.Concat(StringTable.Mcp_DoesNotPossessConnectors(), cat, StringTable.Mcp_DoesNotPossessConnectorsSuffix()));
                    return;
                }

                // Only hosts that truly intersect, not just overlap by box, are collected.
                if (RevitExtensions.ElementExtensions.IntersectsElement(elementToCheck, el)) crossingElements.Add(el);
            }

            if (crossingElements.Count == 0) return;

            List<FamilyInstance> fittings = new List<FamilyInstance>();
            List<Element> checkedElements = new List<Element>();
            List<string> checkedInfos = new List<string>();

            if (format == ExportFormat.Duct2)
            {
                MEPCurve mepCurve = elementToCheck as MEPCurve;
                if (mepCurve == null)
                {
                    AddPlacementResult(elementToCheck, null, null, StringTable.Mcp_MEPCurveIsNotValid());
                    return;
                }

                // The duct profile picks the type list: rectangular uses the Category or Tags
                // types, and round uses the Label or Aliases types. Other profiles are reported
                // and skipped.
                ConnectorProfileType ductType = ElementExtensions2.GetProfileType(mepCurve, null);
                List<FamilySymbol> dampersSelectedSymbols = null;
                string profName = StringTable.GetEmptyText();
                if (ductType == ConnectorProfileType.Rectangular)
                {
                    dampersSelectedSymbols = dampersSymbols;
                    profName = StringTable.Mcp_rectangular();
                }
                else if (ductType == ConnectorProfileType.Round)
                {
                    dampersSelectedSymbols = dampersRoundSymbols;
                    profName = StringTable.Mcp_round();
                }
                else
                {
                    AddPlacementResult(elementToCheck, null, null, StringTable.Mcp_ConnectorsNeitherRoundNorRectangular());
                    return;
                }

                // A rule may supply only one profile, so a duct of the other profile ends here
                // with a message naming that profile.
                if (dampersSelectedSymbols == null || dampersSelectedSymbols.Count == 0)
                {
                    AddPlacementResult(elementToCheck, null, null, string.Concat(
                        StringTable.Mcp_NoFireDampersOfTheTypeSpecifiedInFiredampersxlsx(),
                        profName,
                        StringTable.Mcp_InFiredampersxlsx()));
                    return;
                }

                FamilySymbol dampFamSymb;
                // Value0 rules use the single configured type whatever the size. Other rules match
                // sizes and ignore types whose sizes were never cached.
                if (specBV == ThemeMode.Value0)
                {
                    dampFamSymb = dampersSelectedSymbols.First();
                }
                else
                {
                    Dictionary<FamilySymbol, (double, double, double)> damperSizes =
                        dampersSelectedSymbols
                            .Where(n => ConnectorSizes.ContainsKey(n.Id))
                            .ToDictionary(n => n, n => ConnectorSizes[n.Id]);
                    dampFamSymb = FindClosestDamperSymbol(mepCurve, damperSizes);
                }
                // With no size match, the duct gets a result naming its profile and no damper is
                // placed.
                if (dampFamSymb == null)
                {
                    AddPlacementResult(elementToCheck, null, null, string.Concat(
                        StringTable.Mcp_NoDamperOfMatchingSize(),
                        profName,
                        StringTable.Mcp_InSelectedModel()));
                    return;
                }
                // PlaceFamilyInstances returns the placed instances, plus parallel lists giving
                // the host checked and a note for each.
                fittings = PlaceFamilyInstances(doc2, mepCurve, crossingElements, dampFamSymb,
                    out checkedElements, out checkedInfos, format, null);
            }
            else if (format == ExportFormat.Pipe2)
            {
                fittings = PlaceFamilyInstances(doc2, elementToCheck as MEPCurve,
                    crossingElements, damperFamilySymbol, out checkedElements, out checkedInfos, format, fireshaft);
            }

            // Index i of the three lists describes one host; a null fitting means nothing was
            // placed there, and the note says why.
            for (int i = 0; i < fittings.Count; i++)
            {
                if (fittings[i] == null) AddPlacementResult(elementToCheck, checkedElements[i], null, checkedInfos[i]);
                else AddPlacementResult(elementToCheck, checkedElements[i], fittings[i], checkedInfos[i]);
            }
        }

        /// <summary>
        /// Returns (width, height, -1) for rectangular curves and (-1, -1, diameter) for round
        /// ones, where -1 marks a size that does not apply. A 0.5 by 0.3 duct yields (0.5, 0.3,
        /// -1).
        /// </summary>
        private static (double, double, double) GetProfileSizes(MEPCurve mcp)
        {
            if (ElementExtensions2.GetProfileType(mcp, null) == ConnectorProfileType.Rectangular)
                return (mcp.Width, mcp.Height, -1);
            if (ElementExtensions2.GetProfileType(mcp, null) == ConnectorProfileType.Round)
                return (-1, -1, mcp.Diameter);
            // to prevent edge-cases with other connector types
            return (-1, -1, -1);
        }

        /// <summary>
        /// Returns the first damper whose cached sizes equal the duct's exactly: width and height
        /// against Item1 and Item2 for rectangular, diameter against Item3 for round. A 0.5 by 0.3
        /// duct matches an entry starting 0.5, 0.3 but not 0.5, 0.31. With no match, the default
        /// pair's null key is returned.
        /// </summary>
        private static FamilySymbol FindClosestDamperSymbol(MEPCurve mcp, Dictionary<FamilySymbol, (double, double, double)> damperSizes)
        {
            (double width, double height, double diameter) = GetProfileSizes(mcp);
            ConnectorProfileType profileType = ElementExtensions2.GetProfileType(mcp, null);
            if (profileType == ConnectorProfileType.Rectangular)
            {
                return damperSizes.FirstOrDefault(kvp => kvp.Value.Item1 == width && kvp.Value.Item2 == height).Key;
            }
            else if (profileType == ConnectorProfileType.Round)
            {
                return damperSizes.FirstOrDefault(kvp => kvp.Value.Item3 == diameter).Key;
            }

            return null;
        }

        /// <summary>
        /// Fills ConnectorSizes with the primary connector's width, height and diameter for each
        /// type not yet cached, by opening that type's family document.
        /// </summary>
        private static void LoadFamilySizes(List<FamilySymbol> fs)
        {
            foreach (FamilySymbol fss in fs)
            {
                if (ConnectorSizes.ContainsKey(fss.Id)) continue;

                Document doc = fss.Document.EditFamily(fss.Family);

                if (doc is null) continue;

                try
                {
                    FamilyManager fm = doc.FamilyManager;

                    // Setting the current type needs a transaction, which is rolled back after
                    // reading so the family stays unchanged. The finally block closes the family
                    // document without saving.
                    using (Transaction tr = new Transaction(doc, StringTable.Mcp_GetConnectorSizesInFamily()))
                    {
                        tr.Start();
                        string fssName = fss.Name;
                        // When no family type has the symbol's name, the sizes are read from
                        // whichever type is current.
                        FamilyType t = fm.Types.Cast<FamilyType>().FirstOrDefault(n => n.Name == fssName);
                        if (t is not null)
                        {
                            fm.CurrentType = t;
                        }

                        // Only the first connector flagged as primary is read; a family without
                        // one caches (0, 0, 0).
                        ConnectorElement duct = new FilteredElementCollector(doc).OfClass(typeof(ConnectorElement))
                            .Cast<ConnectorElement>().FirstOrDefault(n => n.IsPrimary);
                        double width = duct?.Width ?? 0;
                        double height = duct?.Height ?? 0;
                        // Diameter is twice the radius, so a radius of 0.25 stores 0.5.
                        double diameter = duct == null ? 0 : duct.Radius * 2;

                        var result = (width, height, diameter);
                        ConnectorSizes[fss.Id] = result;

                        tr.RollBack();
                    }
                }
                finally
                {
                    doc.Close(false);
                }
            }
        }

        /// <summary>
        /// True when any segment rule of the pipe type's routing preferences has a part id other
        /// than -1.
        /// </summary>
        private static bool PipeHasRoutingRule(this Pipe p)
        {
            RoutingPreferenceManager rpm = p.PipeType.RoutingPreferenceManager;

            int nRules = rpm.GetNumberOfRules(RoutingPreferenceRuleGroupType.Segments);
            if (nRules != 0)
            {
                for (int i = 0; i < nRules; i++)
                {
                    ElementId caId = rpm.GetRule(RoutingPreferenceRuleGroupType.Segments, i)?.MEPPartId;
                    if (ElementExtensions2.ToLongId(caId) != -1)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns the first accessory type whose display name equals one of the given names,
        /// trying the names in order.
        /// </summary>
        private static FamilySymbol FindFamilySymbol(this string names, Document doc, ExportFormat format)
        {
            if (string.IsNullOrEmpty(names)) return null;
            FilteredElementCollector fec = new FilteredElementCollector(doc).WhereElementIsElementType();

            // Duct lookups search only duct accessory types and pipe lookups only pipe accessory
            // types; any other format searches every element type.
            if (format == ExportFormat.Duct2) fec.OfCategory(BuiltInCategory.OST_DuctAccessory).WhereElementIsElementType();
            else if (format == ExportFormat.Pipe2) fec.OfCategory(BuiltInCategory.OST_PipeAccessory).WhereElementIsElementType();

            List<Element> types = fec.ToList();
            FamilySymbol fs = null;
            // The string holds one name per line. For example, "A\r\nB " gives ["A", "B"], and if
            // no type is named A, the type named B is returned.
            string[] elNames = names.Split(new[] { '\n', '\r' }, StringSplitOptions.RemoveEmptyEntries).Select(n => n.Trim()).ToArray();
            foreach (string fsName in elNames)
            {
                foreach (ElementType type in types)
                {
                    string typeName = ElementExtensions2.GetTypeDisplayName(type);
                    if (typeName == fsName)
                    {
                        // A name match on a type that is not a FamilySymbol leaves fs null, so the
                        // next name is still tried.
                        fs = type as FamilySymbol;
                        break;
                    }
                }
                if (fs is not null) break;
            }
            return fs;
        }

        /// <summary>
        /// Appends one record to Results. The checked element fills OwnerId and Caption, the
        /// crossed host fills SymbolId and Heading, the placed instance fills TypeId and Summary,
        /// and the note fills Notes. Null arguments leave their fields unset.
        /// </summary>
        private static void AddPlacementResult(this Element hostElement, Element element = null,
            FamilyInstance famInstance = null, string additionalInfo = null)
        {
            ElementRecord rs = new ElementRecord();
            if (hostElement is not null)
            {
                rs.OwnerId = hostElement.Id;
                rs.Caption = hostElement.Name;
            }
            if (element is not null)
            {
                rs.SymbolId = element.Id;
                rs.Heading = element.Name;
            }
            if (famInstance is not null)
            {
                Document doc = hostElement.Document;
                rs.TypeId = famInstance.Id;
                // Summary holds the display name of the placed instance's type, looked up through
                // the checked element's document.
                rs.Summary = ElementExtensions2.GetTypeDisplayName(doc.GetElement(famInstance.GetTypeId()) as ElementType);
            }
            if (additionalInfo is not null) rs.Notes = additionalInfo;
            Results.Add(rs);
        }
    }
}
