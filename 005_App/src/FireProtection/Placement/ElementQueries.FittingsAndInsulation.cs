/*
 * Places fire damper and fire collar families where ducts or pipes pass through other elements,
 * and checks or applies pipe and duct insulation against settings groups. For placement,
 * GetIntersectionPoints builds three lists (points, segments and hosts) that share one index.
 * PlaceFamilyInstances then places one fitting per point, each in its own transaction. After each
 * placement it records the curve segment left beside the fitting, so later points can be placed on
 * that segment. The placement results and the bounding box cache live in static fields shared by
 * every call. PlaceFamilyInstances resets the result lists at its start, so only one placement run
 * can be in progress at a time.
 */
using System.Collections.Generic;
using System.Linq;
using App.Lookups;
using CriteriaFilters;
using App.Options;
using App.Queries;
using App.Scheduling;
using App.Strings;
using AssemblyHooks;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Mechanical;
using Autodesk.Revit.DB.Plumbing;
using CollectionModels;
using ElementFiltering;
using FilterRules;
using Options;
using RevitExtensions;
using RuleSets;
using ScheduleModels;

namespace FireProtection.Placement
{
    public static partial class ElementQueries
    {
        /// <summary>
        /// Returns the element's bounding box in host model coordinates, keyed by element id in
        /// _bBoxCache. On a miss it reads the box with a null view, applies the link transform when
        /// the element's document is linked, and caches the transformed box. Later calls skip the
        /// geometry and transform work.
        /// </summary>
        private static BoundingBoxXYZ GetCachedBoundingBox(this Element e)
        {
            // TryGetValue leaves box null on a miss, so the null check below covers both an absent
            // key and a stored null.
            _bBoxCache.TryGetValue(e.Id, out var box);

            if (box == null)
            {
                box = e.get_BoundingBox(null);

                var transform = e.Document.IsLinked ? RevitExtensions.ElementExtensions.GetLinkTransform(e.Document) : Transform.Identity;

                box = RevitExtensions.ElementExtensions.TransformBoundingBox(box, transform);

                _bBoxCache.Add(e.Id, box);
            }
            return box;
        }

        /// <summary>
        /// Command entry for fire damper placement: reads the branch list settings and passes them
        /// to RunPlugin together with a string-table title. The doc argument is not read here.
        /// </summary>
        [Marker]
        [Pair("Fire Damper", "")]
        [CommandName("Fire Damper")]
        [DescriptionAttribute2("FireDamperSettings.png")]
        [Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#fire-damper-placement")]
        [DisciplineList(new ScheduleSort[] { ScheduleSort.Value4 })]
        public static void PlaceFireDampers(Document doc)
        {
            var settings = ElementExtensions.GetBranchList();
            RunPlugin(StringTable.GetString2162(), settings);
        }

        /// <summary>
        /// Command entry for fire collar placement: the same as PlaceFireDampers, but with the
        /// route list settings and a different string-table title.
        /// </summary>
        [CommandName("Fire Collar")]
        [Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#fire-collar-placement")]
        [DisciplineList(new ScheduleSort[] { ScheduleSort.Value6 })]
        [DescriptionAttribute2("FireCollarSettings.png")]
        [Pair("Fire Collar", "")]
        [Marker]
        public static void PlaceFireCollars(Document doc)
        {
            var settings = ElementExtensions.GetRouteList();
            RunPlugin(StringTable.GetString2163(), settings);
        }

        /// <summary>
        /// Places fs at every point where mep crosses one of children, and returns the placed
        /// instances. The out lists give, by index, the crossed host element and a message for each
        /// placement. Entries for failed placements are null, so all three lists stay the same
        /// length as the number of attempts. The Duct2 format places the fitting alone. The Pipe2
        /// format also passes the crossing segment and parameterLenght, so the fitting's length
        /// parameter can be set.
        /// </summary>
        public static List<FamilyInstance> PlaceFamilyInstances(this Document doc, MEPCurve mep, List<Element> children,
                FamilySymbol fs, out List<Element> hostedElementList, out List<string> messages, ExportFormat method, string parameterLenght = null)
        {
            // points, lines and hosts are parallel, so index i of each describes the same
            // crossing.
            var points = mep.GetIntersectionPoints(children, out var lines, out var hosts);
            PlacedFamilies = new List<FamilyInstance>();
            PlacedHostedElements = new List<Element>();
            TransformedPlaceholders = new List<MEPCurve>();
            Messages = new List<string>();

            for (var i = 0; i < points.Count; i++)
            {
                // The curve is read again on each pass because the previous placement may have
                // split mep and shortened it.
                var curve = (mep.Location as LocationCurve)?.Curve;
                // A point within 0.000001 of the current curve still lies on the original element.
                // Otherwise an earlier split moved that stretch onto a new segment.
                if (curve.Distance(points[i]) < 0.000001)
                {
                    if (method == ExportFormat.Duct2)
                        PlaceAndRecordFitting(doc, mep, points[i], fs, hosts[i]);
                    else if (method == ExportFormat.Pipe2)
                        PlaceAndRecordFitting(doc, mep, points[i], fs, hosts[i], lines[i], parameterLenght);

                }
                else
                {
                    // Searches the segments recorded by earlier placements for the one carrying
                    // this point. For example, with two walls on one pipe, placing at the first
                    // wall splits the pipe, and the second wall's point may then lie on the
                    // split-off segment stored here.
                    foreach (var transformed in TransformedPlaceholders)
                    {
                        // Failed placements record null segments, so they are skipped.
                        if (transformed == null)
                            continue;

                        var transformedCurve = (transformed.Location as LocationCurve)?.Curve;
                        if (transformedCurve.Distance(points[i]) < 0.000001)
                        {
                            if (method == ExportFormat.Duct2)
                            {
                                PlaceAndRecordFitting(doc, transformed, points[i], fs, hosts[i]);
                                // Stops after the first matching segment so one point gets only
                                // one fitting.
                                break;
                            }

                            if (method == ExportFormat.Pipe2)
                            {
                                PlaceAndRecordFitting(doc, transformed, points[i], fs, hosts[i], lines[i], parameterLenght);

                                break;
                            }
                        }
                    }
                }
            }

            hostedElementList = PlacedHostedElements;
            messages = Messages;
            return PlacedFamilies;
        }

        /// <summary>
        /// Runs one transactional placement and appends its four results to the shared static
        /// lists. It appends even when placement failed, which is how the lists keep their index
        /// alignment with the points.
        /// </summary>
        private static void PlaceAndRecordFitting(Document doc, MEPCurve mep, XYZ point, FamilySymbol fs, Element hosted, Curve l = null, string p = null)
        {
            doc.PlaceFamilyInstanceInTransaction(mep, point, fs, out var placed, out var transformed, out var message, l, p);

            PlacedFamilies.Add(placed);
            TransformedPlaceholders.Add(transformed);
            PlacedHostedElements.Add(hosted);
            Messages.Add(message);
        }

        /// <summary>
        /// Places fs at point on mep inside a single transaction. The transaction commits only if
        /// the new instance ends up connected to at least two pipes or ducts, none shorter than
        /// maxLength. On a commit, transformed is set to a connected Pipe or Duct other than mep.
        /// On any rollback, placed and transformed stay null and message holds the failure text.
        /// </summary>
        private static void PlaceFamilyInstanceInTransaction(this Document doc, MEPCurve mep, XYZ point, FamilySymbol fs, out FamilyInstance placed, out MEPCurve transformed, out string message,
                    Curve line = null, string parameterName = null)
        {
            transformed = null;
            placed = null;
            message = null;
            // Initialised empty so that the exception path, which returns early, leaves nothing
            // for the final loop to read.
            var before = new List<Element>();

            using (var t = new Transaction(doc, StringTable.GetString2164()))
            {
                t.Start();
                try
                {
                    // An exception and a null result are treated the same way: the transaction is
                    // rolled back and the failure message is set.
                    placed = RevitHelpers2.PlaceFamilyInstance(doc, fs, point, null, mep, null);
                }
                catch
                {
                    message = StringTable.GetString2165();
                    t.RollBack();
                    return;
                }

                if (placed == null)
                {
                    message = StringTable.GetString2165();
                    t.RollBack();
                    return;
                }

                // Regenerate so the new fitting's connections and any insulation it inherited
                // exist before they are queried.
                doc.Regenerate();
                // Insulation found on the new fitting is deleted, so the fitting carries none
                // after placement.
                var insulation = RevitExtensions.ElementExtensions.GetInsulationLining(placed);
                if (insulation != null)
                    doc.Delete(insulation.Id);

                // In a workshared model the fitting is moved onto mep's workset when the two
                // differ, so it sits with the curve it was placed on.
                if (doc.IsWorkshared)
                {
                    var mepWorksetID = mep.WorksetId.IntegerValue;
                    var placedWorksetID = placed.WorksetId.IntegerValue;
                    if (mepWorksetID != placedWorksetID)
                        placed.get_Parameter(BuiltInParameter.ELEM_PARTITION_PARAM).Set(mepWorksetID);
                }

                // The crossing segment's length is written to the named parameter only when both
                // are given (the Pipe2 path). The document is regenerated only if SetValue reports
                // success.
                if (line != null && parameterName != null)
                    if (PointTransforms.SetValue(placed.LookupParameter(parameterName), ElementConverters.ConvertToInternal(line.Length, SpecTypeId.Length), null))
                        doc.Regenerate();

                // Collects the pipes and ducts connected to the fitting after placement. A
                // successful split yields one curve on each side.
                before = ElementExtensions2.GetConnectedElements(placed).Where(e => e is Pipe || e is Duct).ToList();

                var maxLength = 0.016404199475065617;
                // Fewer than two connected curves means the fitting did not split the run. A
                // connected piece shorter than maxLength is rejected as too short. Either case
                // rolls back.
                if (before.Count < 2 || before.Any(e => (e.Location as LocationCurve)?.Curve.Length < maxLength))
                {
                    var fho = t.GetFailureHandlingOptions();
                    // Clears failure messages raised in this transaction once it is rolled back.
                    fho.SetClearAfterRollback(true);
                    t.SetFailureHandlingOptions(fho);
                    t.RollBack();
                    placed = default;
                    message = StringTable.GetString2166();
                    return;
                }

                message = StringTable.GetString2167();
                t.Commit();
            }

            // Runs only after a commit. A connected curve whose id differs from mep is the newly
            // created piece. If several qualify, the last one in the list wins.
            foreach (var mepCurve in before)
            {
                if (mepCurve is MEPCurve && mepCurve.Id != mep.Id)
                    transformed = mepCurve as MEPCurve;
            }
        }

        /// <summary>
        /// Gathers every crossing point between mep and each child, plus the matching crossing
        /// segments. The child is repeated in hosts once per point, so for example a child crossed
        /// by two solids adds two points, two segments and itself twice.
        /// </summary>
        private static List<XYZ> GetIntersectionPoints(this MEPCurve mep, List<Element> children, out List<Curve> lines, out List<Element> hosts)
        {
            var newList = new List<XYZ>();
            lines = new List<Curve>();
            hosts = new List<Element>();

            foreach (var child in children)
            {
                var numberChildPoints = mep.GetElementIntersectionPoints(child, out var l);

                for (var i = 0; i < numberChildPoints.Count; i++)
                    hosts.Add(child);

                newList.AddRange(numberChildPoints);
                lines.AddRange(l);
            }

            return newList;
        }

        /// <summary>
        /// Returns the midpoint of every segment where mep's curve passes through a solid of e, and
        /// gives the segments themselves through lines. When e comes from a linked document, its
        /// solids are moved into host coordinates first.
        /// </summary>
        private static List<XYZ> GetElementIntersectionPoints(this MEPCurve mep, Element e, out List<Curve> lines)
        {
            var transform = e.Document.IsLinked ? RevitExtensions.ElementExtensions.GetLinkTransform(e.Document) : Transform.Identity;

            var mepCurve = (mep.Location as LocationCurve).Curve;
            var mepStart = mepCurve.GetEndParameter(0);
            var mepEnd = mepCurve.GetEndParameter(1);

            // The curve is cloned before it is rebound, so mep's own location is not changed.
            mepCurve = mepCurve.Clone();
            // Extends the parameter range by 3 past each end, so solids just beyond the curve's
            // ends still give crossings.
            mepCurve.MakeBound(mepStart - 3, mepEnd + 3);

            var solids = RevitExtensions.ElementExtensions.GetSolids(e, new Autodesk.Revit.DB.Options(), null);
            var solidMidpoints = new List<XYZ>();
            lines = new List<Curve>();

            foreach (var solid in solids)
            {
                // Solids without faces are skipped because they have no surface to intersect.
                if (solid.Faces.Size == 0)
                    continue;

                Solid targetSolid;
                if (transform.IsIdentity)
                    targetSolid = solid;
                else
                    targetSolid = SolidUtils.CreateTransformed(solid, transform);

                var intersections = RevitExtensions.ElementExtensions.IntersectCurveWithSolid(mepCurve, targetSolid);

                lines.AddRange(intersections);
                foreach (var line in intersections)
                {
                    // A normalized parameter of 0.5 gives the middle of each crossing segment,
                    // which becomes the insertion point.
                    var mid = line.Evaluate(0.5, true);
                    solidMidpoints.Add(mid);
                }
            }

            return solidMidpoints;
        }

        /// <summary>
        /// Builds the insulation report group and applies insulation where needed. An empty
        /// elements list is passed on as null ids rather than an empty list. Pipe2 re-collects
        /// primary elements and Duct2 re-collects secondary ones, while any other format keeps the
        /// elements it was given.
        /// </summary>
        private static ItemGroup<ViewRecord> BuildInsulationReport(Document doc, ExportFormat format, List<Element> elements)
        {
            var ids = elements.Select(e => e.Id).ToList();
            if (ids.Count == 0)
                ids = null;

            if (format == ExportFormat.Pipe2)
                elements = ElementExtensions.CollectPrimaryElements(doc, ids, true, true, true);
            else if (format == ExportFormat.Duct2)
                elements = ElementExtensions.CollectSecondaryElements(doc, ids, true, true, true);

            var highlights = BuildInsulationReportList(doc, format, elements);

            return new ItemGroup<ViewRecord>()
            {
                GroupName = StringTable.GetString2168(),
                Entries = highlights
            };
        }

        /// <summary>
        /// For each settings group, collects matching elements with a deep copy of the group filter
        /// plus an IdSetExclusion rule built from the element ids. Matches owned by another user
        /// get a warning record. Every other match goes through BuildInsulationEntry. Input
        /// elements that no group checked or flagged get a record with a separate footer. Returns
        /// null if no settings exist for the format.
        /// </summary>
        private static List<ViewRecord> BuildInsulationReportList(Document doc, ExportFormat format, List<Element> elements)
        {
            var records = new List<ViewRecord>();
            var settings = GetInsulationSettings(format);
            if (settings == null)
            {
                Logger.Error(StringTable.GetString2169());
                return null;
            }

            var checkedIds = new HashSet<long>();
            var flaggedIds = new HashSet<long>();
            var elementIds = elements.Select(e => ElementExtensions2.ToLongId(e.Id)).ToHashSet();

            foreach (var group in settings.Groups)
            {
                // Margins are sorted by Scale ascending and converted to internal units as new
                // copies, so lookups compare with the element size and cannot alter the settings.
                var margins = group.Margins.OrderBy(m => m.Scale).Select(m => m.ConvertUnits()).ToList();
                // The filter is deep-cloned so that adding the id rule does not change the stored
                // group filter for later runs.
                var options = Cloner.DeepClone<FilterCriteria>(group.Filter) as ModelOptions;
                options.Rules.Add(new IdSetExclusion { Ids = elementIds });
                var found = ElementFilters.CollectElements(doc, options, true, true, false);

                foreach (var element in found)
                {
                    // Elements another user holds are reported with that user's name and never
                    // have insulation applied.
                    if (RevitExtensions.ElementExtensions.GetCheckoutStatusWithOwner(element, out var warning) == CheckoutStatus.OwnedByOtherUser)
                    {
                        var flagged = new ViewRecord();
                        flagged.ViewId = element.Id;
                        flagged.Tag = element.Name;
                        flagged.Footer = string.Concat(StringTable.GetString2170(), warning, StringTable.GetString2171());
                        records.Add(flagged);
                        flaggedIds.Add(ElementExtensions2.ToLongId(element.Id));
                    }
                    else
                    {
                        // The id is recorded even when BuildInsulationEntry returns null, so that
                        // element is not reported again as unmatched.
                        var record = BuildInsulationEntry(group, element, margins);
                        checkedIds.Add(ElementExtensions2.ToLongId(element.Id));
                        if (record != null)
                            records.Add(record);
                    }
                }
            }

            var unmatched = elements.Where(e => !checkedIds.Contains(ElementExtensions2.ToLongId(e.Id)) && !flaggedIds.Contains(ElementExtensions2.ToLongId(e.Id))).ToList();
            foreach (var element in unmatched)
            {
                var record = new ViewRecord();
                record.ViewId = element.Id;
                record.Tag = element.Name;
                record.Footer = StringTable.GetString2172();
                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Decides the footer for one element and applies insulation when it is missing or differs.
        /// It calls ComputeInsulationEntry first and leaves the element unchanged when that returns
        /// the string-2180 footer, which marks an element whose type and thickness already match. A
        /// null group or element is logged and returns null.
        /// </summary>
        private static ViewRecord BuildInsulationEntry(this FilterGroup group, Element element, List<Margin> margins)
        {
            if (group == null)
            {
                Logger.Error(StringTable.GetString2173());
                return null;
            }

            if (element == null)
            {
                Logger.Error(StringTable.GetString2174());
                return null;
            }

            var highlight = new ViewRecord
            {
                ViewId = element.Id,
                Tag = element.Name
            };

            var kind = ClassifyInsulationKind(element);
            if (kind == ExportFormat.None2)
            {
                highlight.Footer = StringTable.GetString2169();
                return highlight;
            }

            // A NaN nominal size ends the check with its own footer, before any insulation type or
            // thickness lookup.
            var size = ElementExtensions.GetNominalSize(element);
            if (double.IsNaN(size))
            {
                highlight.Footer = StringTable.GetString2175();
                return highlight;
            }

            var insulationType = FindInsulationType(element, group, kind);
            // Thickness comes from the margins sorted by Scale, matched against this element. It
            // can be NaN when no margin applies.
            var thickness = LookupInsulationThickness(element, margins);

            // No configured type and no existing insulation: the element is only reported.
            if (insulationType == null && RevitExtensions.ElementExtensions.GetInsulationLining(element) == null)
            {
                highlight.Footer = StringTable.GetString2176();
            }
            else if (insulationType == null)
            {
                RevitExtensions.ElementExtensions.SetInsulation(element, insulationType, thickness);
                highlight.Footer = StringTable.GetString2177();
            }
            else if (double.IsNaN(thickness))
            {
                // A type exists but no thickness could be found, so nothing is applied.
                highlight.Footer = StringTable.GetString2178();
            }
            else if (thickness < 0.000001)
            {
                // A thickness below 0.000001 is treated as zero and is reported, not applied.
                highlight.Footer = StringTable.GetString2179();
            }
            else
            {
                var current = group.ComputeInsulationEntry(element, margins);
                if (current.Footer == StringTable.GetString2180())
                {
                    highlight.Footer = current.Footer;
                }
                else
                {
                    RevitExtensions.ElementExtensions.SetInsulation(element, insulationType, thickness);
                    highlight.Footer = StringTable.GetString2181();
                }
            }

            return highlight;
        }

        /// <summary>
        /// Compares the element's current insulation with the group's configured type and margin
        /// thickness, and returns a record without changing the model. A NaN thickness with a null
        /// type skips the first two branches, because comparisons with NaN are false, and reaches
        /// the comparison with existing insulation.
        /// </summary>
        private static ViewRecord ComputeInsulationEntry(this FilterGroup group, Element element, List<Margin> margins)
        {
            if (group == null)
            {
                Logger.Error(StringTable.GetString2173());
                return null;
            }

            if (element == null)
            {
                Logger.Error(StringTable.GetString2174());
                return null;
            }

            var highlight = new ViewRecord
            {
                ViewId = element.Id,
                Tag = element.Name
            };

            var kind = ClassifyInsulationKind(element);
            if (kind == ExportFormat.None2)
            {
                highlight.Footer = StringTable.GetString2169();
                return highlight;
            }

            var size = ElementExtensions.GetNominalSize(element);
            if (double.IsNaN(size))
            {
                highlight.Footer = StringTable.GetString2175();
                return highlight;
            }

            var insulationType = FindInsulationType(element, group, kind);
            var newHeight = LookupInsulationThickness(element, margins);

            if (double.IsNaN(newHeight) && insulationType != null)
            {
                highlight.Footer = StringTable.GetString2178();
            }
            else if (newHeight < 0.000001)
            {
                highlight.Footer = StringTable.GetString2179();
            }
            else
            {
                var insulation = RevitExtensions.ElementExtensions.GetInsulationLining(element);

                // The four combinations of existing insulation and configured type each get a
                // footer. Insulation present with no configured type shares the footer used when
                // both type and thickness differ.
                if (insulation == null && insulationType == null)
                {
                    highlight.Footer = StringTable.GetString2182();
                }
                else if (insulation == null && insulationType != null)
                {
                    highlight.Footer = StringTable.GetString2183();
                }
                else if (insulation != null && insulationType != null)
                {
                    var insulationTypeId = insulation.GetTypeId();
                    var pipeInsulationThickness = insulation.Thickness;

                    var insulationTypeIdCheck = insulationTypeId == insulationType.Id;
                    // Exact equality of doubles, so any difference in the stored thickness counts
                    // as a mismatch.
                    var insulationHeightCheck = pipeInsulationThickness == newHeight;

                    if (!insulationTypeIdCheck && !insulationHeightCheck)
                        highlight.Footer = StringTable.GetString2185();
                    else if (!insulationTypeIdCheck)
                        highlight.Footer = StringTable.GetString2186();
                    else if (!insulationHeightCheck)
                        highlight.Footer = StringTable.GetString2187();
                    else
                        highlight.Footer = StringTable.GetString2180();
                }
                else
                {
                    highlight.Footer = StringTable.GetString2185();
                }
            }

            return highlight;
        }

        /// <summary>
        /// Read-only counterpart of BuildInsulationReport: it re-collects elements the same way but
        /// only reports, through CheckInsulationList.
        /// </summary>
        private static ItemGroup<ViewRecord> CheckInsulationElements(Document doc, ExportFormat format, List<Element> elements)
        {
            var ids = elements.Select(e => e.Id).ToList();
            if (ids.Count == 0)
                ids = null;

            if (format == ExportFormat.Pipe2)
                elements = ElementExtensions.CollectPrimaryElements(doc, ids, true, true, true);
            else if (format == ExportFormat.Duct2)
                elements = ElementExtensions.CollectSecondaryElements(doc, ids, true, true, true);

            var highlights = CheckInsulationList(format, elements);

            return new ItemGroup<ViewRecord>()
            {
                GroupName = StringTable.GetString2168(),
                Entries = highlights
            };
        }

        /// <summary>
        /// Like BuildInsulationReportList, but it calls ComputeInsulationEntry, so nothing is
        /// modified, and it does not check ownership. It takes the document from elements[0], so
        /// elements must hold at least one element whenever settings exist.
        /// </summary>
        private static List<ViewRecord> CheckInsulationList(ExportFormat format, List<Element> elements)
        {
            var records = new List<ViewRecord>();
            var settings = GetInsulationSettings(format);
            if (settings == null)
            {
                Logger.Error(StringTable.GetString2169());
                return null;
            }

            var elementIds = elements.Select(e => ElementExtensions2.ToLongId(e.Id)).ToHashSet();
            var checkedIds = new HashSet<long>();

            foreach (var group in settings.Groups)
            {
                // Margins are sorted by Scale and converted to internal units, in the same way as
                // in BuildInsulationReportList.
                var margins = group.Margins.OrderBy(m => m.Scale).Select(m => m.ConvertUnits()).ToList();
                var options = Cloner.DeepClone<FilterCriteria>(group.Filter) as ModelOptions;
                options.Rules.Add(new IdSetExclusion { Ids = elementIds });
                var found = ElementFilters.CollectElements(elements[0].Document, options, true, true, false);

                foreach (var element in found)
                {
                    var record = group.ComputeInsulationEntry(element, margins);
                    checkedIds.Add(ElementExtensions2.ToLongId(element.Id));
                    if (record != null)
                        records.Add(record);
                }
            }

            // Elements not matched by any group get the same unmatched footer as in the applying
            // report.
            var unmatched = elements.Where(e => !checkedIds.Contains(ElementExtensions2.ToLongId(e.Id))).ToList();
            foreach (var element in unmatched)
            {
                var record = new ViewRecord();
                record.ViewId = element.Id;
                record.Tag = element.Name;
                record.Footer = StringTable.GetString2172();
                records.Add(record);
            }

            return records;
        }

        /// <summary>
        /// Command entry for checking pipe insulation. The Category attribute lists pipes, pipe
        /// fittings, pipe accessories and flex pipes, and the call fixes the format to Pipe2.
        /// </summary>
        [Category("elements", new BuiltInCategory[] { BuiltInCategory.OST_PipeCurves, BuiltInCategory.OST_PipeFitting, BuiltInCategory.OST_PipeAccessory, BuiltInCategory.OST_FlexPipeCurves })]
        [DescriptionAttribute2("CheckPipeInsulation.png")]
        [CommandName("Pipe Insulation")]
        [Tag("https://intranet.example/sites/DesignTechnology/SitePages/MEP-Tools.aspx#insulation-tools")]
        [Pair("Pipe Insulation", "")]
        [DisciplineList(new ScheduleSort[] { ScheduleSort.Value6, ScheduleSort.Value4 })]
        public static ItemGroup<ViewRecord> CheckPipeInsulation(Document document, List<Element> elements)
        {
            return CheckInsulationElements(document, ExportFormat.Pipe2, elements);
        }
    }
}
